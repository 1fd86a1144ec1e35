/*
 * Level-select screen. On show it opens the top bar and has warpRecipes build one LevelItem per
 * LevelList entry through OnWarpItemInit. It also preselects the level after the furthest reached
 * and scrolls toward it. Item buttons select a level and open a details panel showing the target
 * score, best score, conditions and stamina cost. The ready button hands the selected level's id
 * to MainGameManager and opens ReadyPanel. chosenlevelnum, a LevelList index rather than a level
 * id, is the state these steps share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIChangeLevel : UICtrlBase
{
    public Button btnPreviouSpage;          //上一页的按钮
    public Button btnNextSpage;             //下一页的按钮
    public Button btnReady;                 //准备画面按钮
    public Button btnBackMain;              //返回主界面按钮
    public Button btnCloseDetails;          //关闭查看详细

    public Transform tranlevelBtnPrent;       //关卡父节点
    public Transform tranDetailsPanel;      //详细情况界面

    public Text txtTagetScore;               //目标分数
    public Text txtHistoryScore;             //历史最高分

    public Text txtLevelName;               //关卡名字
    public List<Text> txtPassConditions = new List<Text>();//过关 文字

    public UIWarpContent warpRecipes;
    public Transform tranGuide;             //引导用的

    /// <summary>
    /// Item currently shown as selected; SelectLevelItem clears its highlight before moving the
    /// selection.
    /// </summary>
    public LevelItem chosenItem;            //选中的物体 
    /// <summary>
    /// Stays -1 until the first InitWarpLevel sets it.
    /// </summary>
    int chosenlevelnum = -1;                //选中的关卡ID

    /// <summary>
    /// Stamina markers; SetLevelPower switches on the first consume entries, so the list must be at
    /// least as long as the largest cost.
    /// </summary>
    public List<Transform> power = new List<Transform>();//体力显示

    public override void InitUI()
    {
        thisUIType = UICtrlType.ChangeLevel;
        base.InitUI();

        UITool.ResetBtnEvent(btnBackMain, () => { BackMainMenu(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnCloseDetails, () => { CloseDetailsPanel(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnReady, () => { OpenReadyPanel(); });
        UITool.ResetBtnEvent(btnNextSpage, () => { NextSpage(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnPreviouSpage, () => { PreviouSpage(); SoundManager.GetInstance().PlayBtnSound(); });
    }

    public override void OnShow()
    {
        base.OnShow();
       
        UICenter.instance.ShowUI(UICtrlType.Top);
        InitWarpLevel();
		MyScrollView.initBg = false;
    }

    public override void OnHide()
    {
        base.OnHide();
        UITool.SetGameObjectActive(tranDetailsPanel, false);
        UICenter.instance.HideUI(UICtrlType.Top);
        if (GuideDataManager.GetInstance().IsInGuide)
        {
            DestoryUI();
        }       
    }
    void BackMainMenu()
    {
        UICenter.instance.HideUI(UICtrlType.ChangeLevel);
        UICenter.instance.ShowUI(UICtrlType.MainMenu);
    }

    void CloseDetailsPanel()
    {
        UITool.SetGameObjectActive(tranDetailsPanel, false);
    }
    void InitWarpLevel()
    {
        // With the current index at 4 and 20 levels, the preselected index is 5; the current index
        // is kept as is only once it reaches the level count.
        chosenlevelnum = LevelData.GetInstance().CurrLevelIndex >= CoreStaticData.GetInstance().LevelList.Count ? LevelData.GetInstance().CurrLevelIndex : LevelData.GetInstance().CurrLevelIndex + 1;
        int itemCount = CoreStaticData.GetInstance().LevelList.Count;
        warpRecipes.goItemPrefabName = "LevelItem";
        warpRecipes.onInitializeItem = OnWarpItemInit;
        // Resets the content to its origin and stops running scroll coroutines before Init, so an
        // earlier position or animation does not carry into the rebuilt list.
        warpRecipes.content.anchoredPosition3D = Vector3.zero;
        warpRecipes.scrollRect.StopAllCoroutines();
        warpRecipes.Init(itemCount);

        CheckCurrLevel();
    }

    void OnWarpItemInit(GameObject go, int dataIndex)
    {
        LevelItem item = go.GetComponent<LevelItem>();

        if (item != null)
        {
            item.SetLevelName(CoreStaticData.GetInstance().LevelList[dataIndex].name);
            item.index = dataIndex;
            // Picks the first reward whose type is Chapter; if none is, index 0 is used, so every
            // level needs at least one reward.
            int rewardIndex = 0;
            int[] rewards = CoreStaticData.GetInstance().LevelDic[CoreStaticData.GetInstance().LevelList[dataIndex].id].reward;
            for (int i = 0; i < rewards.Length; i++)
            {
                if (CoreStaticData.GetInstance().RewardDic[rewards[i]].rewardType == (int)RewardType.Chapter)
                {
                    rewardIndex = i;
                    break;
                }
            }
            int type = CoreStaticData.GetInstance().RewardDic[CoreStaticData.GetInstance().LevelDic[CoreStaticData.GetInstance().LevelList[dataIndex].id].reward[rewardIndex]].rewardType;
            int num = CoreStaticData.GetInstance().RewardDic[CoreStaticData.GetInstance().LevelDic[CoreStaticData.GetInstance().LevelList[dataIndex].id].reward[rewardIndex]].rewardNum;

            // For most types, the flag passed is whether the furthest level reached is at or past
            // this item; customer rewards instead use the unlock list and a sprite name like
            // "customer3s" for customer 3.
            switch ((RewardType)type)
            {
                case RewardType.Pan:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "rewardRecipe");
                    break;
                case RewardType.Recipe:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "rewardRecipe");
                    break;
                case RewardType.Customer:
                    item.SetRoleRewardBg("customer" + num + "s", CustomerData.GetInstance().UnlockCostomer.Contains(num));
                    break;
                case RewardType.BattleItem:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "levelreward");
                    break;
                case RewardType.Coin:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "levelreward");
                    break;
                case RewardType.Cash:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "rewardCash");
                    break;
                case RewardType.Chapter:
                    item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "rewardChapter");
                    break;
                default:
                    break;
            }
            // The preselected level becomes chosenItem here, as its item is set up.
            if (dataIndex == chosenlevelnum)
            {
                chosenItem = item;
                SelectLevelItem(chosenItem);
            }
            else
            {
                // Any item not at chosenlevelnum is shown unselected.
                item.SetChosenImage(false);
            }

            // When selectAllLevel is set, every level is selectable; otherwise only levels up to
            // the default selection are (the one after the furthest reached), whatever is selected.
            if (App.instance.selectAllLevel)
            {
                UITool.ResetBtnEvent(item.btnThis, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
                UITool.ResetBtnEvent(item.btnThis2, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
                UITool.ResetBtnEvent(item.btnThis3, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
            }
            else if (dataIndex <= LevelData.GetInstance().CurrLevelIndex + 1)
            {
                // While the guide runs, only btnThis3 opens details; btnThis and btnThis2 are not
                // rebound in that case.
                if (!GuideDataManager.GetInstance().IsInGuide)
                {
                    UITool.ResetBtnEvent(item.btnThis, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
                    UITool.ResetBtnEvent(item.btnThis2, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
                }
                UITool.ResetBtnEvent(item.btnThis3, () => { SelectLevelItem(item); LevelDetailsByIndex(dataIndex); SoundManager.GetInstance().PlayBtnSound(); });
            }
            else
            {
                // Levels beyond the next playable one only play the button sound.
                UITool.ResetBtnEvent(item.btnThis, SoundManager.GetInstance().PlayBtnSound);
                UITool.ResetBtnEvent(item.btnThis2, SoundManager.GetInstance().PlayBtnSound);
                UITool.ResetBtnEvent(item.btnThis3, SoundManager.GetInstance().PlayBtnSound);
            }
            

            // The last level in the list overrides everything above: its buttons only play a
            // sound, and it gets its own background and hides its reward image.
            if (CoreStaticData.GetInstance().LevelList[dataIndex].id == CoreStaticData.GetInstance().LevelList[CoreStaticData.GetInstance().LevelList.Count - 1].id)
            {
 
                item.SetLevelRewardBg(LevelData.GetInstance().CurrLevelIndex >= dataIndex, "lavelUpdate");
                UITool.ResetBtnEvent(item.btnThis, SoundManager.GetInstance().PlayBtnSound);
                UITool.ResetBtnEvent(item.btnThis2, SoundManager.GetInstance().PlayBtnSound);
                UITool.ResetBtnEvent(item.btnThis3, SoundManager.GetInstance().PlayBtnSound);
                item.CloseLastLevelSpot(false);
                item.ChangeNamebgActive(false);
                item.ChangeOtherbgActive(true);
                item.ChangeRewardImg(false);
            }
            else
            {
                item.CloseLastLevelSpot(true);
                item.ChangeNamebgActive(true);
                item.ChangeOtherbgActive(false);
            }
        }
    }

    void CheckCurrLevel()
    {
        ScrollToChosenItem(chosenlevelnum);
    }

    void ScrollToChosenItem(int index)
    {
        // Index 2 or less scrolls to x = 0. Indices 3 to 46 move by 365 per item less one, so
        // index 10 goes to -3285. Indices 47 and up subtract two items instead. An index at or
        // past the level count does not move the list.
        if (index > 2 && index < CoreStaticData.GetInstance().LevelList.Count)
        {
            if (index < 47)
            {
                tranlevelBtnPrent.transform.DOLocalMoveX(-365 * (index - 1), 0.1f);
            }
            else
            {
                tranlevelBtnPrent.transform.DOLocalMoveX(-365 * (index - 2), 0.1f);
            }

        }else if (index <= 2)
        {
            tranlevelBtnPrent.transform.DOLocalMoveX(0, 0.1f);
        }
    }
   
    void SelectLevelItem(LevelItem item)
    {
        // Stores the list index rather than the level id; SendLevelId turns it into an id later.
        chosenlevelnum = item.index;
        if (chosenItem != null)
        {
            chosenItem.SetChosenImage(false);
        }
        chosenItem = item;
        if (chosenItem != null)
        {
            chosenItem.SetChosenImage(true);
        }
    }

    void SetLevePassAndCfg(int index)
    {
        // Text slots are filled first with the nonzero configuration conditions, then with the
        // nonzero pass conditions. Once the slots are full it returns early, and any slots left
        // over get the placeholder. With three slots, configuration {5, 0} and pass {2}, the
        // result is config 5, pass 2, placeholder.
        int textIndex = 0;
        //配置条件
        int[] cfgCond = CoreStaticData.GetInstance().LevelDic[CoreStaticData.GetInstance().LevelList[index].id].cfgCond;
        for (int i = 0; i < cfgCond.Length; i++)
        {
            if (cfgCond[i] != 0)
            {
                UITool.SetText(txtPassConditions[textIndex], UITool.GetLevelCfgCondLabelColor(cfgCond[i]));
                textIndex++;
                if (textIndex >= txtPassConditions.Count)
                {
                    return;
                }
            }
        }
        int[] passCond = CoreStaticData.GetInstance().LevelDic[CoreStaticData.GetInstance().LevelList[index].id].passCond;
        //过关条件
        for (int i = 0; i < passCond.Length; i++)
        {
            if (passCond[i] != 0)
            {
                UITool.SetText(txtPassConditions[textIndex], UITool.GetlevelCondLabel(passCond[i]));
                textIndex++;
                if (textIndex >= txtPassConditions.Count)
                {
                    return;
                }
            }
        }
        //剩余补全
        for (int i = 0; i < txtPassConditions.Count; i++)
        {
            if (i >= textIndex)
            {
                UITool.SetText(txtPassConditions[i], "无");
            }
        }

    }

    void LevelDetailsByIndex(int index)
    {
        UITool.SetText(txtTagetScore, CoreStaticData.GetInstance().LevelList[index].score.ToString());
        // Best scores are stored by level id minus one, so level id 7 reads HistoryScore[6].
        UITool.SetText(txtHistoryScore, LevelData.GetInstance().HistoryScore[CoreStaticData.GetInstance().LevelList[index].id - 1].ToString());
        SetLevePassAndCfg(index);
        UITool.SetText(txtLevelName, CoreStaticData.GetInstance().LevelList[index].name);
        // The level's stamina cost decides how many markers are shown.
        SetLevelPower(CoreStaticData.GetInstance().LevelList[index].consume);//消耗体力设置
        UITool.SetGameObjectActive(tranDetailsPanel, true);
    }

    public void OpenReadyPanel()
    {
        // The battle level is set before ReadyPanel is shown, and the details panel is hidden
        // afterward.
        SendLevelId();
        UICenter.instance.ShowUI(UICtrlType.ReadyPanel);
        UITool.SetGameObjectActive(tranDetailsPanel, false);
    }

    void SendLevelId()
    {
        // The id is read from the selected level's number, which a reused item does not change.
        MainGameManager.GetInstance().SeBattleLevel(CoreStaticData.GetInstance().LevelList[chosenlevelnum].id);
    }

    void NextSpage()
    {
        float pageWidth = 1079;
        // Paging uses 340 units per level and 1079 per page. With 30 levels the left limit is
        // -10200 + 1079 = -9121. Past it, the next press snaps to -10200 instead of moving another
        // page.
        if (tranlevelBtnPrent.transform.localPosition.x > -(CoreStaticData.GetInstance().LevelList.Count * 340) + pageWidth)
        {
            tranlevelBtnPrent.transform.DOLocalMoveX(
            tranlevelBtnPrent.transform.localPosition.x - pageWidth, 0.5f);
        }
        else
        {
            tranlevelBtnPrent.transform.DOLocalMoveX(-CoreStaticData.GetInstance().LevelList.Count * 340, 0.5f);
        }
    }

    void PreviouSpage()
    {
        float pageWidth = 1079;
        // The list moves right one page unless it is within a page of the start, in which case it
        // snaps to x = 0, so it never scrolls past the first level.
        if (tranlevelBtnPrent.transform.localPosition.x < -pageWidth)
        {
            tranlevelBtnPrent.transform.DOLocalMoveX(
            tranlevelBtnPrent.transform.localPosition.x + pageWidth, 0.5f);
        }
        else
        {
            tranlevelBtnPrent.transform.DOLocalMoveX(0, 0.5f);
        }
    }
    void SetLevelPower(int consume)
    {
        // Hides every marker and then shows the first consume ones; a cost of 3 lights power[0] to
        // power[2], and a cost of 0 shows none.
        for (int i = 0; i < power.Count; i++)
        {
            UITool.SetGameObjectActive(power[i],false);
        }
        for (int i = 0; i < consume; i++)
        {
            UITool.SetGameObjectActive(power[i], true);
        }
    }
}
