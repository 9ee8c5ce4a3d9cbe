/*
 * A typed view of one scene entry: a writable unlock flag, read-only info, and an unlock item
 * cached after its first lookup.
 */
namespace GameDataEditor
{
    public class GDESceneDataData : IGDEData
    {
        GDEUnLockItemData _unLockItem;

        public GDESceneDataData(string key) : base(key) { }

        public bool isunlock { get => Get<bool>(); set => Set(value); }
        public string info => Get<string>();
        public GDEUnLockItemData unLockItem => Ref(ref _unLockItem);
    }
}
