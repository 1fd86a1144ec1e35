/*
 * End-to-end tests that play the game as a player would. Player.Click, Player.Drag and Player.Find
 * reach UI objects by path, Player.Wait and Host.Step advance game time, and the asserts read the
 * state held in SingleInstance singletons such as Battle, MainGame, PlayerData and LevelData.
 * Every test first calls GameRun.StartPastGuide and then chains small helpers: ToReadyPanel opens
 * a level's loadout, ChoosePanAndDish fills it, StartFirstDay starts the day, and CookFlatbread
 * and Serve cook and deliver a dish. Some tests call the game managers directly, either to skip
 * the menus or to check scoring rules on their own.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static Battle Battle { get { return SingleInstance<Battle>.GetInstance(); } }
    static MainGame Game { get { return SingleInstance<MainGame>.GetInstance(); } }

    /// <summary>
    /// When Player.Click reports a failed click, the assert stops the test at that step with the
    /// path as its message, instead of letting a later and less telling assert fail.
    /// </summary>
    static void Click(string path)
    {
        Assert.True(Player.Click(path), path);
    }

    /// <summary>
    /// Goes from the main menu to the level list, then to the level at levelIndex (0 is the first),
    /// then presses the details panel's Ready button. The ReadyPanel keeps the loadout chosen
    /// earlier, which is why later tests can confirm again without choosing.
    /// </summary>
    static void ToReadyPanel(int levelIndex)
    {
        Click("MainMenu/btnWork");
        Click("LevelItem" + levelIndex + "/btnThis");
        Click("ChangeLevel/tranDetailsPanel/btnReady");
    }

    /// <summary>
    /// The pan goes in before the dish, because with no pan chosen, opening a dish slot only warns
    /// and shows no recipe list (see the dish-list test). ReadyItem0 is the first entry each list
    /// offers.
    /// </summary>
    static void ChoosePanAndDish()
    {
        Click("ReadyPanel/btnPotList0");
        Click("warpOwnPans/content/ReadyItem0/btnReadyItem");
        Click("ReadyPanel/btnMenuList0");
        Click("warpRecipes/content/ReadyItem0/btnReadyItem");
    }

    /// <summary>From the main menu to the first level's battle with pan 1 and recipe 1.</summary>
    static void StartFirstDay()
    {
        ToReadyPanel(0);
        ChoosePanAndDish();
        Click("ReadyPanel/btnCnfirm");
        // Work on the PropPanel spends stamina and opens the battle, as the stamina test checks.
        Click("PropPanel/btnWork");
    }

    /// <summary>
    /// Two drags of the battlePropItems1 ingredient onto pan 0 make the dish that Serve(1) matches.
    /// Three seconds are enough for it to finish, and leaving it 8.5 seconds more burns it, as the
    /// trash test shows.
    /// </summary>
    static void CookFlatbread()
    {
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems0"));
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems0"));
        Player.Wait(3f);
        Assert.Equal(BattlePanState.FirstDone, Battle.BattlePans[0].state);
    }

    /// <summary>Serves the dish on pan 0 to a seated customer who ordered it, and returns that customer.</summary>
    static int Serve(int food)
    {
        int seat = Battle.BattleCustomers.FindIndex(c => c.state == BattleCustomerState.Wait && c.needFood.Contains(food));
        Assert.True(seat >= 0, "a customer waits for " + food);
        Assert.True(Player.Drag("battlePanItems0", "customerItems" + seat));
        return seat;
    }

    [Fact]
    public void LevelSelectShowsTheOpenLevelAndALockedLevelOnlyClicks()
    {
        GameRun.StartPastGuide();
        // In the level list, the second item shows its reward background while the fifth shows the
        // question mark instead.
        SingleInstance<CustomerDataManager>.GetInstance().UnlockCustomer(1);
        Click("MainMenu/btnWork");
        Assert.NotNull(Player.Find("LevelItem1/rewardBg"));
        Assert.Null(Player.Find("LevelItem1/tranQuestion"));
        Assert.Equal(Color.white, Player.Find("LevelItem1/rewardBg").GetComponent<UnityEngine.UI.Image>().color);
        Assert.NotNull(Player.Find("LevelItem4/tranQuestion"));
        Click("LevelItem0/btnThis");
        Level first = SingleInstance<CoreStaticData>.GetInstance().LevelList[0];
        Assert.Equal(first.score.ToString(), GameRun.Text("ChangeLevel/tranDetailsPanel/txtTagetScore"));
        // A fresh profile has no best score on the first level, so the details panel shows 0, and
        // the first pass-condition line shows the no-condition text.
        Assert.Equal("0", GameRun.Text("ChangeLevel/tranDetailsPanel/txtHistoryScore"));
        Assert.Equal(first.name, GameRun.Text("ChangeLevel/tranDetailsPanel/txtLevelName"));
        Assert.Equal("无", GameRun.Text("ChangeLevel/tranDetailsPanel/txtPassConditions0"));
        // Clicking a locked level succeeds as a click but changes nothing: the details still name
        // the first level.
        Click("LevelItem2/btnThis");
        Assert.Equal(first.name, GameRun.Text("ChangeLevel/tranDetailsPanel/txtLevelName"));
    }

    [Fact]
    public void TheBookAndLevelSelectFirstOpenWithNoPanelThatNoActionOpened()
    {
        GameRun.StartPastGuide();
        Click("MainMenu/btnIllstrations");
        Assert.NotNull(Player.Find("Cover/Illustrations/menuBtnParent"));
        // Each sub-panel is checked by name, with the name as the assert message, so a panel left
        // open is reported by name.
        foreach (string part in new[] { "decorationBtnParent", "decorationSuitBtnParent", "decoretionsButtonParent", "menuInfo", "menuInfoParent", "roleBtnParent", "roleInfoParent", "roleInfo" })
            Assert.True(Player.Find("Cover/Illustrations/" + part) == null, part);
        Click("Cover/Illustrations/btnClose");
        Click("MainMenu/btnWork");
        // The details panel exists only after a level is picked.
        Assert.Null(Player.Find("ChangeLevel/tranDetailsPanel"));
        Click("LevelItem0/btnThis");
        Assert.NotNull(Player.Find("ChangeLevel/tranDetailsPanel"));
    }

    [Fact]
    public void TheLoadoutWarnsWithoutPanOrDishAndIsSavedWhenValid()
    {
        GameRun.StartPastGuide();
        ToReadyPanel(0);
        Click("ReadyPanel/btnCnfirm");
        // Confirm checks the pan before the dish. With neither chosen, the pan warning shows, and
        // the dish warning appears only once a pan is in.
        Assert.Equal("请选择锅具！！！", GameRun.Text("WarnPage/txtContent"));
        Click("WarnPage/tranSingle/btnClose");
        Click("ReadyPanel/btnPotList0");
        Click("warpOwnPans/content/ReadyItem0/btnReadyItem");
        Click("ReadyPanel/btnCnfirm");
        Assert.Equal("请选择菜单！！！", GameRun.Text("WarnPage/txtContent"));
        Click("WarnPage/tranSingle/btnClose");
        Click("ReadyPanel/btnMenuList0");
        Click("warpRecipes/content/ReadyItem0/btnReadyItem");
        Click("ReadyPanel/btnCnfirm");
        Assert.True(UICenter.instance.GetUI(UICtrlType.PropPanel).isShow);
        // Both loadouts have three slots. Slot 0 holds id 1 and the untouched slots read 0.
        Assert.Equal(new[] { 1, 0, 0 }, SingleInstance<LevelData>.GetInstance().Pots);
        Assert.Equal(new[] { 1, 0, 0 }, SingleInstance<LevelData>.GetInstance().Menus);
    }

    [Fact]
    public void TheDishListFollowsADeletedPanOrDishAndClosesWithoutPans()
    {
        GameRun.StartPastGuide();
        // Adds a second pan and two more recipes so the lists have entries to switch between.
        SingleInstance<PlayerBagDataManager>.GetInstance().GetPan(2);
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(2);
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(3);
        ToReadyPanel(0);
        Click("ReadyPanel/btnPotList0");
        Click("warpOwnPans/content/ReadyItem0/btnReadyItem");
        Click("ReadyPanel/btnPotList1");
        Click("warpOwnPans/content/ReadyItem1/btnReadyItem");
        Click("ReadyPanel/btnMenuList0");
        Click("warpRecipes/content/ReadyItem0/btnReadyItem");
        Assert.Equal("烧饼初级", GameRun.Text("ReadyPanel/textMenuList0"));
        Click("ReadyPanel/btnMenuList1");
        // With dish slot 1's list open, deleting the dish in slot 0 puts that dish back at the
        // head of the list.
        Click("ReadyPanel/deleteMenuList0");
        Assert.Equal("烧饼初级", GameRun.Text("warpRecipes/content/ReadyItem0/txtName"));
        // Deleting pan slot 0 leaves a dish list with a single entry, the other recipe.
        Click("ReadyPanel/btnDeletePotList0");
        Assert.Equal("豆浆初级", GameRun.Text("warpRecipes/content/ReadyItem0/txtName"));
        Assert.Null(Player.Find("warpRecipes/content/ReadyItem1"));
        Click("warpRecipes/content/ReadyItem0/btnReadyItem");
        Assert.Equal("豆浆初级", GameRun.Text("ReadyPanel/textMenuList1"));

        // With no pan left, opening a dish slot warns to choose a pan and no recipe list is shown.
        Click("ReadyPanel/btnDeletePotList1");
        Click("ReadyPanel/btnMenuList2");
        Assert.Equal("请选择锅具！！！", GameRun.Text("WarnPage/txtContent"));
        Assert.Null(Player.Find("ReadyPanel/tranMenuListPanel"));
    }

    [Fact]
    public void StartingTheDaySpendsStaminaAndItemsOrWarnsWhenStaminaIsShort()
    {
        GameRun.StartPastGuide();
        // One battle item of id 1 is given, so the day has one to spend and its count then drops
        // to 0.
        SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(1);
        int power = SingleInstance<PlayerData>.GetInstance().Power;
        ToReadyPanel(0);
        ChoosePanAndDish();
        Click("ReadyPanel/btnCnfirm");
        Click("PropItem/btnThis#1");
        Click("PropPanel/btnWork");
        Assert.Equal(power - 1, SingleInstance<PlayerData>.GetInstance().Power);
        Assert.Equal(0, SingleInstance<PlayerBagData>.GetInstance().GetOwnItemCount(1));
        Assert.True(UICenter.instance.GetUI(UICtrlType.Battle).isShow);
        // The day's clock starts at 70 seconds; the range allows for time that passed while the
        // battle opened.
        Assert.InRange(Game.CurrBattleTime, 69f, 70f);

        Click("Battle/btnPause");
        Click("Battle/tranPauseView/btnBackToMain");
        // Drains stamina to exactly zero by subtracting its current value. The kept loadout lets
        // confirm pass, so only Work is refused and the game stays in the MainMenu state.
        SingleInstance<PlayerData>.GetInstance().ChangePower(-SingleInstance<PlayerData>.GetInstance().Power);
        ToReadyPanel(0);
        Click("ReadyPanel/btnCnfirm");
        Click("PropPanel/btnWork");
        Assert.Equal("您的体力不足！！！", GameRun.Text("WarnPage/txtContent"));
        Assert.Equal(GameStateType.MainMenu, SingleInstance<GameState>.GetInstance().CurrState);
    }

    [Fact]
    public void TwoIngredientsCookADishThatACustomerPaysForAndAWrongPairBurnsIntoTheTrash()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(3);
        StartFirstDay();
        Player.Wait(3f);
        CookFlatbread();
        int seat = Serve(1);
        // One dish of food 1 scores 20 and starts the crazy gauge, and the pan returns to Wait for
        // the next dish.
        Assert.Equal(20, Game.Score);
        Assert.True(Game.CrazyNum > 0);
        Assert.Equal(BattleCustomerState.Eat, Battle.BattleCustomers[seat].state);
        Assert.Equal(BattlePanState.Wait, Battle.BattlePans[0].state);

        // Two of the first-slot ingredient match no recipe, so food1 is -1 and the pan burns
        // within 1.2 seconds; dropping it on the trash sets it back to Wait.
        Assert.True(Player.Drag("battlePropItems0", "battlePanItems0"));
        Assert.True(Player.Drag("battlePropItems0", "battlePanItems0"));
        Assert.Equal(-1, Battle.BattlePans[0].food1);
        Player.Wait(1.2f);
        Assert.Equal(BattlePanState.OverCooked, Battle.BattlePans[0].state);
        Assert.True(Player.Drag("battlePanItems0", "battleTrashItem"));
        Assert.Equal(BattlePanState.Wait, Battle.BattlePans[0].state);

        // A good dish burns as well when left on the pan: 3 seconds of cooking plus 8.5 of
        // waiting.
        CookFlatbread();
        Player.Wait(8.5f);
        Assert.Equal(BattlePanState.OverCooked, Battle.BattlePans[0].state);
    }

    [Fact]
    public void ARepeatedDishFillsTheCrazyGaugeBy20()
    {
        GameRun.StartPastGuide();
        StartFirstDay();
        Player.Wait(3f);
        CookFlatbread();
        Serve(1);
        CookFlatbread();
        // Read after the first serve, so the difference is the second serve's share alone: 20 for
        // serving the same dish again.
        int crazy = Game.CrazyNum;
        Serve(1);
        Assert.Equal(crazy + 20, Game.CrazyNum);
    }

    [Fact]
    public void AThiefComesAfterFifteenSecondsAndTakesAGoodDishThatTouchesIt()
    {
        GameRun.StartPastGuide();
        StartFirstDay();
        // Just past 15 seconds the thief is on the field. Dropping a finished dish onto it counts
        // one theft and empties pan 0.
        Player.Wait(15.5f);
        Assert.NotNull(Object.FindObjectOfType<ThiefItem>());
        CookFlatbread();
        Assert.True(Player.Drag("battlePanItems0", "ThiefItem"));
        Assert.Equal(1, Battle.battleMonitor.thiefGetCount);
        Assert.Equal(BattlePanState.Wait, Battle.BattlePans[0].state);
    }

    [Fact]
    public void CrazyModeTheUniversalDishPauseQuitAndReplay()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(2);
        SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(2);
        ToReadyPanel(0);
        ChoosePanAndDish();
        Click("ReadyPanel/btnCnfirm");
        Click("PropItem/btnThis#2");
        Click("PropPanel/btnWork");
        Player.Wait(3f);
        int seat = Battle.BattleCustomers.FindIndex(c => c.state == BattleCustomerState.Wait);
        // tranBattleItems1 holds the dish from item 2. Any waiting customer takes it, and it
        // scores 100.
        Assert.True(Player.Drag("Battle/tranBattleItems1", "customerItems" + seat));
        Assert.Equal(100, Game.Score);

        // Setting 600 directly enables the crazy button without filling the gauge by play. Crazy
        // mode seats 6 customers.
        Game.SetCrazyNum(600);
        Click("Battle/btnCrazyMod");
        Assert.Equal(BattleMod.Crazy, Game.CurrBattleMod);
        Assert.Equal(6, Battle.BattleCustomers.Count);

        Click("Battle/btnPause");
        Assert.Equal(0f, Time.timeScale);
        Click("Battle/tranPauseView/btnContinue");
        Assert.Equal(1f, Time.timeScale);
        Click("Battle/btnPause");
        // Play again ends the battle (battleCtrl is null and the state is back to MainMenu) and
        // reopens the ReadyPanel with the same loadout.
        Click("Battle/tranPauseView/btnAgainGame");
        Assert.True(UICenter.instance.GetUI(UICtrlType.ReadyPanel).isShow);
        Assert.Equal(GameStateType.MainMenu, SingleInstance<GameState>.GetInstance().CurrState);
        Assert.Null(Battle.battleCtrl);

        Click("ReadyPanel/btnCnfirm");
        Click("PropItem/btnThis#2");
        Click("PropPanel/btnWork");
        Player.Wait(3f);
        seat = Battle.BattleCustomers.FindIndex(c => c.state == BattleCustomerState.Wait);
        Assert.True(Player.Drag("Battle/tranBattleItems1", "customerItems" + seat));
        // The score is 100 again, not 200, because the replayed day's score starts over.
        Assert.Equal(100, Game.Score);
    }

    [Fact]
    public void TheFrenzyFillsThePansWithDishesThatNoEarlierCookOrBurnTimerSpoilsAfterIt()
    {
        GameRun.StartPastGuide();
        ToReadyPanel(0);
        ChoosePanAndDish();
        // A second pan in slot 1 means two pans are at different stages when the frenzy starts:
        // pan 0 holds a finished dish that has waited 4 more seconds, and pan 1 is still cooking.
        Click("ReadyPanel/btnPotList1");
        Click("warpOwnPans/content/ReadyItem0/btnReadyItem");
        Click("ReadyPanel/btnCnfirm");
        Click("PropPanel/btnWork");
        Player.Wait(3f);
        CookFlatbread();
        Player.Wait(4f);
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems1"));
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems1"));
        Assert.Equal(BattlePanState.FirstCooking, Battle.BattlePans[1].state);

        Game.SetCrazyNum(600);
        Click("Battle/btnCrazyMod");
        // Steps one frame at a time for 30 seconds, so any frame in which a pan is neither Wait
        // nor SecondDone fails, naming the state and time. Afterwards the mode is Normal and pan 1
        // still holds its dish.
        for (float t = 0; t < 30f; t += Host.FrameTime)
        {
            Host.Step();
            foreach (BattlePan pan in Battle.BattlePans)
                Assert.True(pan.state == BattlePanState.Wait || pan.state == BattlePanState.SecondDone, pan.state + " at " + t);
        }
        Assert.Equal(BattleMod.Normal, Game.CurrBattleMod);
        Assert.Equal(BattlePanState.SecondDone, Battle.BattlePans[1].state);
    }

    [Fact]
    public void LeavingADayWithGuestsWaitingAndAPanCookingLogsNothing()
    {
        GameRun.StartPastGuide();
        StartFirstDay();
        Player.Wait(3f);
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems0"));
        Assert.True(Player.Drag("battlePropItems1", "battlePanItems0"));
        // Console.Error is swapped for a StringWriter only while leaving the battle, with a guest
        // waiting and pan 0 cooking. It is restored before the assert, so anything written shows
        // up as text in the failure.
        TextWriter stderr = System.Console.Error;
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        Click("btnPause");
        Click("btnBackToMain");
        System.Console.SetError(stderr);
        Assert.Equal("", log.ToString());
    }

    [Fact]
    public void AtTimeUpAWonDayPaysTheScoreAndTheFirstWinRewardAndOpensTheNextLevel()
    {
        GameRun.StartPastGuide();
        int coin = SingleInstance<PlayerData>.GetInstance().Coin;
        StartFirstDay();
        // Three dishes at 20 points each make 60, the score level 1 needs according to the result
        // test.
        for (int i = 0; i < 3; i++)
        {
            Player.Wait(1f);
            CookFlatbread();
            Serve(1);
        }
        // Waiting past the remaining day time ends the day.
        Player.Wait(Game.CurrBattleTime + 1f);

        Assert.True(Game.IsWin);
        // The 60 points are paid as 60 coins, and this first win adds pan 2 and recipe 2. Best
        // scores are indexed from 0, so level 1's is HistoryScore[0], and CurrLevelIndex 0 marks
        // level 1 as won.
        Assert.Equal(coin + 60, SingleInstance<PlayerData>.GetInstance().Coin);
        Assert.Contains(2, SingleInstance<PlayerBagData>.GetInstance().OwnPan);
        Assert.Contains(2, SingleInstance<PlayerBagData>.GetInstance().OwnRecipes);
        Assert.Equal(60, SingleInstance<LevelData>.GetInstance().HistoryScore[0]);
        Assert.Equal(0, SingleInstance<LevelData>.GetInstance().CurrLevelIndex);
        Assert.True(UICenter.instance.GetUI(UICtrlType.Settlement).isShow);
        Assert.Equal("60", GameRun.Text("Settlement/txtScore"));

        Click("Settlement/tranSuccesPanel/btnCfg");
        Assert.True(UICenter.instance.GetUI(UICtrlType.Reward).isShow);
        Click("Settlement/tranSuccesPanel/btnSuccesToMain");
        Click("MainMenu/btnWork");
        // Unlike the locked click in the level-select test, LevelItem1 now opens its details.
        Click("LevelItem1/btnThis");
        Assert.Equal(SingleInstance<CoreStaticData>.GetInstance().LevelList[1].name, GameRun.Text("ChangeLevel/tranDetailsPanel/txtLevelName"));
    }

    [Fact]
    public void IngredientsMatchRecipesAsSetsAndAThirdOneMakesTheSecondStage()
    {
        GameRun.StartPastGuide();
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(3);
        SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(4);
        // Sets the level, pans {1,0,0} and recipes {3,4,0}, then enters the Battle state directly,
        // skipping the menus.
        SingleInstance<MainGameManager>.GetInstance().SeBattleLevel(1);
        SingleInstance<MainGameManager>.GetInstance().SetBattleCooking(new List<int> { 1, 0, 0 }, new List<int> { 3, 4, 0 });
        SingleInstance<GameStateManager>.GetInstance().ChangeGameState(GameStateType.Battle);

        // Ingredients 1 and 2 make dish 3, two of ingredient 1 make nothing (-1), and two of
        // ingredient 2 make dish 1. ResetPan empties the pan between tries.
        Battle.AddPropToPan(0, 1);
        Battle.AddPropToPan(0, 2);
        Assert.Equal(3, Battle.BattlePans[0].food1);
        Battle.ResetPan(0);
        Battle.AddPropToPan(0, 1);
        Battle.AddPropToPan(0, 1);
        Assert.Equal(-1, Battle.BattlePans[0].food1);
        Battle.ResetPan(0);

        Battle.AddPropToPan(0, 2);
        Battle.AddPropToPan(0, 2);
        Assert.Equal(1, Battle.BattlePans[0].food1);
        Player.Wait(3f);
        // After the first stage cooks for 3 seconds, ingredient 6 turns it into dish 4 as food2,
        // which is done 3 seconds later.
        Battle.AddPropToPan(0, 6);
        Assert.Equal(4, Battle.BattlePans[0].food2);
        Player.Wait(3f);
        Assert.Equal(BattlePanState.SecondDone, Battle.BattlePans[0].state);
    }

    [Fact]
    public void TheResultNeedsTheTargetScoreAndEveryPassCondition()
    {
        GameRun.StartPastGuide();
        Game.SetBattleLevelid(1);
        // Level 1's target is 60: 59 loses and 60 wins, so reaching the target exactly is enough.
        Game.SetScore(59);
        Game.CheckResult(new BattleMonitor());
        Assert.False(Game.IsWin);
        Game.SetScore(60);
        Game.CheckResult(new BattleMonitor());
        Assert.True(Game.IsWin);

        Level guarded = SingleInstance<CoreStaticData>.GetInstance().LevelList.First(l => l.passCond[0] != 0);
        LevelPassReq req = SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[guarded.passCond[0]];
        Game.SetBattleLevelid(guarded.id);
        Game.SetScore(guarded.score);
        BattleMonitor monitor = new BattleMonitor();
        Game.CheckResult(monitor);
        Assert.True(Game.IsWin);
        // The test does not pick which counter the requirement reads, so all three are set one
        // past req.para. The level won with a clean monitor then fails.
        monitor.thiefGetCount = monitor.trashGetCount = monitor.customerLeaveCount = req.para + 1;
        Game.CheckResult(monitor);
        Assert.False(Game.IsWin);
    }

    [Fact]
    public void ProgressOnlyGrowsOnAWinTheBestScoreOnlyRisesAndALevelRewardIsPaidOnce()
    {
        GameRun.StartPastGuide();
        LevelDataManager levels = SingleInstance<LevelDataManager>.GetInstance();
        LevelData data = SingleInstance<LevelData>.GetInstance();
        Game.SetBattleLevelid(2);
        Game.SetScore(150);
        Game.CheckResult(new BattleMonitor());
        // CheckResult decides the win, and the three LevelDataManager calls record it for the
        // given level id. Winning level 2 with 150 gives CurrLevelIndex 1 and HistoryScore[1] of
        // 150, and the reward is granted on the first call only.
        levels.CheckHistory(2);
        levels.CheckCurrLevelIndex(2);
        Assert.True(levels.CheckLevelReward(2));
        Assert.False(levels.CheckLevelReward(2));
        Assert.Equal(1, data.CurrLevelIndex);
        Assert.Equal(150, data.HistoryScore[1]);

        Game.SetBattleLevelid(1);
        Game.SetScore(10);
        Game.CheckResult(new BattleMonitor());
        // 10 is below level 1's target of 60, so it is a loss: the index stays 1 and no reward is
        // given, yet the best score still rises from 0 to 10.
        levels.CheckHistory(1);
        levels.CheckCurrLevelIndex(1);
        Assert.False(levels.CheckLevelReward(1));
        Assert.Equal(1, data.CurrLevelIndex);
        Assert.Equal(10, data.HistoryScore[0]);

        Game.SetBattleLevelid(2);
        Game.SetScore(100);
        // A lower 100 leaves level 2's best at 150.
        levels.CheckHistory(2);
        Assert.Equal(150, data.HistoryScore[1]);
    }
}
