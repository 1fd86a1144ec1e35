/*
 * Shows a popup that reveals rewards one at a time, each after a 1.5 second opening animation.
 * OnShow reads a UIDataReward: type 0 carries reward ids that are filtered into rewards, and type
 * 1 carries a single recipe. Update counts the wait and then calls InitReward. InitReward looks
 * the current reward up in the static tables and fills one of five panels, or, for a chapter
 * reward, opens the talk UI instead. Every close button goes through CloseRewardPanel, which
 * either hides the panels and restarts the animation and timer for the next reward, or closes the
 * popup. rewardNumb is the shared cursor into rewards and goes back to 0 when the popup hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UIReward : UICtrlBase
{
    //奖励数据  
    private UIDataReward rewardData;

    /// <summary>
    /// Nonzero reward ids from a type 0 payload, kept in payload order and indexed by rewardNumb.
    /// It stays empty for a type 1 payload, so CloseRewardPanel closes on the first click: with
    /// Count 0, the check is rewardNumb 0 &gt;= -1.
    /// </summary>
    public List<int> rewards = new List<int>();

    //等待时间  
    private bool isOpenTimeGO = false;
    /// <summary>
    /// Seconds waited since the opening animation started; Update shows the reward once this
    /// reaches 1.5.
    /// </summary>
    public float openTime = 0f;

    //奖励图片  
    public Image rewardImage;
    //奖励名字  
    public Text rewardText;
    //奖励简介  
    public Text rewardInfoText;

    //装饰物奖励图片
    public Image decorationRewardImage;
    //装饰物奖励名字
    public Text decorationRewardNameText;
    //装饰物奖励简介
    public Text decorationRewardInfoText;

    //点击继续  
    public Button btnClose;
    public Button btnClose_bg1;
    public Button btnClose2;
    public Button btnClose_bg2;
    public Button btnClose3;
    public Button btnClose_bg3;
    public Button btnClose4;
    public Button btnClose5;
    public Button btnClose6;

    //实物奖励界面  
    public Transform tranRewardPanel;
    //奖励数组个数  
    private int rewardNumb = 0;

    /// <summary>
    /// Panel for a recipe reward, filled through menuInfo; both a Recipe entry and a type 1 payload
    /// use it.
    /// </summary>
    public Transform tranMenuPanel;
    [SerializeField]
    public IllustartionsMenuInfo menuInfo;

    /// <summary>
    /// These three parents, together with tranRewardPanel and tranMenuPanel, are the five panels
    /// InitReward picks from; CloseRewardPanel and CloseThisUI hide all five.
    /// </summary>
    public Transform roleInfoParent;
    public Transform moneyInfoParent;
    public Transform decorationInfoParent;
    /// <summary>
    /// txtMoneyNum, imgBig and imgLittle sit under moneyInfoParent and serve Cash, Coin and Power
    /// rewards alike.
    /// </summary>
    public Text txtMoneyNum;
    public Image imgBig;
    public Image imgLittle;
    //the part of reward
    public IllustartionsRoleInfo roleInfo;
    /// <summary>
    /// Opening animation shown while the timer runs; InitReward hides it when the reward appears.
    /// </summary>
    public Transform tranRewardAni;

    public override void InitUI()
    {
        // Type and canvas are set before base.InitUI is called.
        this.thisUIType = UICtrlType.Reward;
        this.thisUICanvasType = UICanvasType.Cover;
        base.InitUI();

        // All nine close buttons get the same handler: step to the next reward or close the popup,
        // then play the click sound.
        UITool.ResetBtnEvent(btnClose, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose2, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose3, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose_bg1, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose_bg2, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose_bg3, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose4, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose5, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose6, () =>
        {
            CloseRewardPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        // Starts the wait for the first reward; nothing is drawn here, as Update calls InitReward
        // once 1.5 seconds have passed.
        this.isOpenTimeGO = true;

        //获取数据
        rewardData = this.thisUIData as UIDataReward;
        // Must run before the timer fires, because InitReward reads rewards[rewardNumb].
        InitRewardData();

        // Ends the running guide only if its current step is 23, as SendGuideEnd checks.
        SendGuideEnd(23);
        SoundManager.GetInstance().PlaySound(14);
        UITool.SetGameObjectActive(tranRewardAni, true);
    }

    public override void OnHide()
    {
        base.OnHide();

        // Resets the cursor so the next showing starts from the first reward.
        rewardNumb = 0;
    }

    /// <summary>
    /// Time is added only while isOpenTimeGO is set, so the clock stands still while a reward is on
    /// screen. At 60 frames per second, about 90 frames pass before InitReward runs.
    /// </summary>
    void Update()
    {
        if (isOpenTimeGO)
        {
            openTime += Time.deltaTime;
        }
        // The check sits outside the accumulation above. Once openTime reaches 1.5, InitReward
        // runs on that frame, and the flag and reset below keep it from running again until
        // CloseRewardPanel restarts the wait.
        if(openTime >= 1.5f)
        {
            isOpenTimeGO = false;
            // The timer resets here so the next reward, started from CloseRewardPanel, waits a
            // full 1.5 seconds again. It resets before the reward is drawn, as a chapter reward
            // starts the next one from there.
            openTime = 0;
            InitReward();
        }
    }

    ///<summary>
    ///初始化奖励数据
    ///</summary>
    private void InitRewardData()
    {
        // Cleared first so a new showing does not keep ids from the last one.
        rewards.Clear();
        if(rewardData.type == 0)
            for (int i = 0; i < rewardData.rewardId.Length; i++)
            {
                // Zero entries are skipped: rewardId {5, 0, 7} gives rewards {5, 7}. For any type
                // other than 0 the list stays empty.
                if(rewardData.rewardId[i] != 0)
                rewards.Add(rewardData.rewardId[i]);
            }
    }

    ///<summary>
    ///初始化奖励界面
    ///</summary>
    private void InitReward()
    {
        // Hides the animation and plays sound 9 before the panel is filled.
        UITool.SetGameObjectActive(tranRewardAni, false);
        SoundManager.GetInstance().PlaySound(9);

        //显示奖励内容
        if (rewardData.type == 0)
        {
            // The RewardDic entry for the cursor gives the reward type and rewardNum. rewardNum is
            // a table key for Pan, Recipe, Customer, BattleItem, Chapter and Decoration, and the
            // shown amount for Cash, Coin and Power.
            int type = SingleInstance<CoreStaticData>.GetInstance().RewardDic[rewards[rewardNumb]].rewardType;
            int id = SingleInstance<CoreStaticData>.GetInstance().RewardDic[rewards[rewardNumb]].rewardNum;



            // Each case turns on only its own panel; the others are hidden between rewards by
            // CloseRewardPanel and CloseThisUI. A type with no case shows nothing.
            switch ((RewardType)type)
            {
                case RewardType.Pan:
                    UITool.SetGameObjectActive(tranRewardPanel, true);
                    UITool.SetImg(rewardImage, SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().PanDic[id].icon, SpriteType.Common), true);
                    UITool.SetText(rewardText, SingleInstance<CoreStaticData>.GetInstance().PanDic[id].name);
                    UITool.SetText(rewardInfoText, SingleInstance<CoreStaticData>.GetInstance().PanDic[id].desc);
                    break;
                case RewardType.Recipe:
                    UITool.SetGameObjectActive(tranMenuPanel, true);
                    int level = 0; string menuLevel = string.Empty;
                    // Maps the player's recipe level 1, 2 or 3 to array index 0, 1 or 2 and a
                    // grade suffix for the name; any other level keeps index 0 and no suffix. At
                    // level 2, for example, icon[1], desc[1], price[1] and quality[1] are used.
                    if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 1)
                    {
                        level = 0;
                        menuLevel = "初级";
                    }
                    else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 2)
                    {
                        level = 1;
                        menuLevel = "中级";
                    }
                    else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 3)
                    {
                        level = 2;
                        menuLevel = "高级";
                    }

                    menuInfo.SetMenuName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].name + menuLevel);
                    menuInfo.SetIma(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].icon[level]);
                    // When DescDic has no entry for desc[level], a fixed placeholder text is shown
                    // in place of the lookup.
                    if (SingleInstance<CoreStaticData>.GetInstance().DescDic.ContainsKey(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].desc[level]))
                        menuInfo.SetMenuInfo(SingleInstance<CoreStaticData>.GetInstance().DescDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].desc[level]].desc);
                    else
                        menuInfo.SetMenuInfo("该菜品暂无简介，敬请期待！");
                    menuInfo.SetPrice(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[level].ToString());
                    menuInfo.SetStarLevel(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].quality[level]);
                    // pan, bg and fg are icon names taken from PanDic and from the two prop1
                    // entries in PropDic, so prop1 needs at least two items.
                    string pan = SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].pan].icon;
                    string bg = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
                    string fg = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
                    // A prop2 of 0 means no second prop: the second make time is passed as 0 and
                    // the type icon as an empty string.
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
                    {
                        string typeicon = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
                        menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime[level], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime2[level]);
                        menuInfo.SetPropImage(pan, bg, fg, typeicon);
                    }
                    else
                    {
                        menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime[level], 0);
                        menuInfo.SetPropImage(pan, bg, fg, string.Empty);
                    }

                    break;

                case RewardType.Customer:

                    // Chapter names are shown up to currShowChapter + 1, and the rest get a
                    // placeholder. With currShowChapter 1 and four chapters, chapters 0 and 1 are
                    // named while 2 and 3 are not.
                    UITool.SetGameObjectActive(roleInfoParent, true);
                    roleInfo.SetName(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].name);
                    roleInfo.SetRoleInfo(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].desc);
                    roleInfo.SetRoleIcon("customer" + id + "s", "customer" + id + "head");
                    roleInfo.SetChapter(SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).currShowChapter + 1, false);
                    for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].chapter.Length; i++)
                    {
                        if (i < SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).currShowChapter + 1)
                        {
                            roleInfo.SetChapterName(i, SingleInstance<CoreStaticData>.GetInstance().ChapterDic[SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].chapter[i]].name);
                        }
                        else
                        {
                            roleInfo.SetChapterName(i, "？？？？？？");
                        }
                    }
                    // Passes false here, while UIRole passes true for the same call.
                    roleInfo.SetChapterReard(false, id);
                    // relation is divided by 900 as a float, so a relation of 450 gives 0.5.
                    roleInfo.SetStartLevel(SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).relation / 900f);
                    break;
                case RewardType.BattleItem:
                    {
                        UITool.SetGameObjectActive(tranRewardPanel, true);
                        // The sprite name is built from the id, such as battleItem2 for id 2. The
                        // description comes from GetDesc, not from a table.
                        UITool.SetImg(rewardImage
                            , SingleInstance<ResourceManager>.GetInstance().GetSprite("battleItem" + id
                            , SpriteType.Common), true);

                        string txtName = SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[id].name;
                        string txtDesc = GetDesc(id);
                        UITool.SetText(rewardText, txtName);
                        UITool.SetText(rewardInfoText, txtDesc);
                        break;
                    }
                case RewardType.Cash:
                    // The sprite names are GetMoneyImg's result with 3 appended for the big image
                    // and 1 for the small one. The id is the amount, so 200 reads "× 200", and the
                    // fly effect starts at the small image's position.
                    UITool.SetGameObjectActive(moneyInfoParent, true);
                    UITool.SetImg(imgBig, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Cash) + 3, SpriteType.Common), false);
                    UITool.SetImg(imgLittle, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Cash) + 1, SpriteType.Common), false);
                    UITool.SetText(txtMoneyNum, "× " + id);
                    SingleInstance<CoverViewManager>.GetInstance().
                        ShowFlyEffect(RewardType.Cash, imgLittle.transform.position);
                    break;
                case RewardType.Chapter:
                    {
                        // A chapter reward opens the talk UI and moves on as a close button does: the
                        // popup closes after the last reward, else the next one follows. It returns
                        // before any panel is shown. If ChatDic has no such id, it still returns
                        // and nothing is displayed, leaving the popup empty until a close button
                        // is pressed.
                        if (SingleInstance<CoreStaticData>.GetInstance().ChatDic.ContainsKey(id))
                        {
                            UIDataChapter cd = new UIDataChapter(id, null);
                            UICenter.instance.ShowUIWithData(UICtrlType.GuestTalk, cd);
                            CloseRewardPanel();
                        }
                        return;
                    }
                case RewardType.Coin:
                    // Same steps as Cash, with Coin images and effect.
                    UITool.SetGameObjectActive(moneyInfoParent, true);
                    UITool.SetImg(imgBig, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Coin) + 3, SpriteType.Common), false);
                    UITool.SetImg(imgLittle, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Coin) + 1, SpriteType.Common), false);
                    UITool.SetText(txtMoneyNum, "× " + id);
                    SingleInstance<CoverViewManager>.GetInstance().
                        ShowFlyEffect(RewardType.Coin, imgLittle.transform.position);
                    break;

                case RewardType.Power:
                    // Same steps as Cash, except that SetImg for the big image gets true as its
                    // last argument.
                    UITool.SetGameObjectActive(moneyInfoParent, true);
                    UITool.SetImg(imgBig, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Power) + 3, SpriteType.Common), true);
                    UITool.SetImg(imgLittle, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(UITool.GetMoneyImg(RewardType.Power) + 1, SpriteType.Common), false);
                    UITool.SetText(txtMoneyNum, "× " + id);
                    SingleInstance<CoverViewManager>.GetInstance().
                        ShowFlyEffect(RewardType.Power, imgLittle.transform.position);
                    break;

                case RewardType.Decoration:
                    // Uses the decoration's icon2 from the Decorate sprite set, on its own panel
                    // with its own texts.
                    UITool.SetGameObjectActive(decorationInfoParent, true);
                    UITool.SetImg(decorationRewardImage, SingleInstance<ResourceManager>.GetInstance().
                        GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].icon2, SpriteType.Decorate), false);
                    UITool.SetText(decorationRewardNameText, SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].name);
                    UITool.SetText(decorationRewardInfoText, SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].desc);

                    break;
                default:
                    break;

            }
        }
        else if(rewardData.type == 1)
        {
            // Shows the single recipe in rewardData.recipe with the same steps as the Recipe case.
            // rewards stays empty, so the first close ends the popup.
            int id = rewardData.recipe;
            UITool.SetGameObjectActive(tranMenuPanel, true);
            int level = 0; string menuLevel = string.Empty;
            if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 1)
            {
                level = 0;
                menuLevel = "初级";
            }
            else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 2)
            {
                level = 1;
                menuLevel = "中级";
            }
            else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 3)
            {
                level = 2;
                menuLevel = "高级";
            }

            menuInfo.SetMenuName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].name + menuLevel);
            menuInfo.SetIma(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].icon[level]);
            if (SingleInstance<CoreStaticData>.GetInstance().DescDic.ContainsKey(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].desc[level]))
                menuInfo.SetMenuInfo(SingleInstance<CoreStaticData>.GetInstance().DescDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].desc[level]].desc);
            else
                menuInfo.SetMenuInfo("该菜品暂无简介，敬请期待！");
            menuInfo.SetPrice(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[level].ToString());
            menuInfo.SetStarLevel(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].quality[level]);
            string pan = SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].pan].icon;
            string bg = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
            string fg = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
            {
                string typeicon = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
                menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime[level], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime2[level]);
                menuInfo.SetPropImage(pan, bg, fg, typeicon);
            }
            else
            {
                menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].needTime[level], 0);
                menuInfo.SetPropImage(pan, bg, fg, string.Empty);
            }
        }
    }

    #region 道具描述拼接方法
    /// <summary>
    /// Returns a fixed text for battle item ids 1, 2 and 3 and an empty string for any other id.
    /// </summary>
    private string GetDesc(int id)
    {
        string result = string.Empty;
        switch (id)
        {
            case 1:
                result = "关卡时间增加10秒";
                break;
            case 2:
                result = "可以代替任何菜品的点心";
                break;
            case 3:
                result = "额外获得10%营业额";
                break;
        }
        return result;
    }
    #endregion

    /// <summary>
    /// 关闭奖励界面  
    /// </summary>
    private void CloseRewardPanel()
    {
        // rewardNumb is the index of the shown reward; at the last index, or when rewards is
        // empty, the popup closes. With three rewards, clicks move the cursor from 0 to 1 to 2,
        // and the third click closes.
        if (rewardNumb >= rewards.Count - 1)
        {
            CloseThisUI();
        }
        else
        {
            // The cursor moves before the timer restarts, so Update draws the next reward after
            // another 1.5 seconds.
            rewardNumb++;

            // All five panels are hidden because the next reward may use a different one.
            UITool.SetGameObjectActive(tranRewardPanel, false);
            UITool.SetGameObjectActive(tranMenuPanel, false);
            UITool.SetGameObjectActive(roleInfoParent, false);
            UITool.SetGameObjectActive(moneyInfoParent, false);
            UITool.SetGameObjectActive(decorationInfoParent, false);

            isOpenTimeGO = true;
            UITool.SetGameObjectActive(tranRewardAni, true);
            SoundManager.GetInstance().PlaySound(14);
        }
    }

    private void CloseThisUI()
    {
        // Panels are hidden before HideUI so a later showing starts with none of them visible.
        UITool.SetGameObjectActive(tranRewardPanel, false);
        UITool.SetGameObjectActive(tranMenuPanel, false);
        UITool.SetGameObjectActive(roleInfoParent, false);
        UITool.SetGameObjectActive(moneyInfoParent, false);
        UITool.SetGameObjectActive(decorationInfoParent, false);

        UICenter.instance.HideUI(UICtrlType.Reward);

        // Each call ends the running guide only if its current step matches that number.
        SendGuideEnd(2);
        SendGuideEnd(24);
        SendGuideEnd(55);
        SendGuideEnd(33);
    }

    private void SendGuideEnd(int index)
    {
        // Does nothing unless a guide is running and its current index equals the one given.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }

}
