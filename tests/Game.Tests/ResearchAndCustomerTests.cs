/*
 * Plays the game through its interface with Player.Click, Find and Wait, and checks the outcome in
 * both the shown text and the save singletons. Tests begin from a save past the novice guide and
 * often seed customer, level or recipe state through the data managers before pressing start.
 * Timed research is finished with Away, which shifts the game clock between losing and regaining
 * focus, or by moving a saved begin time back before a restart. ReadChapter taps through a story
 * until its window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Recipe research, the recipe book, sharing, customer profiles and the dining room.</summary>
public class ResearchAndCustomerTests
{
    /// <summary>
    /// Each accessor calls GetInstance anew, so after GameRun.Restart it reaches the new instance
    /// and not the dropped one.
    /// </summary>
    static PlayerData Money => SingleInstance<PlayerData>.GetInstance();
    static PlayerBagData Bag => SingleInstance<PlayerBagData>.GetInstance();
    static CustomerData Guests => SingleInstance<CustomerData>.GetInstance();
    static CustomerDataManager GuestRules => SingleInstance<CustomerDataManager>.GetInstance();

    /// <summary>
    /// A window that was never created yields null and counts as not shown.
    /// </summary>
    static bool Shown(UICtrlType type) => UICenter.instance.GetUI(type)?.isShow == true;

    /// <summary>The player leaves the game while the game clock moves on by the given seconds.</summary>
    static void Away(float seconds)
    {
        // Focus is dropped before the clock shift and regained after it, so the game's
        // return-to-focus handling sees the moved time.
        Host.Focus(false);
        SingleInstance<CoreData>.GetInstance().ChangeNetTimeDelSec(seconds);
        Host.Focus(true);
    }

    /// <summary>Reads a chapter to its end, confirming option CHOICE wherever the story offers options.</summary>
    static void ReadChapter(int choice)
    {
        // The round cap of 12 makes a story that never closes fail the assert below instead of
        // looping. Each round waits 1.5 s, then taps Next, or taps option CHOICE twice when
        // options are on screen.
        for (int i = 0; i < 12 && Shown(UICtrlType.GuestTalk); i++)
        {
            Player.Wait(1.5f);
            if (Player.Find("GuestTalk/tranSelectChat") == null) Player.Click("GuestTalk/btnNext");
            else for (int tap = 0; tap < 2; tap++) Player.Click("GuestTalk/tranSelectChat/chatSelectItems" + choice + "/btnThis");
        }
        Player.Wait(2.5f);
        Assert.False(Shown(UICtrlType.GuestTalk));
    }

    [Fact]
    public void ResearchPaysItsCostAndEndsWithALevelAndARewardAfterARestart()
    {
        GameRun.StartPastGuide();
        // Coin is set to 49, one below the 50 in the price text, so the first attempt must be
        // refused with nothing charged.
        Money.ChangeCoin(49 - Money.Coin);
        Assert.True(Player.Click("MainMenu/btnStudy"));
        Assert.Equal("      0         50   研发", GameRun.Text("tranPrice/txtPrice"));
        Assert.True(Player.Click("tranPrice/btnUpdateRecipe"));
        Assert.Equal("研发所需的经费不足哦", GameRun.Text("WarnPage/txtContent"));
        Assert.Equal(49, Money.Coin);

        Assert.True(Player.Click("WarnPage/tranSingle/btnClose"));
        // One more coin makes exactly 50. Afterwards coin must be 0 and cash unchanged, so this
        // research costs coin only.
        Money.ChangeCoin(1);
        int cash = Money.Cash;
        Assert.True(Player.Click("tranPrice/btnUpdateRecipe"));
        Assert.Equal((0, cash), (Money.Coin, Money.Cash));
        // Only the prefix is matched, since the last seconds digit keeps counting down while the
        // test runs.
        Assert.StartsWith("菜谱研发中 00:00:5", GameRun.Text("tranUpdating/txtLeftTime"));

        // The game is closed; the next start reads the clock afresh, so the research is moved back
        // by the game time this run took and a minute more.
        float ahead = SingleInstance<CoreData>.GetInstance().NetTimeDelSec;
        RecipesState state = Bag.GetRecipesState(1);
        // The begin time is moved back while isUpdating stays true; with ahead at 3 s it moves
        // back 63 s, already past the research time when the game starts again.
        Bag.SetRecipesState(1, state.level, true, state.updateNeedTime, state.updateBeginTime.AddSeconds(-ahead - 60));
        GameRun.Restart();
        Player.Start();
        // Level 2 is in place right after Player.Start, before any menu opens, so a finished
        // research is applied while loading.
        Assert.Equal(2, Bag.GetRecipesState(1).level);
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));
        Assert.True(Player.Click("MainMenu/btnStudy"));
        Player.Wait(1.5f);
        Assert.True(Shown(UICtrlType.Reward));
        Assert.Equal("烧饼中级", GameRun.Text("Reward/tranMenuPanel/menuInfo/txtMenuName"));
        Assert.Equal(0, SingleInstance<InspectData>.GetInstance().NewLevelRcipe);
    }

    [Fact]
    public void ResearchFinishesAtOnceWithAnAdOnceADayOrWithCash()
    {
        GameRun.StartPastGuide();
        // Adding one cash guarantees at least one for the paid speed-up later; cash is recorded
        // after the change.
        Money.ChangeCash(1);
        int cash = Money.Cash;
        Assert.True(Player.Click("MainMenu/btnStudy"));
        Assert.True(Player.Click("tranPrice/btnUpdateRecipe"));
        // The ad button finishes the first research at once without touching cash.
        Assert.True(Player.Click("tranUpdating/btnFast2"));
        Player.Wait(1f);
        Assert.Equal(2, Bag.GetRecipesState(1).level);
        Assert.True(Shown(UICtrlType.Reward));

        Assert.True(Player.Click("tranPrice/btnUpdateRecipe"));
        // On the second research of the same day the ad button is gone and only the paid button
        // remains.
        Assert.Null(Player.Find("tranUpdating/btnFast2"));
        Assert.True(Player.Click("tranUpdating/btnFast1"));
        Assert.Equal("是否花费1钻石加快研发进度？", GameRun.Text("WarnPage/txtContent"));
        // Cancelling charges nothing and leaves the research running.
        Assert.True(Player.Click("WarnPage/tranDouble/btnCancel"));
        Assert.Equal(cash, Money.Cash);
        Assert.True(Bag.GetRecipesState(1).isUpdating);
        Assert.True(Player.Click("tranUpdating/btnFast1"));
        Assert.True(Player.Click("WarnPage/tranDouble/btnSure"));
        Assert.Equal(cash - 1, Money.Cash);
        Assert.Equal(3, Bag.GetRecipesState(1).level);
    }

    [Fact]
    public void AResearchRefusedWhileAnotherRunsTakesNothing()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(3);
        Assert.True(Player.Click("MainMenu/btnStudy"));
        // The first research starts on the opening selection; a second start on another recipe
        // must then be refused with coin unchanged.
        Assert.True(Player.Click("btnUpdateRecipe"));
        int coin = Money.Coin;
        Assert.True(Player.Click("UpdateRecipeItem11/btnThis"));
        Assert.True(Player.Click("btnUpdateRecipe"));
        Assert.Equal("已有菜谱正在研发，请等待研发完毕", GameRun.Text("WarnPage/txtContent"));
        Assert.Equal(coin, Money.Coin);
    }

    [Fact]
    public void ResearchCostsTheLevelsCoinAndCashAndEndsWhenTheGameClockPassesItsTime()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerDataManager>.GetInstance().GetReward(22, CashFrom.System);
        // Recipe 3 is set to level 2 and not updating, so the next research goes from level 2 to
        // 3.
        Bag.SetRecipesState(3, 2, false, 0, SingleInstance<CoreData>.GetInstance().CurrNetTime);
        // With coin 400 and cash 5, a sum of 0 afterwards shows that the research took exactly
        // both amounts.
        Money.ChangeCoin(400 - Money.Coin);
        Money.ChangeCash(5 - Money.Cash);
        Assert.True(Player.Click("MainMenu/btnStudy"));
        Assert.True(Player.Click("UpdateRecipeItem11/btnThis"));
        Assert.Equal("售价+15", GameRun.Text("tranLevelUp/txtGain"));
        Assert.True(Player.Click("tranPrice/btnUpdateRecipe"));
        Assert.Equal(0, Money.Coin + Money.Cash);
        Assert.Equal(120, Bag.GetRecipesState(3).updateNeedTime);

        // After 100 of the 120 seconds, 18 to 20 must remain; the spread allows for game time
        // spent on clicks. The next 20 s reach 120 and finish it.
        Away(100);
        Assert.InRange(SingleInstance<PlayerBagDataManager>.GetInstance().updateRexipeLeftTime, 18, 20);
        Assert.True(Bag.GetRecipesState(3).isUpdating);
        Away(20);
        Assert.Equal(3, Bag.GetRecipesState(3).level);
        Player.Wait(1.6f);
        Assert.Equal("葱油饼高级", GameRun.Text("Reward/tranMenuPanel/menuInfo/txtMenuName"));
        Assert.NotNull(Player.Find("UpdateRecipe/tranFullLevel"));
    }

    [Fact]
    public void TheRecipeBookPagesClearsTheNewMarkLeadsToResearchAndPaysASetOnce()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerDataManager>.GetInstance().GetReward(22, CashFrom.System);
        Assert.True(Player.Click("MainMenu/btnIllstrations"));
        Assert.Equal("1/2 页", GameRun.Text("Cover/Illustrations/texPageNum"));
        Assert.Equal("葱油饼初级", GameRun.Text("menuBtns1/txtName"));
        Assert.NotNull(Player.Find("menuBtns1/tranNew"));
        // A recipe not yet owned shows "???" and its button does not respond.
        Assert.Equal("???", GameRun.Text("menuBtns2/txtName"));
        Assert.False(Player.Click("menuBtns2/thisBtn"));
        Assert.True(Player.Click("Cover/Illustrations/btnNextPage"));
        Assert.Equal("2/2 页", GameRun.Text("Cover/Illustrations/texPageNum"));
        Assert.True(Player.Click("Cover/Illustrations/btnPreviousPage"));

        Assert.True(Player.Click("menuBtns1/thisBtn"));
        Assert.Equal("葱油饼初级", GameRun.Text("Cover/Illustrations/menuInfo/txtMenuName"));
        // Opening recipe 3's page removes it from the NewRecipe marks.
        Assert.DoesNotContain(3, SingleInstance<InspectData>.GetInstance().NewRecipe);
        Assert.True(Player.Click("Cover/Illustrations/menuInfo/btnBack"));

        Assert.True(Player.Click("Cover/Illustrations/buttonParent/btnDecoration"));
        Assert.Equal("1/2 页", GameRun.Text("Cover/Illustrations/texPageNum"));
        Assert.True(Player.Click("Cover/Illustrations/decoretionsButtonParent/btnDecorationSuit"));
        int coin = Money.Coin;
        // Runs twice and closes and reopens the book between passes. Both passes expect coin +
        // 300, so the second claim must pay nothing.
        for (int open = 0; open < 2; open++)
        {
            Assert.Equal("开张小店", GameRun.Text("decorationSuitBtnList0/txtName"));
            Assert.True(Player.Click("decorationSuitBtnList0/thisBtn"));
            Assert.Equal(coin + 300, Money.Coin);
            Assert.True(Player.Click("Cover/Illustrations/btnClose"));
            Assert.True(Player.Click("MainMenu/btnIllstrations"));
            Assert.True(Player.Click("Cover/Illustrations/buttonParent/btnDecoration"));
            Assert.True(Player.Click("Cover/Illustrations/decoretionsButtonParent/btnDecorationSuit"));
        }

        Assert.True(Player.Click("Cover/Illustrations/decoretionsButtonParent/btnDecorationBack"));
        Assert.True(Player.Click("menuBtns1/thisBtn"));
        // Research opened from the book closes the book and shows that recipe's price of 150 coin.
        Assert.True(Player.Click("Cover/Illustrations/menuInfo/btnStudy"));
        Assert.False(Shown(UICtrlType.Illustrations));
        Assert.Equal("      0         150   研发", GameRun.Text("tranPrice/txtPrice"));
    }

    [Fact]
    public void SharingARecipePaysOnceAndTakesTheShareButtonAway()
    {
        GameRun.StartPastGuide();
        int cash = Money.Cash;
        Assert.True(Player.Click("MainMenu/btnIllstrations"));
        Assert.True(Player.Click("menuBtns0/thisBtn"));
        Assert.True(Player.Click("Cover/Illustrations/menuInfo/btnShare"));
        // The recipe name is read from the share window before it closes on its own.
        Assert.Equal("烧饼初级", UICenter.instance.GetUI<UIShare>(UICtrlType.Share).recipeCtrl.txtMenuName.text);
        Player.Wait(1f);
        Assert.False(Shown(UICtrlType.Share));
        // Sharing pays 5 cash and records recipe 1 at level 1 as shared.
        Assert.Equal(cash + 5, Money.Cash);
        Assert.True(Money.HadRecipeShared(1, 1));
        Assert.True(Shown(UICtrlType.Reward));
        Assert.Null(Player.Find("Cover/Illustrations/menuInfo/btnShare"));

        Assert.True(Player.Click("Cover/Illustrations/btnClose"));
        Assert.True(Player.Click("MainMenu/btnIllstrations"));
        Assert.True(Player.Click("menuBtns0/thisBtn"));
        // The share button stays gone after the book is closed and reopened.
        Assert.Null(Player.Find("Cover/Illustrations/menuInfo/btnShare"));
    }

    [Fact]
    public void ACustomerProfileShowsChaptersReReadsOneAndPaysAChapterRewardOnce()
    {
        GameRun.FreshPastGuide();
        Player.Start();
        // Customer 1 is set to relation 60 with chapters 0 and 1 shown, and level 13 and module
        // 1's notice are written before the start button is pressed.
        GuestRules.UnlockCustomer(1);
        Guests.CustomerAddRelation(1, 60);
        GuestRules.ShowChapter(1, 0);
        GuestRules.ShowChapter(1, 1);
        SingleInstance<LevelData>.GetInstance().SetCurrLevelIndex(13);
        SingleInstance<ModLockDataManager>.GetInstance().ShowModUnlockOver(1);
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));
        Assert.True(Player.Click("MainMenu/btnCustomer"));
        Assert.Equal("李秀才", GameRun.Text("Role/roleBtnParent/roleBtnList0/txtName"));
        Assert.NotNull(Player.Find("Role/roleBtnParent/roleBtnList0/tranNew"));

        Assert.True(Player.Click("Role/roleBtnParent/roleBtnList0/thisBtn"));
        Assert.Equal("名落孙山", GameRun.Text("Role/roleInfoParent/roleInfo/txtChapterName1"));
        Assert.Null(Player.Find("Role/roleInfoParent/roleInfo/btnBack"));
        Assert.Equal("？？？？？？", GameRun.Text("Role/roleInfoParent/roleInfo/txtChapterName2"));
        // The bar is expected at 60 / 900 for relation 60.
        Assert.Equal(60 / 900f, Player.Find("Role/roleInfoParent/roleInfo/sliStartLevel").GetComponent<Image>().fillAmount);
        Assert.Empty(SingleInstance<InspectData>.GetInstance().NewChapterReward);
        // Chapter 0 has no reward button here. Claiming chapter 1 pays 300 coin, and after
        // reopening its button is gone.
        Assert.Null(Player.Find("Role/roleInfoParent/roleInfo/btnChapterReward0"));
        int coin = Money.Coin;
        Assert.True(Player.Click("Role/roleInfoParent/roleInfo/btnChapterReward1"));
        Assert.Equal(coin + 300, Money.Coin);
        Assert.True(Player.Click("Role/roleInfoParent/btnBack"));
        Assert.True(Player.Click("Role/roleBtnParent/roleBtnList0/thisBtn"));
        Assert.Null(Player.Find("Role/roleInfoParent/roleInfo/btnChapterReward1"));

        // Re-reading chapter 1 leaves relation at 60 and currShowChapter at 1, so a story read
        // again adds nothing.
        Assert.True(Player.Click("Role/roleInfoParent/roleInfo/chapterBtn1"));
        ReadChapter(1);
        Assert.Equal(60, Guests.GetCustomerState(1).relation);
        Assert.Equal(1, Guests.GetCustomerState(1).currShowChapter);
    }

    [Fact]
    public void InTheDiningRoomAnNpcTalksAndAGuestsStoryAndMenuAddRelation()
    {
        GameRun.FreshPastGuide();
        Player.Start();
        GuestRules.UnlockCustomer(1);
        GuestRules.UnlockCustomer(2);
        GuestRules.ShowChapter(2, 0);
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));

        Assert.True(Player.Click("NormalNpcItem2/btnThis"));
        Assert.NotEmpty(GameRun.Text("NormalNpcItem2/tranTalk/txtTalk"));

        // Reading guest 1's chapter 0 raises relation from 0 to 10; a second tap does not open the
        // story again.
        Assert.True(Player.Click("npcDethList0/GuestNpcItem/btnThis"));
        Player.Wait(1.5f);
        Assert.Equal("小生姓李，从江南来京城赶考。", GameRun.Text("GuestTalk/tranNormalChat/txtChat"));
        ReadChapter(0);
        Assert.Equal(0, Guests.GetCustomerState(1).currShowChapter);
        Assert.Equal(10, Guests.GetCustomerState(1).relation);
        Assert.True(Player.Click("npcDethList0/GuestNpcItem/btnThis"));
        Assert.False(Shown(UICtrlType.GuestTalk));

        // One dish gives guest 2 a relation of 10 and shows its reply text.
        Assert.True(Player.Click("npcDethList1/GuestNpcItem/btnThis"));
        Assert.True(Player.Click("GuestMenuItem0/btnThis"));
        Assert.True(Player.Click("GuestMenuPanel/tranMenu/btnConfirm"));
        Assert.Equal(10, Guests.GetCustomerState(2).relation);
        Assert.Equal("凑合，能吃饱就行。", GameRun.Text("GuestMenuPanel/txtTalk"));
    }

    [Fact]
    public void RelationBarsFillOverTheStretchBetweenTwoChapters()
    {
        GameRun.FreshPastGuide();
        Player.Start();
        GuestRules.UnlockCustomer(1);
        GuestRules.UnlockCustomer(2);
        Guests.CustomerAddRelation(1, 60);
        GuestRules.ShowChapter(1, 0);
        Guests.CustomerAddRelation(2, 100);
        GuestRules.ShowChapter(2, 0);
        GuestRules.ShowChapter(2, 1);
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));

        // Both open chapters at 60 and 150: the bar shows the share of the 90 between them.
        Assert.True(Player.Click("npcDethList0/GuestNpcItem/btnThis"));
        // Guest 1 goes from 60 to 75 by reading, shown as (75 - 60) / 90 = 15 / 90.
        ReadChapter(1);
        Assert.Equal(15 / 90f, UICenter.instance.GetUI<UIGuestalk>(UICtrlType.GuestTalk).imgBar.fillAmount, 4);
        Assert.True(Player.Click("npcDethList1/GuestNpcItem/btnThis"));
        Assert.True(Player.Click("GuestMenuItem0/btnThis"));
        Assert.True(Player.Click("GuestMenuPanel/tranMenu/btnConfirm"));
        Player.Wait(1f);
        // Guest 2 goes from 100 to 110 with one dish, giving (110 - 60) / 90 = 50 / 90.
        Assert.Equal(50 / 90f, UICenter.instance.GetUI<UIGuestMenuPanel>(UICtrlType.GuestMenuPanel).imgBar.fillAmount, 4);
    }

    [Fact]
    public void RepeatedDishesGainLessTheGiftAddsAHundredAndThresholdsOpenChapters()
    {
        GameRun.StartPastGuide();
        GuestRules.UnlockCustomer(2);
        bool same;
        int[] gains = new int[4];
        // The same dish four times gains 10, 7, 5, 1. Dish 2 starts again at 10 and then 7, for a
        // total of 40, which is still chapter 0.
        for (int i = 0; i < 4; i++) gains[i] = GuestRules.CustomerGetFood(2, 1, 1, out same);
        Assert.Equal(new[] { 10, 7, 5, 1 }, gains);
        Assert.Equal(10, GuestRules.CustomerGetFood(2, 2, 1, out same));
        Assert.Equal(7, GuestRules.CustomerGetFood(2, 2, 1, out same));
        Assert.Equal(0, GuestRules.GetCustomerChapter(2));

        SingleInstance<PlayerBagDataManager>.GetInstance().AddGoodFeelProp(1);
        GuestRules.CustomerGetProp(2);
        // The gift adds 100: 40 + 100 = 140 reaches chapter 1, and 10 more makes 150, reaching
        // chapter 2.
        Assert.Equal(140, Guests.GetCustomerState(2).relation);
        Assert.Equal(1, GuestRules.GetCustomerChapter(2));
        Guests.CustomerAddRelation(2, 10);
        Assert.Equal(2, GuestRules.GetCustomerChapter(2));

        // A chapter reward can be taken only after that chapter is shown, and only once.
        Assert.False(GuestRules.CanGetChapterReward(2, 0));
        Assert.False(GuestRules.CanGetChapterReward(2, 1));
        GuestRules.ShowChapter(2, 1);
        Assert.True(GuestRules.CanGetChapterReward(2, 1));
        GuestRules.GetChapterReward(2, 1);
        Assert.False(GuestRules.CanGetChapterReward(2, 1));
    }
}
