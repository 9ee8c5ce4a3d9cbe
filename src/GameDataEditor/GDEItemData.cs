using UnityEngine;

namespace GameDataEditor
{
    public class GDEItemData : IGDEData, IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        GDEUnLockItemData _unLockItem;

        public GDEItemData(string key) : base(key) { }

        public bool isunlock { get => Get<bool>(); set => Set(value); }
        // A key without an unlock item gets its own, so a new item can take a price at once.
        public GDEUnLockItemData unLockItem => Ref(ref _unLockItem) ?? new GDEUnLockItemData(Key + "_unLockItem");
        public Color paintcolor { get => Get<Color>(); set => Set(value); }
        public string icon { get => Get<string>(); set => Set(value); }
    }
}
