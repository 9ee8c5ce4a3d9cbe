/*
 * A typed view of one level entry. The unlock flag and earned stars can be read and written. Time,
 * the three g*st values, money, exmoney and belongscene can only be read, and the three mission
 * flags can only be written.
 */
namespace GameDataEditor
{
    public class GDELevelDataData : IGDEData
    {
        public GDELevelDataData(string key) : base(key) { }

        public bool isunlock { get => Get<bool>(); set => Set(value); }
        public int nowStars { get => Get<int>(); set => Set(value); }
        public float Time => Get<float>();
        public float g1st => Get<float>();
        public float g2st => Get<float>();
        public float g3st => Get<float>();
        public bool mission1Completed { set => Set(value); }
        public bool mission2Completed { set => Set(value); }
        public bool mission3Completed { set => Set(value); }
        public int money => Get<int>();
        public int exmoney => Get<int>();
        public string belongscene => Get<string>();
    }
}
