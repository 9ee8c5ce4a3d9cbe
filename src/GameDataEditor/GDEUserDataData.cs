/*
 * A typed view of the player's saved data. Coins, gold, level counters, the current scene and car,
 * stars and oil can be written. The two checkpoint rewards, stationReward and
 * forbiddenSkipLevelCount can only be read. The example run reads money before and after a level,
 * and nowcar names the bus prefab's path.
 */
using UnityEngine;

namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        public GDEUserDataData(string key) : base(key) { }

        public int money { get => Get<int>(); set => Set(value); }
        public int gold { get => Get<int>(); set => Set(value); }
        public int nowlevel { get => Get<int>(); set => Set(value); }
        public int schoolLevel { get => Get<int>(); set => Set(value); }
        public int professionLevel { get => Get<int>(); set => Set(value); }
        public string nowScene { get => Get<string>(); set => Set(value); }
        public string nowcar { get => Get<string>(); set => Set(value); }
        public int nowStars { get => Get<int>(); set => Set(value); }
        public int freeModeCheckPointReward => Get<int>();
        public int normalModeCheckPointReward => Get<int>();
        public Vector2 stationReward => Get<Vector2>();
        public float gameOil { get => Get<float>(); set => Set(value); }
        public int forbiddenSkipLevelCount => Get<int>();
    }
}
