/*
 * Runs the game's tutorials as two tracks: a numbered novice sequence whose progress is saved in
 * GuideData, and standalone special guides with ids of 100 and up that are each shown once. For
 * the novice track, public methods named GuideBase_<n> are found by reflection and looked up by
 * step number. StartNoviceGuide records the step and invokes its handler, which builds a
 * text-label or highlight payload and hands it to UICenter. CompleteOneNoviceGuide saves the step
 * and starts the next one, so the sequence advances by alternating start and complete calls.
 * CheckNoviceGuide maps saved progress to a resume point and rebuilds the screens that point
 * needs, while special guides chain by id + 1 until an id with no case is reached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

/// <summary>
/// Singleton whose OnInstance scans for step handlers only while the novice track is unfinished.
/// For a player who already finished, the table stays empty, and StartNoviceGuide returns before it
/// would be read.
/// </summary>
public class GuideDataManager : SingleInstance<GuideDataManager>
{
    /// <summary>
    /// Maps a step number to its handler; InitGuideLogic fills it from method names, so a step can
    /// only run if a public GuideBase method carrying that number exists.
    /// </summary>
    private Dictionary<int, MethodInfo> guideBaseDic = new Dictionary<int, MethodInfo>();

    //是否处于引导状态
    private Boolean isInGuide = false;

    //当前引导序列
    private int currGuideIndex = 0;

    //当前关卡配置
    private LevelInfo levelInfo;

    //是否在独立引导中
    public bool inSoecialGuide = false;

    //当前独立操作的引导id
    public int currSpecialGuideId = -1;

    //初始化
    public override void OnInstance()
    {
        base.OnInstance();
        // The reflection scan is skipped once GuideData reports the novice track finished.
        if (!SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            InitGuideLogic();
        }
    }

    //外部获取是否进入了引导
    public bool IsInGuide
    {
        get { return isInGuide; }
    }

    /// <summary>
    /// The step most recently started; CompleteOneNoviceGuide saves this value, and it keeps that
    /// value after completion until another step starts.
    /// </summary>
    public int CurrGuideIndex {
        get
        {
            return currGuideIndex;
        }
    }

    //开始新手引导
    public void StartNoviceGuide(int index)
    {

        // Once the track is over, no step can start again, whatever index a caller passes.
        if (SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            //当前引导结束
            return;
        }
        // Indices above ConstData.MAX_NOVICEGUIDE_INDEX belong to the special track (see
        // ShowSpecialGuide); nothing is changed for them here.
        if (index > ConstData.MAX_NOVICEGUIDE_INDEX)
        {
            //大于58认为是独立序列
            return;
        }
        // State is set before the invoke, so a step with no handler still leaves isInGuide true
        // and currGuideIndex on the requested number.
        isInGuide = true;
        currGuideIndex = index;
        InvokeGuideByIndex(index);
    }

    //当前新手引导完成
    public void CompleteOneNoviceGuide(int index)
    {
        // Ids of 100 and above finish a special guide, and this check runs before the novice-over
        // test, so special guides still chain after the novice track ends. Example: 101 goes to
        // SpecialGuideOver(101), which shows 102.
        if (index >= 100)
        {
            SpecialGuideOver(index);
            return;
        }
        if (SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            //当前引导结束
            return;
        }
        // Saves currGuideIndex, the last step started, not the argument; for the novice track the
        // argument only picks this branch. Saving may finish the track, which is why the flag is
        // read again below.
        SingleInstance<GuideData>.GetInstance().SetNoviceGuide(currGuideIndex);
        isInGuide = false;
        // Re-read after saving, so the step that completes the track starts nothing further.
        if (!SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            NextNoviceGuide();
        }
        else
        {
            //引导全部结束
        }
    }

    //开启下一阶段新手引导
    public void NextNoviceGuide()
    {
        if (SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            //当前引导结束
            return;
        }
        // The next step is always the saved index plus one, e.g. saved 20 starts 21; resume
        // snapping in CheckNoviceGuideIndex is not applied here.
        StartNoviceGuide(SingleInstance<GuideData>.GetInstance().NoviceGuideIndex + 1);
    }

    //检查继续新手引导
    public void CheckNoviceGuide()
    {
        // An app-wide flag that skips all novice resuming.
        if (App.instance.ignoreNoviceGuide)
        {
            return;
        }
        if (SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            //新手引导已完成
            return;
        }
        //根据记录检查提升的引导进度
        CheckGuideIndexNeedChange();
        //检查引导需要开始的新环节并开始引导
        StartNoviceGuide(CheckNoviceGuideIndex());
    }

    //检查引导状态中需要变化的环节
    private void CheckGuideIndexNeedChange() {
        // Runs before StartNoviceGuide so the resume points 17 and 48 find the panels their
        // handlers read. At 17 the main menu is swapped for ChangeLevel, the battle level is set
        // to the first LevelList entry, and PropPanel is shown (GuideBase_18 reads it).
        // CheckNoviceGuideIndex is evaluated twice, but it only reads GuideData, so both calls
        // agree.
        if (CheckNoviceGuideIndex() == 17)
        {
            UICenter.instance.HideUI(UICtrlType.MainMenu);
            UICenter.instance.ShowUI(UICtrlType.ChangeLevel);
            SingleInstance<MainGameManager>.GetInstance().SeBattleLevel(SingleInstance<CoreStaticData>.GetInstance().LevelList[0].id);
            UICenter.instance.ShowUI(UICtrlType.PropPanel);
        }
        else if (CheckNoviceGuideIndex() == 48)
        {
            UICenter.instance.HideUI(UICtrlType.MainMenu);
            UICenter.instance.ShowUI(UICtrlType.ChangeLevel);
            // Resume point 48 uses the second LevelList entry, so that list needs at least two
            // levels; GuideBase_48 then reads PropPanel.
            SingleInstance<MainGameManager>.GetInstance().SeBattleLevel(SingleInstance<CoreStaticData>.GetInstance().LevelList[1].id);
            UICenter.instance.ShowUI(UICtrlType.PropPanel);
        }
    }

    //检查新手引导序列
    private int CheckNoviceGuideIndex()
    {
        // Default result is the saved index plus one; it is kept only for saved values outside
        // every case below.
        int index = SingleInstance<GuideData>.GetInstance().NoviceGuideIndex + 1;
        // Saved progress is snapped back to the first step of the block it falls in, so an
        // interrupted stretch replays from its start. Examples: saved 20 gives 17, saved 29 gives
        // 27, saved 40 gives 35, saved 58 gives 56; saved 30 and 31 both give 31.
        switch (SingleInstance<GuideData>.GetInstance().NoviceGuideIndex)
        {
            // Nothing saved (0) and step 1 saved both resume at step 1, so the opening text
            // repeats until step 2 is saved.
            case 0:
            case 1:
                //关卡内第一个引导
                index = 1;
                break;
            // Saved values 2 to 15 resume at step 3, the main-menu work button, so step 2's reward
            // overlay is not replayed.
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                //只有第一关出准备菜单，所以跳过后面的这些引导
                index = 3;
                break;
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
                //战斗结束后跳面板2
                index = 17;
                break;
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
                index = 27;
                break;
            case 30:
            case 31:
                index = 31;
                break;
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
                index = 35;
                break;
            case 47:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
                index = 48;
                break;
            case 54:
            case 55:
            case 56:
            case 57:
            case 58:
                index = 56;
                break;
            // Saved values outside 0 to 58 keep index = saved + 1, which StartNoviceGuide drops if
            // it exceeds its upper bound.
            default:

                break;
        }
        return index;
    }

    //把注册在反射中的引导标志进行注册
    private void InitGuideLogic()
    {
        // Cleared first because Dictionary.Add throws on a duplicate key if this runs twice.
        guideBaseDic.Clear();
        // Only public instance methods are returned, so the private SpecialGuide_ methods never
        // enter the table; inherited public methods are returned too, which is why names are
        // filtered by prefix.
        MethodInfo[] methods = this.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < methods.Length; i++)
        {
            if (methods[i].Name.StartsWith("GuideBase"))
            {
                // The text after the first underscore becomes the key, e.g. GuideBase_17 gives 17.
                // A matching name with no underscore, or a non-numeric suffix, throws here, and so
                // does a number used twice.
                guideBaseDic.Add(Convert.ToInt32(methods[i].Name.Split('_')[1]), methods[i]);
            }
        }
    }

    //开始增补引导
    private void InvokeGuideByIndex(int index)
    {
        // An unknown step is only logged as a warning; no UI is shown for it.
        if (guideBaseDic.ContainsKey(index))
        {
            // Each handler receives its own step number as the single argument, so every GuideBase
            // method must keep exactly one int parameter, or Invoke throws on the count mismatch.
            guideBaseDic[index].Invoke(this, new object[] { index });
        }
        else
        {
            MyDebug.LogWarn("Guide Index Not Exist Is : " + index);
        }
    }

    //以下为所有引导逻辑

    //开始时的引导序列1
    public void GuideBase_1(int index)
    {
        // Text-only step. Unlike later labels, it passes 1 and a chapter title where they pass 2
        // and an empty string.
        List<string> content = new List<string>();
        content.Add("这是一个小小的早点摊，一天天成长为京城第一酒楼的故事。");
        content.Add("故事的开头……");
        content.Add("就从这第一块烧饼说起吧。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 1, content, "第一章"));
    }

    //开始时的引导序列2
    public void GuideBase_2(int index)
    {
        // Reward is shown first, then a Guide overlay with the Wait4Msg end type and no button or
        // transform target.
        int[] rewardItems = new int[] { 1, 5 };
        UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(rewardItems));
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //当天准备界面1
    public void GuideBase_3(int index)
    {
        // Needs the MainMenu UI already built, since its btnWork is read through GetUI before the
        // overlay is shown.
        Button btn = (UICenter.instance.GetUI(UICtrlType.MainMenu) as UIMainMenu).btnWork;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //当天准备界面2
    public void GuideBase_4(int index)
    {
        // Buttons and transforms go in as parallel lists: the chosen level item's btnThis3 with
        // that item's transform, then btnReady with tranGuide.
        List<Button> btns = new List<Button>();
        List<Transform> trans = new List<Transform>();
        btns.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).chosenItem.btnThis3);
        btns.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).btnReady);
        trans.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).chosenItem.transform);
        trans.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).tranGuide);
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btns, trans, GuideEndType.ClickTar, null, 0f, 49));
    }

    //携带锅具提示
    public void GuideBase_5(int index)
    {
        List<string> content = new List<string>();
        content.Add("带上三个锅吧，我有预感今天生意会很好。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //烧饼锅道具选择提示
    public void GuideBase_6(int index)
    {
        // Steps 6, 8 and 10 point at pot entries 0, 1 and 2 of btnPotList, and each is followed
        // (steps 7, 9, 11) by the same btnPot1 slot button.
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPotList[0];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //烧饼锅使用选择框提示
    public void GuideBase_7(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPot1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //豆腐脑锅道具选择提示
    public void GuideBase_8(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPotList[1];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //豆腐脑锅使用选择框提示
    public void GuideBase_9(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPot1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //蒿子粑粑锅道具选择提示
    public void GuideBase_10(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPotList[2];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //蒿子粑粑锅使用选择框提示
    public void GuideBase_11(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPot1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //带上菜谱提示
    public void GuideBase_12(int index)
    {
        List<string> content = new List<string>();
        content.Add("每天营业最多可以准备三种不同的菜色");
        content.Add("目前我还只会做最基础的烧饼，就带上“<color=#FF0000>烧饼菜谱</color>”吧。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //菜谱道具选择提示
    public void GuideBase_13(int index)
    {
        // Step 13 picks the first recipe entry and step 14 clicks the btnMenu1 slot, mirroring the
        // pot steps.
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnMenuList[0];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //菜谱使用选择框提示
    public void GuideBase_14(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnMenu1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //菜谱2使用选择提示
    public void GuideBase_15(int index)
    {
        List<string> content = new List<string>();
        content.Add("营业之前让我确认一下烧饼的做法…");
        content.Add("烧饼的做法是在<color=#FF0000>烧饼锅</color>里加两份<color=#FF0000>面粉</color>");
        content.Add("原来如此…嗯嗯…我记住了。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //使用道具继续后，准备界面判定提示
    public void GuideBase_16(int index)
    {
        List<Button> btns = new List<Button>();
        List<Transform> trans = new List<Transform>();
        // The Guide UI's own btnThis is read before the new payload is shown, so an earlier step
        // must have created that UI. It pairs with guideItem1.tranGuide, and the confirm button
        // pairs with its own transform.
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).btnThis;
        Button btn2 = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnCnfirm;
        Transform tran = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).guideItem1.tranGuide;
        btns.Add(btn1);
        btns.Add(btn2);
        trans.Add(tran);
        trans.Add(btn2.transform);
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btns, trans, GuideEndType.ClickTar, null, 0f, 49));
    }

    //营业前道具提示
    public void GuideBase_17(int index)
    {
        List<string> content = new List<string>();
        content.Add("使用<color=#FF0000>道具</color>会对当天的经营有所帮助");
        content.Add("我现在还没有道具，就先什么都不用吧。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //营业前道具提示
    public void GuideBase_18(int index)
    {
        // Reads PropPanel, which must be open; when resuming at 17, CheckGuideIndexNeedChange
        // opens it.
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.PropPanel) as UIPropPanel).btnWork;
        Transform tran = (UICenter.instance.GetUI(UICtrlType.PropPanel) as UIPropPanel).tranGuide;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, tran, GuideEndType.ClickTar, null, 0f, 49));
    }

    //战斗界面提示
    public void GuideBase_19(int index)
    {
        // Passes two transforms and no button or end type: prop item 1 and the first pan.
        Transform tran1 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[1].transform;
        Transform tran2 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePanItems[0].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, tran1, tran2));
    }

    //顾客提示
    public void GuideBase_20(int index)
    {
        // Finds the first customer in the Wait state; if none is waiting the index stays 0, so
        // customerItems must still have an entry 0.
        int customerindex = 0;
        for (int i = 0; i < SingleInstance<Battle>.GetInstance().BattleCustomers.Count; i++)
        {
            if (SingleInstance<Battle>.GetInstance().BattleCustomers[i].state == BattleCustomerState.Wait)
            {
                customerindex = i;
                break;
            }
        }
        // The pan slot comes from Battle.currCookedPanIndex, not a fixed index.
        Transform tran1 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePanItems[SingleInstance<Battle>.GetInstance().currCookedPanIndex].transform;
        Transform tran2 = SingleInstance<Battle>.GetInstance().battleCtrl.customerItems[customerindex].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, tran1, tran2));
    }

    //厨神模式提示
    public void GuideBase_21(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.Battle) as UIBattle).btnCrazyMod;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //厨神提示
    public void GuideBase_22(int index)
    {
        List<string> content = new List<string>();
        content.Add("美食源源不断地做了出来！难道这就是传说中的<color=#FF0000>厨神模式</color>？！");
        content.Add("快把新鲜出炉的烧饼端到<color=#FF0000>客人</color>面前吧");
        content.Add("这么快就进入<color=#FF0000>厨神模式</color>应该是新手的运气吧…");
        content.Add("一般来说不断让顾客满意，积累能量，就可以进入<color=#FF0000>厨神模式</color>了。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //战斗结束后
    public void GuideBase_23(int index)
    {
        // Steps 23 and 24 show the same targetless Wait4Msg overlay.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //获得锅结算
    public void GuideBase_24(int index)
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //获得菜谱后
    public void GuideBase_25(int index)
    {
        List<string> content = new List<string>();
        content.Add("哇！是新的锅和新的菜谱。明天营业时可以用上啦！");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //营业后背景提示
    public void GuideBase_26(int index)
    {
        // Highlights the Settlement panel's btnSuccesToMain, which is used for stepping forward.
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.Settlement) as UISettlement).btnSuccesToMain;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, GuideEndType.ClickTar, null, 0f, 49));
    }

    //点击设计菜谱
    public void GuideBase_27(int index)
    {
        List<string> content = new List<string>();
        content.Add("一天的经营下来，我有了新的灵感！我想把烧饼的菜谱改良一下。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //设计菜谱操作提示
    public void GuideBase_28(int index)
    {
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.MainMenu) as UIMainMenu).btnStudy;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, GuideEndType.ClickTar, null, 0f, 49));
    }

    //选择菜谱引导操作
    public void GuideBase_29(int index)
    {
        // Targets the first recipe pan and passes 0.3f where most steps pass 0f, as do steps 38
        // and 48.
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).pans[0].btnThis;
        Transform tran1 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).pans[0].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, tran1, GuideEndType.ClickTar, null, 0.3f, 49));
    }

    //确认修改菜谱
    public void GuideBase_30(int index)
    {
        List<Button> btns = new List<Button>();
        List<Transform> trans = new List<Transform>();
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).btnMenu1;
        Button btn2 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).btnUpdateRecipe;
        btns.Add(btn1);
        btns.Add(btn2);
        // The first highlight is the menu button's parent transform, not the button itself.
        trans.Add(btn1.transform.parent);
        trans.Add(btn2.transform);
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btns, trans, GuideEndType.ClickTar, null, 0f, 49));
    }


    //快速研发提示
    public void GuideBase_31(int index)
    {
        // Before the label, UpdateRecipe is reopened when CurrUpdatingRecipe is 1 and the panel is
        // missing or hidden, because steps 32 and 34 read btnFast1 and btnBack from it. Resuming
        // with 30 or 31 saved lands here.
        if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe == 1)
        {
            if (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) == null || !UICenter.instance.GetUI(UICtrlType.UpdateRecipe).isShow)
            {
                UICenter.instance.ShowUI(UICtrlType.UpdateRecipe);
            }
        }
        List<string> content = new List<string>();
        content.Add("研发新菜谱需要时间，可是我已经等不及了。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //交付加速研发引导操作
    public void GuideBase_32(int index)
    {
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).btnFast1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, GuideEndType.ClickTar, null, 0f, 49));
    }

    //加速研发展示
    public void GuideBase_33(int index)
    {
        // Targetless Wait4Msg overlay, like steps 23 and 24.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //返回按钮提示
    public void GuideBase_34(int index)
    {
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.UpdateRecipe) as UIUpdateRecipe).btnBack;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, GuideEndType.ClickTar, null, 0f, 49));
    }

    //点击街道进入准备界面
    public void GuideBase_35(int index)
    {
        // Resume point for saved values 32 to 46, so those steps replay from this label.
        List<string> content = new List<string>();
        content.Add("准备工作做得差不多了，开始新一天的营业吧！");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //当天准备界面1
    public void GuideBase_36(int index)
    {
        // Same target as step 3, repeated for the second day.
        Button btn = (UICenter.instance.GetUI(UICtrlType.MainMenu) as UIMainMenu).btnWork;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //当天准备界面2
    public void GuideBase_37(int index)
    {
        // Same parallel lists as step 4, read from ChangeLevel again.
        List<Button> btns = new List<Button>();
        List<Transform> trans = new List<Transform>();
        btns.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).chosenItem.btnThis3);
        btns.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).btnReady);
        trans.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).chosenItem.transform);
        trans.Add((UICenter.instance.GetUI(UICtrlType.ChangeLevel) as UIChangeLevel).tranGuide);
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btns, trans, GuideEndType.ClickTar, null, 0f, 49));
    }


    //选择烧饼锅
    public void GuideBase_38(int index)
    {
        // Steps 38 and 39 pair the Guide UI's own btnThis with ReadyPanel itemList entries 0 and
        // 1.
        Button btn = (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).btnThis;
        Transform tran = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).itemList[0].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, tran, GuideEndType.ClickTar, null, 0.3f, 49));
    }

    //选择豆浆锅
    public void GuideBase_39(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).btnThis;
        Transform tran = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).itemList[1].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, tran, GuideEndType.ClickTar, null, 0f, 49));
    }

    //显示新锅提示
    public void GuideBase_40(int index)
    {
        List<string> content = new List<string>();
        content.Add("今天的营业需要携带两种不同的锅，把新获得的<color=#FF0000>豆浆锅</color>带上吧。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //豆腐脑锅道具选择提示
    public void GuideBase_41(int index)
    {
        // Uses btnPotList[2] and the second slot btnPot2, unlike the first-day steps that fill
        // btnPot1.
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPotList[2];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //豆腐脑锅使用选择框提示
    public void GuideBase_42(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnPot2;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //显示新菜提示
    public void GuideBase_43(int index)
    {
        List<string> content = new List<string>();
        content.Add("别忘了带上<color=#FF0000>豆浆</color>菜谱。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //菜谱道具选择提示
    public void GuideBase_44(int index)
    {
        // Second recipe entry, placed through btnMenu1.
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnMenuList[1];
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //菜谱使用选择框提示
    public void GuideBase_45(int index)
    {
        Button btn = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnMenu1;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //菜谱2使用选择提示
    public void GuideBase_46(int index)
    {
        List<string> content = new List<string>();
        content.Add("豆浆的做法是在<color=#FF0000>豆浆锅</color>里加<color=#FF0000>两份黄豆</color>");
        content.Add("我记住了！");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //使用道具继续后，准备界面判定提示
    public void GuideBase_47(int index)
    {
        List<Button> btns = new List<Button>();
        List<Transform> trans = new List<Transform>();
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).btnThis;
        Button btn2 = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).btnCnfirm;
        // Same shape as step 16 but anchored on guideItem2.
        Transform tran = (UICenter.instance.GetUI(UICtrlType.ReadyPanel) as UIReadyPanel).guideItem2.tranGuide;
        btns.Add(btn1);
        btns.Add(btn2);
        trans.Add(tran);
        trans.Add(btn2.transform);
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btns, trans, GuideEndType.ClickTar, null, 0f, 49));
    }

    //营业前道具提示
    public void GuideBase_48(int index)
    {
        // Resume point for saved values 47 to 53; CheckGuideIndexNeedChange has already opened
        // PropPanel.
        Transform tran1 = (UICenter.instance.GetUI(UICtrlType.PropPanel) as UIPropPanel).tranGuide;
        Button btn1 = (UICenter.instance.GetUI(UICtrlType.PropPanel) as UIPropPanel).btnWork;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn1, tran1, GuideEndType.ClickTar, null, 0.3f, 49));
    }

    //黑暗料理提示
    public void GuideBase_49(int index)
    {
        List<string> content = new List<string>();
        content.Add("如果用错了锅或加错了料就会烧出<color=#FF0000>黑暗料理</color>……");
        content.Add("黑暗料理就只好扔进<color=#FF0000>垃圾桶</color>了……");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //战斗界面提示
    public void GuideBase_50(int index)
    {
        // Pairs the first pan with the trash item, again with transforms only.
        Transform tran1 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePanItems[0].transform;
        Transform tran2 = SingleInstance<Battle>.GetInstance().battleCtrl.battleTrashItem.transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, tran1, tran2));
    }

    //战斗结束后
    public void GuideBase_51(int index)
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //经营提示
    public void GuideBase_52(int index)
    {
        List<string> content = new List<string>();
        content.Add("偶尔会有<color=#FF0000>不速之客</color>来抢夺菜品");
        content.Add("好不容易做出来的菜，可不要传进他们的视线范围里呀。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //盗贼出现时提示
    public void GuideBase_53(int index)
    {
        // btnThis is read before the thief check, so the Guide UI must exist even when no thief
        // does.
        Button btn = (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).btnThis;
        
        // With no thief transform, only a log line is written and no overlay is shown for this
        // step.
        if (SingleInstance<Battle>.GetInstance().battleCtrl.tranThiefThis != null)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, SingleInstance<Battle>.GetInstance().battleCtrl.tranThiefThis, GuideEndType.ClickTar, null, 0f, 49));
        }
        else
        {
            Debug.Log("盗贼物体为空");
        }
    }

    //菜谱提示
    public void GuideBase_54(int index)
    {
        // Steps 54 to 56 are identical targetless Wait4Msg overlays; 56 is the resume point for
        // saved values 54 to 58.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //菜谱提示
    public void GuideBase_55(int index)
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //菜谱提示
    public void GuideBase_56(int index)
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, GuideEndType.Wait4Msg, null, 0f, 49));
    }

    //熟客提示
    public void GuideBase_57(int index)
    {
        List<string> content = new List<string>();
        content.Add("店里出现了新的<color=#FF0000>熟客</color>！");
        content.Add("<color=#FF0000>熟客</color>会时不时的出现在店铺中");
        content.Add("可以跟他们打个招呼聊聊天，以后也许会有意想不到的的收获？");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(index, 2, content, string.Empty));
    }

    //点击客人
    public void GuideBase_58(int index)
    {
        // The guest comes from the MainMenu singleton's controller rather than UICenter, and at
        // least one GuestNpcItems entry must exist.
        Button btn = SingleInstance<MainMenu>.GetInstance().mainMenuCtrl.GuestNpcItems[0].btnThis;
        Transform trans = SingleInstance<MainMenu>.GetInstance().mainMenuCtrl.GuestNpcItems[0].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(index, btn, trans, GuideEndType.ClickTar, null, 0f, 49));
    }



    /*
	* 独立操作引导部分
	* 
	* 独立操作引导不读进度，
	* 直接显示引导完成度获得的状态，
	* 并把id存储到引导完成列表中
	*/


    public void ShowSpecialGuide(int id) {
        // Each id is shown at most once: an id already in GuideData.SpecialGuide returns before
        // any state changes.
        if (SingleInstance<GuideData>.GetInstance().SpecialGuide.Contains(id))
        {
            return;
        }
        inSoecialGuide = true;
        currSpecialGuideId = id;
        // The id is saved as seen before its UI is built, so it stays recorded even if it is never
        // completed.
        SingleInstance<GuideData>.GetInstance().AddSpecialGuideId(id);
        switch (id)
        {
            case 100:
                SpecialGuide_100();
                break;
            case 101:
                SpecialGuide_101();
                break;
            case 102:
                SpecialGuide_102();
                break;
            case 103:
                SpecialGuide_103();
                break;
            case 104:
                SpecialGuide_104();
                break;
            case 110:
                SpecialGuide_110();
                break;
            case 111:
                SpecialGuide_111();
                break;
            case 120:
                SpecialGuide_120();
                break;
            case 121:
                SpecialGuide_121();
                break;
            case 130:
                SpecialGuide_130();
                break;
            case 131:
                SpecialGuide_131();
                break;
            case 140:
                SpecialGuide_140();
                break;
            case 141:
                SpecialGuide_141();
                break;
            // Ends a chain: completing 104 asks for 105, which has no case, so only the flag is
            // cleared here (the id was already recorded above). Chains run 100 to 104, 110 to 111,
            // 120 to 121, 130 to 131 and 140 to 141.
            default:
                inSoecialGuide = false;
                break;
        }
    }

    //独立引导操作完成
    private void SpecialGuideOver(int index)
    {
        // State is reset before chaining, because ShowSpecialGuide sets it again when the next id
        // has a case.
        inSoecialGuide = false;
        currSpecialGuideId = -1;
        if (index >= 100)
        {
            // Always true from CompleteOneNoviceGuide, its only caller here, so each completed
            // special id asks for the next one.
            ShowSpecialGuide(index + 1);
        }
    }

    //独立操作引导100
    private void SpecialGuide_100()
    {
        //点击糖罐提示
        Button btn = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[5].imgIcon.gameObject.GetComponent<Button>();
        // Special handlers take no parameter and put their literal id in the payload. The target
        // is the Button on prop item 5's icon, found with GetComponent.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(100, btn, GuideEndType.ClickTar, null, 0f, 49));

    }

    //独立操作引导101
    private void SpecialGuide_101()
    {
        //点击糖罐提示
        List<string> content = new List<string>();
        content.Add("这是<color=#FF0000>糖罐</color>，做口味偏甜的菜时要用到它。");
        // Label steps in this track use the same shape as novice labels, with the literal id in
        // place of a step number.
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(101, 2, content, string.Empty));
    }

    //独立操作引导102
    private void SpecialGuide_102()
    {
        //甜烧饼提示
        List<string> content = new List<string>();
        content.Add("“<color=#FF0000>甜烧饼</color>”是在烧饼的基础上，加上配料“<color=#FF0000>糖</color>”制作而成的。");
        content.Add("实际制作一下试试看吧！");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(102, 2, content, string.Empty));
    }

    //独立操作引导103
    private void SpecialGuide_103()
    {
        //把糖罐里的糖添加给烧饼锅
        int panindex = 0;
        // No break, so the last pan with id 1 wins; if none matches, slot 0 is used.
        for (int i = 0; i < SingleInstance<Battle>.GetInstance().BattlePans.Count; i++)
        {
            if (SingleInstance<Battle>.GetInstance().BattlePans[i].id == 1)
            {
                panindex = i;
            }
        }
        // Transform-only pairing of prop item 1 with the pan found above.
        Transform tran1 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[1].transform;
        Transform tran2 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePanItems[panindex].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(103, tran1, tran2));
    }

    //独立操作引导104
    private void SpecialGuide_104()
    {
        //把盐罐里的盐添加给烧饼锅
        int panindex = 0;
        for (int i = 0; i < SingleInstance<Battle>.GetInstance().BattlePans.Count; i++)
        {
            if (SingleInstance<Battle>.GetInstance().BattlePans[i].id == 1)
            {
                panindex = i;
            }
        }
        // Same pan search as 103, paired with prop item 5 instead.
        Transform tran1 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[5].transform;
        Transform tran2 = SingleInstance<Battle>.GetInstance().battleCtrl.battlePanItems[panindex].transform;
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(104, tran1, tran2));
    }

    //独立操作引导110
    private void SpecialGuide_110()
    {
        //点击盐罐提示
        Button btn = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[6].imgIcon.gameObject.GetComponent<Button>();
        // Icon button of prop item 6, starting the 110 chain.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(110, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //独立操作引导111
    private void SpecialGuide_111()
    {
        //点击盐罐提示
        List<string> content = new List<string>();
        content.Add("这是<color=#FF0000>盐罐</color>，做口味偏咸的菜时要用到它。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(111, 2, content, string.Empty));
    }

    //独立操作引导120
    private void SpecialGuide_120()
    {
        //点击红豆罐
        Button btn = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[3].imgIcon.gameObject.GetComponent<Button>();
        // Icon button of prop item 3, starting the 120 chain.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(120, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //独立操作引导121
    private void SpecialGuide_121()
    {
        //红豆罐提示
        List<string> content = new List<string>();
        content.Add("这是<color=#FF0000>红豆罐</color>，跟红豆相关的菜谱都要用到它。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(121, 2, content, string.Empty));
    }

    //独立操作引导130
    private void SpecialGuide_130()
    {
        //点击咸菜罐
        Button btn = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[7].imgIcon.gameObject.GetComponent<Button>();
        // Icon button of prop item 7, starting the 130 chain.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(130, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //独立操作引导131
    private void SpecialGuide_131()
    {
        //咸菜罐提示
        List<string> content = new List<string>();
        content.Add("这是<color=#FF0000>咸菜罐</color>，跟咸菜相关的菜谱都要用到它。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(131, 2, content, string.Empty));
    }

    //独立操作引导140
    private void SpecialGuide_140()
    {
        //点击鸡蛋篮
        Button btn = SingleInstance<Battle>.GetInstance().battleCtrl.battlePropItems[4].imgIcon.gameObject.GetComponent<Button>();
        // Icon button of prop item 4, starting the 140 chain; completing 141 asks for 142, which
        // ends it.
        UICenter.instance.ShowUIWithData(UICtrlType.Guide, new UIDataGuide(140, btn, GuideEndType.ClickTar, null, 0f, 49));
    }

    //独立操作引导141
    private void SpecialGuide_141()
    {
        //鸡蛋篮提示
        List<string> content = new List<string>();
        content.Add("这是<color=#FF0000>鸡蛋篮</color>，跟鸡蛋相关的菜谱都要用到它。");
        UICenter.instance.ShowUIWithData(UICtrlType.GuideLabel, new UIDataGuideLabel(141, 2, content, string.Empty));
    }
}
