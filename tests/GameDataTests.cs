/*
 * Checks Main's save-data helpers on a freshly reset game: coin and gold payments, stock counts of
 * unlock items, and restoring purchases. Each test reads records back through GDEDataExtensions
 * after acting, so the asserts see stored data rather than the values passed in. Restore runs one
 * frame with a RestorePurchaseCheck, then joins the unlocked car keys so a whole unlock state
 * compares as one string.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    static GDEUserDataData User()
    {
        GDEDataExtensions.TryGetCustom("UserData", out GDEUserDataData u);
        return u;
    }

    static GDEUnLockItemData Item(string key)
    {
        return GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(key);
    }

    [Fact]
    public void Wallet_EarnsAndPaysTheWholeBalanceButNoMore()
    {
        Engine.Reset();
        Main.Sington().GetUserData().money = 60;
        Main.EarnMoney(20);
        // 60 plus 20 is 80, so 81 is one coin too many and the balance must stay as it was.
        Assert.False(Main.PayMoeny(81));
        Assert.Equal(80, User().money);
        Assert.True(Main.PayMoeny(80));
        Assert.Equal(0, User().money);
    }

    [Fact]
    public void Wallet_GoldPriceIsPaidInGold()
    {
        Engine.Reset();
        // With the gold flag set the price comes out of gold, and the 1000 coins of a reset wallet
        // are left alone.
        Assert.True(Main.PayMoeny(Item("u_bus2"), false, true));
        Assert.Equal(5, User().gold);
        Assert.Equal(1000, User().money);
    }

    [Fact]
    public void SellUnlockItems_CountsDownStockAndSellsTheFirstPurchaseItem()
    {
        Engine.Reset();
        // Selling a car counts down both its unlock item u_bus6 and FirstPurchase to 0, and a
        // sold-out item is no longer available.
        Main.SellUnlockItems(GDEDataExtensions.TryGetCustom<GDECarData>("bus6"));
        Assert.Equal(0, Item("u_bus6").goodCount);
        Assert.Equal(0, Item("FirstPurchase").goodCount);
        Assert.False(Main.CheckUnlockItemsAvailable(Item("u_bus6")));

        // Sold out stays at 0; unlimited stock (-1) is left alone.
        Main.SellUnlockItems(Item("u_bus6"));
        Main.SellUnlockItems(Item("u_bus2"));
        Assert.Equal(0, Item("u_bus6").goodCount);
        Assert.Equal(-1, Item("u_bus2").goodCount);
        Assert.True(Main.CheckUnlockItemsAvailable(Item("u_bus2")));
    }

    static string Restore()
    {
        new GameObject().AddComponent<RestorePurchaseCheck>().useModeData = true;
        Engine.Frame(0.1f);
        return string.Join(",", GDEDataExtensions.GetDataList<GDECarData>().FindAll(c => c.isunlock).ConvertAll(c => c.Key));
    }

    [Fact]
    public void RestorePurchase_UnpaidUnlocksNoDollarOrGiftCar()
    {
        Engine.Reset();
        Assert.Equal("bus1", Restore());
        Assert.False(ModeInfo.GetSington().UnlockFreeMode);
    }

    [Fact]
    public void RestorePurchase_PaidCarAlsoUnlocksTheGiftCars()
    {
        Engine.Reset();
        ZallalinSDK.Instance().restorable.Add("bus6_pack");
        ZallalinSDK.Instance().restorable.Add("casual_0.99");
        Assert.Equal("bus1,bus6,bus7,bus8", Restore());
        Assert.True(ModeInfo.GetSington().UnlockFreeMode);
    }
}
