/*
 * Holds the battle setup chosen before a match (pans, recipes, carried items, level) and drives
 * each match through the MainGame, Battle, LevelDataManager and UI singletons. SetBattleCooking,
 * SetBattleItem and SeBattleLevel fill the setup. StartGame then consumes the items, refills
 * MainGame from these presets, works out which foods each pan holds and starts Battle. During
 * play, GetFood, GetUniversalFood and GetCrazyReward feed the score and the crazy meter, while
 * UseCrazy and ChangeBattleMod switch the battle mode. GameOver settles score, progress, rewards
 * and the mystical store flag, and BackToMain, BackToStudy and PlayAgain tear the battle down and
 * return to the menus.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainGameManager : SingleInstance<MainGameManager>
{
    /// <summary>
    /// Set at every StartGame from PlayerBagDataManager.UnlockSecCooking, which is true when any
    /// owned recipe has a nonzero prop2.
    /// </summary>
    public bool canSecondCook = false;

    //当前对战关卡
    private int battleLevel;
    //是否开启神秘商店功能
    public bool MysticalStoreIsOpen = false;

    //当前锅盛载的食物种类
    private Dictionary<int, List<int>> contentFoodDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Holds every preset recipe found in RecipesDic, in preset order, with duplicates kept.
    /// GetContentFood rebuilds it together with contentFoodDic.
    /// </summary>
    private List<int> contentFoodList = new List<int>();

    //对战预设锅
    private List<int> preBattlePan = new List<int>();
    //对战预设菜谱
    private List<int> preBattleRecipes = new List<int>();
    //对战预设携带道具
    private List<int> preBattleItems = new List<int>();
    //上一次对战关卡
    public int lastBattleLevelId = -1;

    //疯狂模式上一次食物
    private int lastFood = -1;
    private int crazyGetFoodCount = 0;

    #region Logic
    public void StartMainMenu()
    {
        SingleInstance<MainMenu>.GetInstance().InitMainMenu();
    }
    public void EndMainMenu()
    {
        SingleInstance<MainMenu>.GetInstance().ClearMainMenu();
    }

    /// <summary>
    /// These properties return the live collections, so callers see, and can change, the manager's
    /// own lists.
    /// </summary>
    public Dictionary<int, List<int>> ContentFoodDic
    {
        get { return contentFoodDic; }
    }
    public List<int> ContentFoodList
    {
        get { return contentFoodList; }
    }

    public int BattleLevelId
    {
        get { return battleLevel; }
    }
    public List<int> PreBattlePan
    {
        get { return preBattlePan; }
    }
    public List<int> PreBattleRecipes
    {
        get { return preBattleRecipes; }
    }
    public List<int> PreBattleItems
    {
        get { return preBattleItems; }
    }
    //计算锅中食物种类
    private void GetContentFood()
    {
        // Both collections are rebuilt from scratch out of preBattleRecipes, so calling this for a
        // new match leaves nothing from the previous one.
        contentFoodDic.Clear();
        contentFoodList.Clear();

        for (int i = 0; i < preBattleRecipes.Count; i++)
        {
            // Recipes missing from RecipesDic are skipped entirely, in both collections.
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(preBattleRecipes[i]))
            {
                int panId = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[preBattleRecipes[i]].pan;

                // The first time a pan appears, its base recipe goes first in its list. Example:
                // presets 5 and 7 both on pan 2, with base recipe 3, give {2: [3, 5, 7]}. If 3
                // were itself a preset, the Contains check below keeps it only once.
                if (!contentFoodDic.ContainsKey(panId))
                {
                    contentFoodDic.Add(panId, new List<int>());
                    //加入base菜谱
                    int baseRecipes = GetBaseRecipesByPan(panId);
                    contentFoodDic[panId].Add(baseRecipes);
                }

                if (!contentFoodDic[panId].Contains(preBattleRecipes[i]))
                {
                    contentFoodDic[panId].Add(preBattleRecipes[i]);
                }

                //加入对战锅底料
                contentFoodList.Add(preBattleRecipes[i]);
            }
        }

    }
    /// <summary>
    /// Returns the id of the first RecipesList entry whose pan matches, scanning in list order.
    /// When no recipe uses that pan it returns 0, and that 0 goes into the pan's list as it is.
    /// </summary>
    private int GetBaseRecipesByPan(int pan)
    {
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].pan == pan)
            {
                return SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id;
            }
        }
        return 0;
    }

    /// <summary>
    /// Only stores the id. StartGame reads it when the match begins, so it has to be set before
    /// StartGame.
    /// </summary>
    public void SeBattleLevel(int id)
    {
        battleLevel = id;
    }
    /// <summary>
    /// Copies element by element into the preset lists, so later changes to the caller's lists do
    /// not reach the presets. An empty argument clears the matching preset.
    /// </summary>
    public void SetBattleCooking(List<int> pan, List<int> recipes)
    {
        preBattlePan.Clear();
        for (int i = 0; i < pan.Count; i++)
        {
            preBattlePan.Add(pan[i]);
        }

        preBattleRecipes.Clear();
        for (int i = 0; i < recipes.Count; i++)
        {
            preBattleRecipes.Add(recipes[i]);
        }
    }
    public void SetBattleItem(List<int> items)
    {
        preBattleItems.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            preBattleItems.Add(items[i]);
        }
    }

    //检测关卡要求
    public bool CheckLevelCfgCond(int levelId, List<int> pans, List<int> recipes)
    {
        // Every nonzero condition id in the level's cfgCond must pass. Zero entries are ignored,
        // and an empty array passes.
        int[] cfgs = SingleInstance<CoreStaticData>.GetInstance().LevelDic[levelId].cfgCond;
        for (int i = 0; i < cfgs.Length; i++)
        {
            if (cfgs[i] != 0 && !CheckCfgCond(cfgs[i], pans, recipes))
            {
                return false;
            }
        }
        return true;
    }
    private bool CheckCfgCond(int cfgCondId, List<int> pans, List<int> recipes)
    {
        // The fastLevel switch makes every condition pass. A condition whose type matches no case
        // below leaves result true.
        if (App.instance.fastLevel)
        {
            return true;
        }

        bool result = true;

        if (cfgCondId != 0)
        {
            int type = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[cfgCondId].type;
            int[] para = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[cfgCondId].para;

            switch ((LevelCfgCond)type)
            {
                // Every nonzero id listed in para must be among the chosen pans; extra pans are
                // allowed.
                case LevelCfgCond.Pan:
                    for (int i = 0; i < para.Length; i++)
                    {
                        if (para[i] != 0 && !pans.Contains(para[i]))
                        {
                            result = false;
                        }
                    }
                    break;
                // The chosen pans must include para[0], and every nonzero chosen pan must be one
                // of the nonzero para ids. Example: with para [4, 6], pans [4, 0] pass and pans
                // [4, 9] fail.
                case LevelCfgCond.OnlyPan:
                    //检查锅匹配
                    if (!pans.Contains(para[0]))
                    {
                        result = false;
                    }
                    else
                    {
                        for (int i = 0; i < pans.Count; i++)
                        {
                            if (pans[i] != 0)
                            {
                                bool isContain = false;
                                for (int j = 0; j < para.Length; j++)
                                {
                                    if (para[j] != 0 && para[j] == pans[i])
                                    {
                                        isContain = true;
                                    }
                                }
                                if (!isContain)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    break;
                // Counts distinct nonzero pans and fails when there are fewer than para[0].
                // Example: pans [2, 2, 0] count as 1.
                case LevelCfgCond.PanCount:
                    List<int> panDifList = new List<int>();
                    for (int i = 0; i < pans.Count; i++)
                    {
                        if (pans[i] != 0 && !panDifList.Contains(pans[i]))
                        {
                            panDifList.Add(pans[i]);
                        }
                    }
                    if (panDifList.Count < para[0])
                    {
                        result = false;
                    }
                    break;
                // Same distinct count, applied to recipes, failing when below para[0].
                case LevelCfgCond.RecipeCount:
                    List<int> recipeDifList = new List<int>();
                    for (int i = 0; i < recipes.Count; i++)
                    {
                        if (recipes[i] != 0 && !recipeDifList.Contains(recipes[i]))
                        {
                            recipeDifList.Add(recipes[i]);
                        }
                    }
                    if (recipeDifList.Count < para[0])
                    {
                        result = false;
                    }
                    break;
                // Every nonzero para id must be among the chosen recipes.
                case LevelCfgCond.Recipe:
                    for (int i = 0; i < para.Length; i++)
                    {
                        if (para[i] != 0 && !recipes.Contains(para[i]))
                        {
                            result = false;
                        }
                    }
                    break;
                // Starts false and passes when at least one chosen recipe known to RecipesDic has
                // a player level of at least para[0]. An empty recipe list fails.
                case LevelCfgCond.RecipeLevel:
                    int level = para[0];
                    result = false;
                    for (int i = 0; i < recipes.Count; i++)
                    {
                        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(recipes[i]))
                        {
                            if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recipes[i]).level >= level)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Passes only when para[0] is chosen and every nonzero chosen recipe equals it.
                // Para entries after the first are not read.
                case LevelCfgCond.OnlyRecipe:
                    //检查菜谱匹配
                    if (!recipes.Contains(para[0]))
                    {
                        result = false;
                    }
                    else
                    {
                        for (int i = 0; i < recipes.Count; i++)
                        {
                            if (recipes[i] != 0)
                            {
                                bool isContain = false;
                                if (para[0] == recipes[i])
                                {
                                    isContain = true;
                                }
                                if (!isContain)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    break;
                // Upper bound: more than para[0] distinct nonzero recipes fails, and exactly
                // para[0] passes.
                case LevelCfgCond.RecipeCountLess:
                    List<int> recipeDifList2 = new List<int>();
                    for (int i = 0; i < recipes.Count; i++)
                    {
                        if (recipes[i] != 0 && !recipeDifList2.Contains(recipes[i]))
                        {
                            recipeDifList2.Add(recipes[i]);
                        }
                    }
                    if (recipeDifList2.Count > para[0])
                    {
                        result = false;
                    }
                    break;

            }

        }

        return result;
    }

    //开始游戏
    public void StartGame()
    {
        canSecondCook = SingleInstance<PlayerBagDataManager>.GetInstance().UnlockSecCooking();

        // Carried items are removed from the bag here, once per entry in preBattleItems, before
        // the match state is built.
        for (int i = 0; i < preBattleItems.Count; i++)
        {
            SingleInstance<PlayerBagDataManager>.GetInstance().UseBattleItem(preBattleItems[i]);
        }

        SingleInstance<MainGame>.GetInstance().ClearData();
        SingleInstance<MainGame>.GetInstance().SetBattleLevelid(battleLevel);
        SingleInstance<MainGame>.GetInstance().SetBattleState(BattleState.Playing);
        SingleInstance<MainGame>.GetInstance().SetScore(0);
        SingleInstance<MainGame>.GetInstance().SetBattleItems(preBattleItems);

        // While the guide runs on the first level (position 0), the crazy meter starts at 600, the
        // amount UseCrazy needs, so crazy mode can be triggered at once.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(BattleLevelId) == 0)
        {
            SingleInstance<MainGame>.GetInstance().SetCrazyNum(600);
        }
        // Carrying item id 1 adds 10 to the level's configured time. Example: a time of 60 becomes
        // 70.
        if (preBattleItems.Contains(1))
        {
            SingleInstance<MainGame>.GetInstance().SetBattleTime(SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevel].time + 10);
        }
        else
        {
            SingleInstance<MainGame>.GetInstance().SetBattleTime(SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevel].time);
        }

        // fastLevel overrides both cases with 5, because it runs after them.
        if (App.instance.fastLevel)
        {
            SingleInstance<MainGame>.GetInstance().SetBattleTime(5f);
        }

        SingleInstance<MainGame>.GetInstance().SetBattlePan(preBattlePan);
        SingleInstance<MainGame>.GetInstance().SetBattleItems(preBattleItems);

        SingleInstance<MainGame>.GetInstance().SetBattleMod(BattleMod.Normal);

        // Pan contents are worked out from preBattleRecipes before Battle.InitBattle is called.
        GetContentFood();

        SingleInstance<Battle>.GetInstance().InitBattle();

        //清空最新上线的关卡信息
        if (battleLevel == SingleInstance<InspectData>.GetInstance().NewLevelId)
        {
            // Playing the level that is flagged as new clears the flag, so it is no longer marked
            // after the first attempt.
            SingleInstance<InspectData>.GetInstance().SetNewLevelId(0);
        }

        //对战开始特殊检测
        CheckGuideOnStartGame();
    }
    //开局后特殊检测
    private void CheckGuideOnStartGame()
    {
        //第一次疯狂模式开启
        if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevel) == 6)
        {
            // Each of these checks compares the played level's position in LevelList, not its id,
            // so reordering LevelList changes which level shows each guide.
            SingleInstance<GuideDataManager>.GetInstance().ShowSpecialGuide(100);
        }

        //第一次穿越
        if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevel) == 18)
        {
            SingleInstance<GuideDataManager>.GetInstance().ShowSpecialGuide(120);
        }

        if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevel) == 7)
        {
            SingleInstance<GuideDataManager>.GetInstance().ShowSpecialGuide(110);
        }

        //第一次详记
        if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevel) == 22)
        {
            SingleInstance<GuideDataManager>.GetInstance().ShowSpecialGuide(130);
        }

        //第一次道具
        if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevel) == 28)
        {
            SingleInstance<GuideDataManager>.GetInstance().ShowSpecialGuide(140);
        }
    }

    //暂停游戏
    public void PauseGame()
    {
        SingleInstance<MainGame>.GetInstance().SetBattleState(BattleState.Pause);
    }

    //继续游戏
    public void ContinueGame()
    {
        SingleInstance<MainGame>.GetInstance().SetBattleState(BattleState.Playing);
    }

    /// <summary>
    /// Switching to the current mode does nothing. MainGame's mode is updated before
    /// Battle.StartCrazyMod or Battle.EndCrazyMod runs.
    /// </summary>
    public void ChangeBattleMod(BattleMod mod)
    {
        if (mod == SingleInstance<MainGame>.GetInstance().CurrBattleMod)
        {
            return;
        }

        // The old mode has to be read here, before SetBattleMod overwrites it.
        bool isCrazyEnd = false;
        if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
        {
            isCrazyEnd = true;
        }

        SingleInstance<MainGame>.GetInstance().SetBattleMod(mod);
        if (mod == BattleMod.Crazy)
        {
            SingleInstance<Battle>.GetInstance().StartCrazyMod();
        }

        if (isCrazyEnd)
        {
            SingleInstance<Battle>.GetInstance().EndCrazyMod();
        }
    }

    //对战结束
    public void GameOver()
    {
        SingleInstance<MainGame>.GetInstance().SetBattleState(BattleState.GameOver);
        // Carrying item id 3 adds 8% of the score, truncated: 1000 becomes 1080, while 12 stays 12
        // because 0.96 truncates to 0. This runs before the history check and the coin payout, so
        // both use the boosted score.
        if (preBattleItems.Contains(3))
        {
            float expAdd = SingleInstance<MainGame>.GetInstance().Score * 0.08f;
            SingleInstance<MainGame>.GetInstance().ChangeScore((int)expAdd);
        }

        // CheckResult runs before the LevelDataManager checks and the reward check, all of which
        // read IsWin or Score.
        SingleInstance<MainGame>.GetInstance().CheckResult(SingleInstance<Battle>.GetInstance().battleMonitor);

        SingleInstance<LevelDataManager>.GetInstance().CheckHistory(SingleInstance<MainGame>.GetInstance().BattleLevelid);
        SingleInstance<LevelDataManager>.GetInstance().CheckCurrLevelIndex(SingleInstance<MainGame>.GetInstance().BattleLevelid);

        //如果处于引导，引导结束
        SendGuideEnd(23);
        //如果处于引导，引导结束2
        SendGuideEnd(54);

        // The reward and a true settlement flag come only with the first win of this level; later
        // wins and all losses show the settlement with false.
        if (SingleInstance<LevelDataManager>.GetInstance().CheckLevelReward(BattleLevelId))
        {
            SingleInstance<PlayerDataManager>.GetInstance().GetReward(SingleInstance<CoreStaticData>.GetInstance().LevelDic[BattleLevelId].reward, CashFrom.Level);
            UICenter.instance.ShowUIWithData(UICtrlType.Settlement, new UIDataSettle(true));
        }
        else
        {
            UICenter.instance.ShowUIWithData(UICtrlType.Settlement, new UIDataSettle(false));
        }

        // Two losses in a row on the same level open the mystical store and reset
        // lastBattleLevelId to -1. A loss on a different level records that level and closes the
        // store. A win closes it but leaves lastBattleLevelId unchanged. Example: lose 5 then lose
        // 5 opens it; lose 5 then lose 6 keeps it closed; lose 5, win 5, lose 5 also opens it.
        if (!SingleInstance<MainGame>.GetInstance().IsWin)
        {
            if (lastBattleLevelId == SingleInstance<MainGame>.GetInstance().BattleLevelid)
            {
                MysticalStoreIsOpen = true;
                lastBattleLevelId = -1;
            }
            else
            {
                lastBattleLevelId = SingleInstance<MainGame>.GetInstance().BattleLevelid;
                MysticalStoreIsOpen = false;
            }
        }
        else
        {
            MysticalStoreIsOpen = false;
        }

        // Coins equal the final score, including any item bonus.
        SingleInstance<PlayerDataManager>.GetInstance().GetCoin(SingleInstance<MainGame>.GetInstance().Score);
    }

    public void BackToMain()
    {
        // The state is set to GameOver before Battle is cleared and its controller destroyed; the
        // game state then switches to the main menu.
        SingleInstance<MainGame>.GetInstance().SetBattleState(BattleState.GameOver);
        ClearBattle();

        UICenter.instance.HideUI(UICtrlType.Battle);
        SingleInstance<GameStateManager>.GetInstance().ChangeGameState(GameStateType.MainMenu);
    }
    public void BackToStudy()
    {
        // Returns to the main menu first, then opens the recipe upgrade UI on top of it.
        BackToMain();
        UICenter.instance.ShowUI(UICtrlType.UpdateRecipe);
    }

    //使用疯狂
    public bool UseCrazy()
    {
        // During the guide, crazy mode is refused until guide step 21; outside the guide only the
        // meter matters.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex < 21)
        {
            return false;
        }

        // A full meter is 600. Using it switches mode through ChangeBattleMod and then empties the
        // meter.
        if (SingleInstance<MainGame>.GetInstance().CrazyNum >= 600)
        {
            SingleInstance<MainGameManager>.GetInstance().ChangeBattleMod(BattleMod.Crazy);
            SingleInstance<MainGame>.GetInstance().SetCrazyNum(0);
            return true;
        }
        return false;
    }
    //疯狂模式中吃到奖励
    public void GetCrazyReward()
    {
        SingleInstance<MainGame>.GetInstance().ChangeCrazyReward(1);
        // Score per reward depends on the level's position: 0–11 gives 200 and 12–23 gives 400.
        // Positions 24–35 give 600, since the first test already takes 14–23, and positions from
        // 36 up give 800. Example: position 30 gives 600.
        int addScore = 200;
        int levelIndex = SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(SingleInstance<MainGame>.GetInstance().BattleLevelid);
        if (levelIndex >= 12 && levelIndex <= 23)
        {
            addScore = 400;
        }
        else if (levelIndex >= 14 && levelIndex <= 35)
        {
            addScore = 600;
        }
        else if (levelIndex >= 36 && levelIndex <= 47)
        {
            addScore = 800;
        }
        else if (levelIndex >= 48)
        {
            addScore = 800;
        }
        SingleInstance<MainGame>.GetInstance().ChangeScore(addScore);
    }
    //获得万能料理
    public void GetUniversalFood()
    {
        // Resets the same-food streak, so the next GetFood always counts as a different food and
        // adds 30.
        lastFood = -1;
        SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(30);
        SingleInstance<MainGame>.GetInstance().ChangeScore(100);
    }
    //吃到料理
    public void GetFood(int id)
    {
        // Eating the same recipe as the previous food fills the crazy meter by 20; a different
        // recipe fills it by 30. lastFood is reset only by GetUniversalFood, so the streak carries
        // across matches.
        bool isSame = lastFood == id;
        lastFood = id;
        if (isSame)
        {
            SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(20);
        }
        else
        {
            SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(30);
        }

        // The price is picked by the player's recipe level, counted from one: level 2 reads
        // price[1]. In crazy mode the price is not added, and Battle.GetFoodOnCrazyMod is called
        // instead.
        int currPrice = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level - 1];
        if (SingleInstance<MainGame>.GetInstance().CurrBattleMod != BattleMod.Crazy)
        {
            SingleInstance<MainGame>.GetInstance().ChangeScore(currPrice);
        }
        else
        {
            SingleInstance<Battle>.GetInstance().GetFoodOnCrazyMod();
        }
    }

    //再玩一次
    public void PlayAgain()
    {
        // Goes back to the main menu, then hides it and reopens level selection and the ready
        // panel.
        BackToMain();
        UICenter.instance.HideUI(UICtrlType.MainMenu);
        UICenter.instance.ShowUI(UICtrlType.ChangeLevel);
        UICenter.instance.ShowUI(UICtrlType.ReadyPanel);
    }

    //清理对战
    private void ClearBattle()
    {
        UICenter.instance.HideUI(UICtrlType.Battle);
        UICenter.instance.HideUI(UICtrlType.Settlement);
        SingleInstance<Battle>.GetInstance().ClearBattle();
        //销毁对战控制器
        SingleInstance<Battle>.GetInstance().DestoryBattleCtrl();
    }

    private void SendGuideEnd(int index)
    {
        // Ends the guide only when the guide is active and at exactly this step; GameOver calls it
        // for steps 23 and 54.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            ((UIGuide)UICenter.instance.GetUI(UICtrlType.Guide)).GuideEnd();
        }
    }
    #endregion
}
