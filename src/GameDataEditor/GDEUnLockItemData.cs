namespace GameDataEditor
{
    // unlockType is a set of flags: 1 coin, 2 dollar, 4 watch an ad, 8 gift.
    public class GDEUnLockItemData : IGDEData
    {
        public GDEUnLockItemData(string key) : base(key) { }

        public int unlockType => Get<int>();
        public string purchaseId => Get<string>();
        public int coin { get => Get<int>(); set => Set(value); }
        public int gold => Get<int>();
        // -1 means unlimited stock.
        public int goodCount { get => Get<int>(); set => Set(value); }
        public string firstPurchaseUnlock => Get<string>();
    }
}
