/*
 * Drives the running game through its UI to check daily sign-in, ad rewards, paid and coin
 * purchases, decoration, the mystical store, section unlocks, settings, the novice guide, daily
 * resets and stamina recovery. Each test starts a game through GameRun, taps controls by their
 * hierarchy path with Player, and reads results from the data singletons returned by The<T>.
 * Day-dependent behaviour is reached in two ways. NextDay moves the game's own clock forward.
 * EditSave rewrites a JSON save file, and Restart then reloads it and presses the start button.
 * Paid offers are credited only once AndroidBilling.Paid is set, so several tests tap a buy button
 * twice and read the recorded billing calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopAndDailyTests
{
    /// <summary>
    /// Shorthand for SingleInstance&lt;T&gt;.GetInstance(), the route by which every data and
    /// manager singleton in these tests is reached.
    /// </summary>
    static T The<T>() where T : Single { return SingleInstance<T>.GetInstance(); }

    static PlayerData Player0 { get { return The<PlayerData>(); } }

    /// <summary>
    /// The paths are tapped in order, and the first one that cannot be clicked fails the test. The
    /// path is used as the assertion message, so the failure names the control.
    /// </summary>
    static void Tap(params string[] paths) { foreach (string p in paths) Assert.True(Player.Click(p), p); }

    /// <summary>
    /// False when GetUI returns null for a panel that was never created, and also when the panel
    /// exists but is hidden.
    /// </summary>
    static bool Shown(UICtrlType type) { UICtrlBase ui = UICenter.instance.GetUI(type); return ui != null && ui.isShow; }

    /// <summary>
    /// Uses activeInHierarchy, so a control under an inactive parent counts as not live even if its
    /// own flag is on. A path that finds nothing also counts as not live.
    /// </summary>
    static bool Live(string path) { GameObject go = Player.Find(path); return go != null && go.activeInHierarchy; }

    /// <summary>The game's own clock moved on by whole days.</summary>
    static void NextDay(int days = 1) { The<CoreData>().ChangeNetTimeDelSec(days * 86400f); }

    /// <summary>Edits a save file between two starts; Shift moves a saved date.</summary>
    static void EditSave(JsonDataType type, Action<JsonObject> edit)
    {
        // The edit goes to the file on disk, so it only takes effect when the game reloads. That
        // is why every EditSave in these tests is followed by Restart.
        JsonObject o = JsonNode.Parse(File.ReadAllText(GameRun.SaveFile(type))).AsObject();
        edit(o);
        File.WriteAllText(GameRun.SaveFile(type), o.ToJsonString());
    }

    static void Shift(JsonObject o, string field, double days)
    {
        // The date is parsed and written back with the invariant culture, so the round trip does
        // not depend on the machine's locale. Days may be fractional: -400 / 86400.0 moves the
        // saved time back 400 seconds.
        DateTime t = DateTime.Parse((string)o[field], CultureInfo.InvariantCulture);
        o[field] = t.AddDays(days).ToString(CultureInfo.InvariantCulture);
    }

    static void Restart()
    {
        // Reloads the game from its save files, then presses the start screen's button so the main
        // menu is reached as in a normal launch.
        GameRun.Restart();
        Player.Start();
        Tap("AppInit/tranStartView/btnStartGame");
    }

    /// <summary>From the level list: the level's details, one pan and one dish, no items, then the day runs out.</summary>
    static void PlayLevel(int index, float seconds)
    {
        // Index selects the level row. The pan and dish picks use Player.Click without an
        // assertion, so their result is not checked here.
        Tap("LevelItem" + index + "/btnThis3");
        Tap("ChangeLevel/tranDetailsPanel/btnReady", "ReadyPanel/btnPotList0");
        Player.Click("warpOwnPans/content/ReadyItem0/btnReadyItem");
        Tap("ReadyPanel/btnMenuList0");
        Player.Click("warpRecipes/content/ReadyItem0/btnReadyItem");
        Tap("ReadyPanel/btnCnfirm", "PropPanel/btnWork");
        // Once the last confirmation and the work button are pressed, the state must be Battle.
        // The wait then has to outlast the day's timer for the settlement panel to be shown.
        Assert.Equal(GameStateType.Battle, The<GameState>().CurrState);
        Player.Wait(seconds);
        Assert.True(Shown(UICtrlType.Settlement));
    }

    /// <summary>
    /// Day one's row 0 pays 10 cash. Tomorrow's row 1 refuses a tap on the same day. After NextDay,
    /// row 1 pays 20 more, giving cash + 30 in total.
    /// </summary>
    [Fact]
    public void SignInPaysTodaysRewardOnceAndMovesOnTheNextDay()
    {
        GameRun.StartPastGuide();
        int cash = Player0.Cash;
        Tap("MainMenu/btnSign");
        Assert.Equal("签到", GameRun.Text("signItems0/txtBtn"));
        Tap("signItems0/btnWatchAd");
        Assert.Equal(cash + 10, Player0.Cash);
        Assert.Equal("已签到", GameRun.Text("signItems0/txtBtn"));
        Assert.False(Player.Click("signItems1/btnWatchAd"));

        // Reopening the panel on the same day rebuilds its rows. Neither the claimed row 0 nor
        // tomorrow's row 1 accepts a tap.
        Tap("Sign/btnClose", "MainMenu/btnSign");
        Assert.False(Player.Click("signItems0/btnWatchAd") || Player.Click("signItems1/btnWatchAd"));

        NextDay();
        // The panel is closed and reopened after the clock moves so its rows are built for the new
        // day.
        Tap("Sign/btnClose", "MainMenu/btnSign");
        Tap("signItems1/btnWatchAd");
        Assert.Equal(cash + 30, Player0.Cash);
    }

    [Fact]
    public void TheTopBarStaysShownWithTheNewAmountsOnceARewardHasFlownToIt()
    {
        GameRun.StartPastGuide();
        int cash = Player0.Cash;
        Tap("MainMenu/btnSign", "signItems0/btnWatchAd");
        // The wait covers the reward's flight to the top bar. Afterwards the bar must still be
        // active and must show the new total, cash + 10.
        Player.Wait(3);
        Assert.True(Live("Top/btnCash"));
        Assert.Equal((cash + 10).ToString(), GameRun.Text("Top/txtCash"));
    }

    [Fact]
    public void AdsPayTheDaysRewardsInOrderThroughTheAdsSdk()
    {
        // Rows must be claimed in order, so row 1 is refused before row 0 is watched. Row 0 pays
        // 10 cash, row 1 pays 5 stamina and row 2 pays 30 cash, for cash + 40. Row 2 cannot be
        // claimed twice.
        GameRun.StartPastGuide();
        int cash = Player0.Cash, power = Player0.Power;
        Tap("MainMenu/btnAd");
        Assert.False(Player.Click("adItems1/btnWatchAd"));
        Assert.Equal("观看领取", GameRun.Text("adItems0/txtBtn"));
        Tap("adItems0/btnWatchAd");
        Assert.Equal(cash + 10, Player0.Cash);
        Tap("adItems1/btnWatchAd");
        Assert.Equal(power + 5, Player0.Power);
        Tap("adItems2/btnWatchAd");
        Assert.Equal(cash + 40, Player0.Cash);
        Assert.False(Player.Click("adItems2/btnWatchAd"));
    }

    [Fact]
    public void APackIsCreditedOnlyWhenTheBillingSidePaysAndArmsTheFirstPurchaseGift()
    {
        // The first tap goes to billing unpaid and changes nothing. Once Paid is set, the same tap
        // credits 60 cash, 2000 coins and 5 stamina and records goods id 5 as bought.
        GameRun.StartPastGuide();
        int cash = Player0.Cash, coin = Player0.Coin, power = Player0.Power;
        Tap("MainMenu/btnShop", "ShopGoods1Item0/btnBuy2");
        Player.Wait(1);
        // Calls[0] is the first billing request of this test. Its string form names the pay method
        // and the product.
        Assert.Equal("egamePay(gift_new)", AndroidBilling.Calls[0].ToString());
        Assert.Equal(cash, Player0.Cash);
        Assert.False(Live("MainMenu/btnFastRecharge"));

        AndroidBilling.Paid = true;
        Tap("ShopGoods1Item0/btnBuy2");
        Assert.Equal((cash + 60, coin + 2000, power + 5), (Player0.Cash, Player0.Coin, Player0.Power));
        Assert.Contains(5, The<BuyGoodInfoData>().SingleGoodsIsBuy);
        // After the pack is bought, rows 0 and 1 of the gift list stay shown and row 2 is no
        // longer live.
        Assert.True(Live("ShopGoods1Item0") && Live("ShopGoods1Item1") && !Live("ShopGoods1Item2"));
        Tap("Shop/btnClosePanel");

        Tap("MainMenu/btnFastRecharge");
        // The first-purchase gift adds decorations 11 to 15 after the owned 1 to 4. The gift's
        // button then stays hidden, even across a restart.
        Assert.Equal(new[] { 1, 2, 3, 4, 11, 12, 13, 14, 15 }, The<DecorateData>().OwnDecorate.ToArray());
        Assert.False(Live("MainMenu/btnFastRecharge"));
        Restart();
        Assert.False(Live("MainMenu/btnFastRecharge"));
    }

    [Fact]
    public void ItemsAndStaminaCostCoinsAtTheDaysRisingPriceAndFurnitureIsOwned()
    {
        GameRun.StartPastGuide();
        // The 5 extra cash pays for the cash-priced tier reached after two coin buys.
        Player0.ChangeCash(5);
        int coin = Player0.Coin, cash = Player0.Cash;
        Tap("MainMenu/btnShop", "Shop/btnProp", "ShopItemProp0/btnBuy");
        // Row 0 sells stamina and is refused while stamina is full. A warning page opens instead.
        Assert.Equal("体力已满无需购买！！！", GameRun.Text("WarnPage/txtContent"));
        Tap("WarnPage/tranSingle/btnClose");
        Tap("ShopItemProp1/btnBuy");
        // Row 1's price rises with each buy of the day: 9000 coins, then 18000, for coin - 27000
        // after two buys. The third buy costs 5 cash.
        Assert.Equal(coin - 9000, Player0.Coin);
        Assert.Equal("18000", GameRun.Text("ShopItemProp1/txtPrice"));
        Tap("WarnPage/tranSingle/btnClose", "ShopItemProp1/btnBuy", "WarnPage/tranSingle/btnClose");
        Assert.Equal(coin - 27000, Player0.Coin);
        Assert.Equal("5", GameRun.Text("ShopItemProp1/txtPrice"));
        Tap("ShopItemProp1/btnBuy");
        Assert.Equal(cash - 5, Player0.Cash);
        // Each unit of battle item 1 is one list entry, so the assertion counts the entries equal
        // to 1.
        Assert.Equal(9, The<PlayerBagData>().OwnBattleItem.FindAll(i => i == 1).Count);

        Tap("WarnPage/tranSingle/btnClose", "Shop/btnDecoration", "ShopItemDecoration0/btnBuy");
        // Decoration row 0 costs 800 coins (27800 - 27000) and adds decoration 16 to the owned
        // list.
        Assert.Equal(coin - 27800, Player0.Coin);
        Assert.Contains(16, The<DecorateData>().OwnDecorate);

        // With stamina at 3 and coins at 10000, the reloaded game keeps the owned decoration and
        // row 1's cash price of 5. Buying stamina then takes 9000 coins and gives 10 stamina: 3
        // becomes 13 and 10000 becomes 1000.
        EditSave(JsonDataType.Player, p => { p["power"] = 3; p["coin"] = 10000; });
        Restart();
        Assert.Contains(16, The<DecorateData>().OwnDecorate);
        Tap("Top/btnPower");
        Assert.Equal("5", GameRun.Text("ShopItemProp1/txtPrice"));
        Tap("ShopItemProp0/btnBuy");
        Assert.Equal(13, Player0.Power);
        Assert.Equal(1000, Player0.Coin);
        // Only stamina is reset here. Coins stay at the 1000 left over, so the same buy is refused
        // with a warning and stamina stays 3.
        EditSave(JsonDataType.Player, p => p["power"] = 3);
        Restart();
        Tap("Top/btnPower", "ShopItemProp0/btnBuy");
        Assert.Equal("金币不足！！！", GameRun.Text("WarnPage/txtContent"));
        Assert.Equal(3, Player0.Power);
    }

    [Fact]
    public void TheMonthlyCardIsBoughtThroughPaymentAndThenPaysOneRewardADay()
    {
        // The unpaid first tap neither credits anything nor shows the monthly sign button. The
        // paid second tap is therefore Calls[1], and it adds 300 cash.
        GameRun.StartPastGuide();
        int cash = Player0.Cash;
        Tap("MainMenu/btnShop", "Shop/btnMonthlyCard");
        Tap("ShopMonCardItem0/btnBuy2");
        Player.Wait(1);
        Assert.False(Live("MainMenu/btnMonthlySign"));

        AndroidBilling.Paid = true;
        Tap("ShopMonCardItem0/btnBuy2");
        Assert.Equal("egamePay(month_card)", AndroidBilling.Calls[1].ToString());
        Assert.Equal(cash + 300, Player0.Cash);
        Assert.True(Live("MainMenu/btnMonthlySign"));
        // Once the card is owned, the buy button opens the monthly sign page. Day 0 is already
        // marked signed and refuses a tap.
        Tap("ShopMonCardItem0/btnBuy2");
        Assert.True(Shown(UICtrlType.MonthlySign));
        Assert.Equal("已签到", GameRun.Text("MonthlySign/signItems0/txtBtn"));
        Assert.False(Player.Click("MonthlySign/signItems0/btnWatchAd"));

        NextDay();
        // The next day's row 1 pays 10, giving cash + 310. Reopening the page on that same day
        // refuses row 1 again.
        Tap("MonthlySign/btnClose", "MainMenu/btnMonthlySign", "MonthlySign/signItems1/btnWatchAd");
        Assert.Equal(cash + 310, Player0.Cash);
        Tap("MonthlySign/btnClose", "MainMenu/btnMonthlySign");
        Assert.False(Player.Click("MonthlySign/signItems1/btnWatchAd"));
        // Two days later, the skipped row 2 shows the expired label. Today's row 3 pays another
        // 10, giving cash + 320.
        NextDay(2);
        Tap("MonthlySign/btnClose", "MainMenu/btnMonthlySign");
        Assert.Equal("已过期", GameRun.Text("MonthlySign/signItems2/txtBtn"));
        Tap("MonthlySign/signItems3/btnWatchAd");
        Assert.Equal(cash + 320, Player0.Cash);
    }

    [Fact]
    public void OnTheDayAfterTheCardsThirtyOneDaysItsPageMovesFromTheLastCard()
    {
        GameRun.StartPastGuide();
        // new JsonArray(8) is a one-element array holding 8, which marks goods 8 as bought. With
        // buyTime 31 days back, the page moved left must show its row 30 as expired.
        EditSave(JsonDataType.Goods, g => { g["SingleGoodsIsBuy"] = new JsonArray(8); g["buyTime"] = The<CoreData>().CurrNetTime.AddDays(-31).ToString(CultureInfo.InvariantCulture); });
        Restart();
        Tap("MainMenu/btnMonthlySign", "btnLeft");
        Assert.Equal("已过期", GameRun.Text("signItems30/txtBtn"));
    }

    [Fact]
    public void DecoratingAPartWithAnOwnedPieceChangesTheRoomAndIsSaved()
    {
        GameRun.StartPastGuide(5);
        // The 80 extra cash pays for decoration row 3. Part 5's list then offers row 1 as owned.
        Player0.ChangeCash(80);
        Tap("MainMenu/btnShop", "Shop/btnDecoration", "ShopItemDecoration3/btnBuy", "WarnPage/tranSingle/btnClose", "Shop/btnClosePanel", "MainMenu/btnDecorate", "Decorate/tranBtns/btnPart5");
        Assert.True(Live("DecorateItem1/tranOwn"));
        Tap("DecorateItem1/tranOwn/btnUse", "Decorate/tranChangePart/btnSureChange");
        // Using the piece and confirming the change swaps only the preview sprite. The saved
        // UsingDecorate[5] and the main menu image change only after btnSure.
        Assert.Equal("Sprite/Decorate/deco19", Player.Find("Decorate/imgPart5").GetComponent<Image>().sprite.name);
        Tap("Decorate/tranBtns/btnSure");
        Assert.Equal(19, The<DecorateData>().UsingDecorate[5]);
        Assert.Equal("Sprite/Decorate/deco19", Player.Find("MainMenuCtrl/imgDecorate5").GetComponent<Image>().sprite.name);
        Restart();
        // After the reload, slot 5 holds 19 and the other slots are unchanged, including 0 for the
        // empty part 2.
        Assert.Equal(new[] { 1, 2, 0, 3, 3, 19 }, The<DecorateData>().UsingDecorate.ToArray());
        App.instance.fastLevel = true;
        Tap("MainMenu/btnWork");
        PlayLevel(0, 6);
        // The decoration in part 5 also becomes the battle background once a level is played.
        Assert.Equal("Sprite/Decorate/deco19", The<Battle>().battleCtrl.imgBg.sprite.name);
    }

    [Fact]
    public void ConfirmingAPartWithNoPieceInUseLeavesItEmptyAndAPickInAnotherPartMarksNoRowOfIt()
    {
        GameRun.StartPastGuide(5);
        // Confirming part 2 without picking a piece saves 0 for that part.
        Tap("MainMenu/btnDecorate", "btnPart2", "btnSureChange", "btnSure");
        Assert.Equal(0, The<DecorateData>().UsingDecorate[2]);

        // A wall and a flower bought: the wall's second row is picked, then the flower's list shows an unowned piece on that row.
        Tap("MainMenu/btnShop", "Shop/btnDecoration", "ShopItemDecoration0/btnBuy", "WarnPage/tranSingle/btnClose", "ShopItemDecoration1/btnBuy", "WarnPage/tranSingle/btnClose", "Shop/btnClosePanel");
        // The pick in part 0 is closed with btnCloseChange rather than confirmed before part 2 is
        // opened.
        Tap("MainMenu/btnDecorate", "btnPart0", "DecorateItem1/tranOwn/btnUse", "btnCloseChange", "btnPart2", "DecorateItem0/tranOwn/btnUse");
        Assert.True(Live("DecorateItem1/tranNotOwn") && !Live("DecorateItem1/tranOwn"));
    }

    [Fact]
    public void TwoLostDaysInARowOnOneLevelOpenTheMysticalStoreWithItsOffers()
    {
        // Two 65-second plays of level 0 are both lost: the first is replayed with btnAgain, and
        // leaving the second for the menu opens the store.
        GameRun.StartPastGuide();
        int coin = Player0.Coin, cash = Player0.Cash;
        Tap("MainMenu/btnWork");
        PlayLevel(0, 65);
        Assert.False(The<MainGame>().IsWin);
        Tap("Settlement/tranLosePanel/btnAgain");
        PlayLevel(0, 65);
        Tap("Settlement/tranLosePanel/btnLoseToMain");
        Assert.True(Shown(UICtrlType.MysticalStore));

        Tap("goodFeelGift/tranGoodFeelBtn/btnThis");
        // The good-feel offer costs 3500 coins and adds one good-feel item.
        Assert.Equal(coin - 3500, Player0.Coin);
        Assert.Equal(1, The<PlayerBagData>().OwnGoodFeelProp);
        Tap("WarnPage/tranSingle/btnClose");
        int price = int.Parse(GameRun.Text("propGift/tranPropBtn/btnText"));
        // The offered battle item is found by comparing the gift's name label with each item's
        // name plus the gift suffix. First throws, failing the test, if none of items 1 to 3
        // matches.
        int item = new[] { 1, 2, 3 }.First(i => The<CoreStaticData>().BattleItemDic[i].name + "礼包" == GameRun.Text("propGift/Name"));
        // Battle item 2 is priced 6000 coins and items 1 and 3 12000. Buying the offer adds five
        // entries of that item.
        Assert.Equal(item == 2 ? 6000 : 12000, price);
        Tap("propGift/tranPropBtn/btnThis");
        Assert.Equal(coin - 3500 - price, Player0.Coin);
        Assert.Equal(5, The<PlayerBagData>().OwnBattleItem.FindAll(i => i == item).Count);
        Tap("WarnPage/tranSingle/btnClose", "randomGift/btnThis");
        Player.Wait(1);
        Assert.Equal(cash, Player0.Cash);
        // The random gift goes to billing unpaid, so cash is unchanged. The pattern accepts either
        // pay method and either of the two products.
        Assert.Matches("egamePay2?\\(.*gift(180|500)\\)", AndroidBilling.Calls[0].ToString());

        // Closing the store asks for confirmation first, and the store is hidden only after Sure.
        Tap("MysticalStore/btnClose", "WarnPage/tranDouble/btnSure");
        Assert.False(Shown(UICtrlType.MysticalStore));
    }

    [Fact]
    public void AMysticalOfferBoughtOutCannotBeBoughtAgainWhenTheStoreReturnsThatDay()
    {
        GameRun.StartPastGuide();
        int coin = Player0.Coin;
        for (int open = 0; open < 2; open++)
        {
            // Two lost days in a row on one level set this; the store then opens on the way back to the menu.
            The<MainGameManager>().MysticalStoreIsOpen = true;
            Tap("MainMenu/btnWork", "ChangeLevel/btnBackMain");
            // The offer's button is pressed directly on both passes. On the second pass the coin
            // total must still be coin - 3500, showing the repeat buy was refused.
            UICenter.instance.GetUI<UIMysticalStore>(UICtrlType.MysticalStore).goodFeelGift.btnThis.Press();
            // Player.Settle gives the press time to take effect before coins are read.
            Player.Wait(Player.Settle);
            Assert.Equal(coin - 3500, Player0.Coin);
            // Only the first pass closes the warning and the store. The second pass ends with the
            // store still open.
            if (open == 0) Tap("WarnPage/tranSingle/btnClose", "MysticalStore/btnClose", "WarnPage/tranDouble/btnSure");
        }
        Assert.Equal(1, The<PlayerBagData>().OwnGoodFeelProp);
    }

    /// <summary>The decorate section's lock: gone and its control shown.</summary>
    static bool Unlocked()
    {
        // The section counts as unlocked when the lock item's own object is inactive and the
        // control it covers is active.
        ModLockItem item = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu).decorate;
        return !item.gameObject.activeSelf && item.tranModTar.gameObject.activeSelf;
    }

    [Fact]
    public void ASectionUnlocksWithItsNoticeWhenTheLevelProgressReachesIt()
    {
        GameRun.FreshPastGuide();
        Player.Start();
        // The save starts at level index 4 with the rewards of levels 1 to 5 already taken, so the
        // decorate section is still locked.
        EditSave(JsonDataType.Level, l => { l["currLevelIndex"] = 4; l["receiveRewardLevel"] = new JsonArray(1, 2, 3, 4, 5); });
        Restart();
        Assert.False(Unlocked());
        App.instance.fastLevel = true;
        Tap("MainMenu/btnWork");
        PlayLevel(5, 6);
        // Winning level row 5 advances CurrLevelIndex to 5, and that triggers the unlock on the
        // way back to the menu.
        Assert.Equal(5, The<LevelData>().CurrLevelIndex);
        Tap("Settlement/tranSuccesPanel/btnCfg");
        Player.Wait(2);
        Tap("Reward/btnClose", "Settlement/tranSuccesPanel/btnSuccesToMain");
        Assert.True(Shown(UICtrlType.ModUnlock));
        // The notice text is checked only after the waits, and the section must be unlocked before
        // the first btnNext.
        Player.Wait(5);
        Assert.StartsWith("恭喜你解锁了", GameRun.Text("ModUnlock/tranNotice/txtNotice"));
        Player.Wait(3);
        Assert.True(Unlocked());
        Tap("ModUnlock/btnNext");
        Player.Wait(3);
        Assert.StartsWith("话不多说", GameRun.Text("ModUnlock/tranNotice/txtNotice"));
        Tap("ModUnlock/btnNext");
        Assert.False(Shown(UICtrlType.ModUnlock));
        // ShowUnlockMod keeps section 2 after both notices. After a restart the notices are not
        // shown again and the section stays unlocked.
        Assert.Equal(new[] { 2 }, The<ModLockData>().ShowUnlockMod.ToArray());
        Restart();
        Assert.False(Shown(UICtrlType.ModUnlock));
        Assert.True(Unlocked());
    }

    [Fact]
    public void SettingsMuteStaysAfterARestartAndExitConfirmsBeforeQuitting()
    {
        GameRun.StartPastGuide();
        Tap("MainMenu/btnSetting");
        // Both toggles mute their channel and the music button's label changes. Both mutes survive
        // the restart.
        Tap("Set/btnBGM", "Set/btnSound");
        Assert.Equal("关闭", GameRun.Text("Set/txtBtnBGM"));
        Assert.True(SoundManager.GetInstance().MuteBgm && SoundManager.GetInstance().MuteSound);
        Restart();
        Assert.True(SoundManager.GetInstance().MuteBgm && SoundManager.GetInstance().MuteSound);
        Tap("MainMenu/btnSetting", "Set/btnExitGame");
        Assert.Equal("是否退出游戏？", GameRun.Text("WarnPage/txtContent"));
        Tap("WarnPage/tranDouble/btnCancel");
        // Cancel must leave quitRequested false. Only Sure on the confirmation sets it.
        Assert.False(Application.quitRequested);
        Tap("Set/btnExitGame", "WarnPage/tranDouble/btnSure");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheTopBarOpensTheShopTabsAndStaminaRecoversOnTheGameClock()
    {
        GameRun.FreshPastGuide();
        Player.Start();
        EditSave(JsonDataType.Player, p => p["power"] = 5);
        Restart();
        // The cash button opens the shop on its gift tab and the stamina button opens it on its
        // item tab, and each shows only its own panel.
        Tap("Top/btnCash");
        Assert.True(Live("Shop/tranGiftPanel") && !Live("Shop/tranPropPanel"));
        Tap("Shop/btnClosePanel", "Top/btnPower");
        Assert.True(Live("Shop/tranPropPanel") && !Live("Shop/tranGiftPanel"));
        Tap("Shop/btnClosePanel");

        Assert.True(Live("Top/txtPowerRecovery"));
        // With stamina below full, the recovery countdown is shown. Waiting its remaining seconds
        // plus one adds one point, taking 5/10 to 6/10.
        int left = The<PowerRecoveryDataManager>().CurrRecoveryTime;
        Player.Wait(left + 1);
        Assert.Equal("6/10", GameRun.Text("Top/txtPower"));
    }

    /// <summary>Reads each page of the guide's text to its end, then taps on.</summary>
    static void ReadLabel()
    {
        // At most 60 pages, about 30 seconds at 0.5 s each, so a label that never closes fails the
        // assertion instead of looping forever. Each click's result is ignored; only the closing
        // is checked.
        for (int i = 0; i < 60 && Shown(UICtrlType.GuideLabel); i++)
        {
            Player.Wait(0.5f);
            Player.Click("GuideLabel/btnNext");
        }
        Assert.False(Shown(UICtrlType.GuideLabel));
    }

    /// <summary>
    /// The step index saved in GuideData. The tests compare it with
    /// GuideDataManager.CurrGuideIndex, the step play resumes at after a reload.
    /// </summary>
    static int Saved { get { return The<GuideData>().NoviceGuideIndex; } }

    /// <summary>
    /// The guide's asked actions in turn: a tap, null to read a text, "wait S", "drag A B", "serve"
    /// (pan 0 to a waiting guest) or "rewards" (close each reward shown).
    /// </summary>
    static void Follow(params string[] actions)
    {
        foreach (string action in actions)
        {
            // The null check comes before any use of w, so a null action never reaches the split
            // words.
            string[] w = action?.Split(' ');
            if (action == null) ReadLabel();
            else if (w[0] == "wait") Player.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
            else if (w[0] == "drag") Assert.True(Player.Drag(w[1], w[2]), action);
            else if (w[0] == "serve")
                Assert.True(Player.Drag("battlePanItems0", "customerItems" + The<Battle>().BattleCustomers.FindIndex(c => c.state == BattleCustomerState.Wait && c.needFood.Count > 0)), action);
            else if (w[0] == "rewards") while (Shown(UICtrlType.Reward)) { Player.Wait(2); Tap("Reward/btnClose"); }
            else Tap(action);
        }
    }

    [Fact]
    public void TheNoviceGuideRunsToItsEndOnTheAskedActionsAndARestartResumesItsBlock()
    {
        GameRun.Fresh();
        Player.Start();
        Tap("AppInit/tranStartView/btnStartGame");
        // A fresh game opens on the guide's text. Once it is read, the first reward and the guide
        // overlay must both be up.
        ReadLabel();
        Assert.True(Shown(UICtrlType.Reward) && Shown(UICtrlType.Guide));
        Follow("rewards", "tranTemp/btnWork", "tranTemp/LevelItem0/btnThis3", "tranDetailsPanel/btnReady", null,
            "tranTemp/btnPotList0", "tranTemp/btnReadyItem", "tranTemp/btnPotList1", "tranTemp/btnReadyItem", "tranTemp/btnPotList2", "tranTemp/btnReadyItem", null,
            "tranTemp/btnMenuList0", "tranTemp/btnReadyItem", null);
        // The three pots and the first dish picked under the guide are checked by their labels.
        // Step 15 must be saved at this point.
        Assert.Equal(new[] { "烧饼锅", "烧饼锅", "烧饼锅", "烧饼初级" }, new[] { "textPotList0", "textPotList1", "textPotList2", "textMenuList0" }.Select(t => GameRun.Text("ReadyPanel/" + t)));
        Assert.Equal(15, Saved);

        // The first day, the research, then the second day's preparation.
        Follow("Guide/btnThis", "tranTemp/btnCnfirm", null, "PropPanel/btnWork",
            "drag battlePropItems1 battlePanItems0", "drag battlePropItems1 battlePanItems0", "wait 3", "serve", "tranTemp/btnCrazyMod", null, "wait 90",
            "tranSuccesPanel/btnCfg", "rewards", null, "tranTemp/btnSuccesToMain", null, "tranTemp/btnStudy",
            "tranTemp/pans0/btnThis", "tranTemp/UpdateRecipeItem10/btnThis", "tranTemp/btnUpdateRecipe", null, "tranTemp/btnFast1", "rewards", "tranTemp/btnBack", null,
            "tranTemp/btnWork", "tranTemp/LevelItem1/btnThis3", "tranDetailsPanel/btnReady", "Guide/btnThis", "Guide/btnThis", null,
            "tranTemp/btnPotList2", "tranTemp/btnReadyItem", null, "tranTemp/btnMenuList1", "tranTemp/btnReadyItem", null);
        Assert.Equal(new[] { "豆浆锅", "豆浆初级" }, new[] { "textPotList2", "textMenuList1" }.Select(t => GameRun.Text("ReadyPanel/" + t)));
        // The research run in this block raises recipe 1 to level 2.
        Assert.Equal(2, The<PlayerBagData>().GetRecipesState(1).level);

        // The second day: the burnt dish to the trash, then the first thief ends step 51.
        Follow("Guide/btnThis", "tranTemp/btnCnfirm", "PropPanel/btnWork", null, "drag battlePanItems0 battleTrashItem", "wait 20");
        // The save holds step 51 after the first thief. After a restart, play resumes at 48, the
        // start of that block, as in the table below for 50.
        Assert.Equal(51, Saved);
        Restart();
        Assert.Equal(48, The<GuideDataManager>().CurrGuideIndex);
        Follow("PropPanel/btnWork", null, "drag battlePanItems0 battleTrashItem", "wait 20", null, "Guide/btnThis", "wait 60",
            "tranSuccesPanel/btnCfg", "rewards", "tranSuccesPanel/btnSuccesToMain", "wait 5", null, "tranTemp/GuestNpcItem/btnThis");
        Assert.Equal(58, Saved);
        // Step 58 finishes the guide: NoviceGuideOver is set, no guide is active and the guest
        // talk panel is open.
        Assert.True(The<GuideData>().NoviceGuideOver && !The<GuideDataManager>().IsInGuide);
        Assert.True(Shown(UICtrlType.GuestTalk));
    }

    [Fact]
    public void GuideProgressResumesAtTheStartOfTheSavedStepsBlock()
    {
        // Each pair is (saved step, resumed step): 0 resumes at 1, 15 at 3, 20 at 17, 40 at 35 and
        // 50 at 48. The item panel must be shown exactly when play resumes at 17 or 48.
        foreach (var (saved, resumed) in new[] { (0, 1), (15, 3), (20, 17), (40, 35), (50, 48) })
        {
            GameRun.Fresh();
            Player.Start();
            // The guide file is replaced whole, holding only the step index and an empty special
            // guide list.
            File.WriteAllText(GameRun.SaveFile(JsonDataType.Guide), "{\"noviceGuideIndex\":" + saved + ",\"specialGuide\":[]}");
            Restart();
            Assert.Equal(resumed, The<GuideDataManager>().CurrGuideIndex);
            Assert.Equal(resumed == 17 || resumed == 48, Shown(UICtrlType.PropPanel));
        }
        GameRun.StartPastGuide();
        // A game started past the guide must have no guide running and no guide text shown.
        Assert.False(The<GuideDataManager>().IsInGuide || Shown(UICtrlType.GuideLabel));
    }

    [Fact]
    public void DailyLimitsResetOnANewDayOfTheGameClock()
    {
        GameRun.StartPastGuide();
        DateTime now = The<CoreData>().CurrNetTime;
        string yesterday = now.AddDays(-1).ToString(CultureInfo.InvariantCulture);
        // The saves show one day's use: ad index 3, goods entry 102, sign-in index 7 last used
        // yesterday, and a monthly card bought 30 days ago and last signed yesterday.
        EditSave(JsonDataType.Ad, a => { a["rewardAdIndex"] = 3; });
        EditSave(JsonDataType.MysticalShopProp, m => m["goodsBuyNmb"] = new JsonArray(102));
        EditSave(JsonDataType.SignIn, x => { x["currSignInIndex"] = 7; x["lastTime"] = yesterday; });
        EditSave(JsonDataType.Goods, g => { g["SingleGoodsIsBuy"] = new JsonArray(8); g["buyTime"] = now.AddDays(-30).ToString(CultureInfo.InvariantCulture); g["lastTime"] = yesterday; });
        Restart();
        // On the same day nothing resets. The ad index stays 3 and entry 102 reads back as 2 buys
        // of goods 1. Sign-in is refused, while the card can still be signed and shows its
        // new-sign marker.
        Assert.Equal((3, 2), (The<AdData>().RewardAdIndex, The<ShopPropBuyInfoData>().GetGoodsBuyNmb(1)));
        Assert.False(The<SignInDataManager>().CanSign);
        Assert.True(The<BuyGoodInfoDataManager>().CanSign);
        Assert.True(Live("MainMenu/btnMonthlySign") && Live("MainMenu/tranMonthlyNewSign"));

        // Moving each check date back one day makes the day new, so the ad index and the buy
        // counts fall to 0.
        EditSave(JsonDataType.Ad, a => Shift(a, "markRewardAdDay", -1));
        EditSave(JsonDataType.MysticalShopProp, m => Shift(m, "goodsBuyCheckTime", -1));
        // The card's buy date moves to 32 days back. The card can no longer be signed but its
        // button stays. At 33 days back the button is gone.
        EditSave(JsonDataType.Goods, g => Shift(g, "buyTime", -2));
        Restart();
        Assert.Equal((0, 0), (The<AdData>().RewardAdIndex, The<ShopPropBuyInfoData>().GetGoodsBuyNmb(1)));
        Assert.False(The<BuyGoodInfoDataManager>().CanSign);
        Assert.True(Live("MainMenu/btnMonthlySign"));
        EditSave(JsonDataType.Goods, g => Shift(g, "buyTime", -1));
        Restart();
        Assert.False(Live("MainMenu/btnMonthlySign"));
    }

    [Fact]
    public void PricesRiseWithEachBuyOfTheDayUpToTheThirdTier()
    {
        GameRun.StartPastGuide();
        // The saved entries 101, 302 and 410 give the item rows prices of 12000, 9000, 3 and 5.
        // The cash icon is shown only on rows 2 and 3.
        EditSave(JsonDataType.MysticalShopProp, m => m["goodsBuyNmb"] = new JsonArray(101, 302, 410));
        Restart();
        Tap("Top/btnPower");
        string[] prices = { "12000", "9000", "3", "5" };
        for (int i = 0; i < 4; i++)
            Assert.Equal((prices[i], i > 1), (GameRun.Text("ShopItemProp" + i + "/txtPrice"), Live("ShopItemProp" + i + "/cashImg")));
        ShopPropBuyInfoData counts = The<ShopPropBuyInfoData>();
        // Starting from the saved 410, five more SetGoodsBuyNmb(4) calls still leave the count at
        // 10. Goods 1 keeps the 1 read from entry 101.
        for (int i = 0; i < 5; i++) counts.SetGoodsBuyNmb(4);
        Assert.Equal(10, counts.GetGoodsBuyNmb(4));
        Assert.Equal(1, counts.GetGoodsBuyNmb(1));
    }

    [Fact]
    public void StaminaRecoversOneEveryThreeMinutesOfTheGameClockUpToTen()
    {
        GameRun.StartPastGuide();
        EditSave(JsonDataType.Player, p => p["power"] = 5);
        // Recovery began 400 s before the restart. Two 180 s steps give 5 + 2 = 7, leaving 180 -
        // 40 = 140 s. The range down to 134 allows for the seconds the restart takes.
        EditSave(JsonDataType.PowerRecovery, r => Shift(r, "beginRecoveryTime", -400 / 86400.0));
        Restart();
        Assert.Equal(7, Player0.Power);
        Assert.InRange(The<PowerRecoveryDataManager>().CurrRecoveryTime, 134, 140);

        // Power is checked right after focus returns, where the moved clock is applied. 360 s pass
        // the remaining 140 and one more 180 step, so 7 becomes 9.
        Host.Focus(false);
        The<CoreData>().ChangeNetTimeDelSec(360);
        Host.Focus(true);
        Assert.Equal(9, Player0.Power);
        Host.Focus(false);
        // A whole day would add far more, but stamina stops at 10 and the countdown is hidden.
        NextDay();
        Host.Focus(true);
        Assert.Equal(10, Player0.Power);
        Assert.False(Live("Top/txtPowerRecovery"));
    }
}
