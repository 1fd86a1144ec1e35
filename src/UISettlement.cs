/*
 * Results screen shown after a level, built on each OnShow from the UIDataSettle passed in and
 * from the MainGame singleton. InitView first hides the panel left open by the last showing and
 * then activates the win panel or the lose panel depending on MainGame.IsWin. On a win it shows
 * the score as the reward and either a claim button or a back-to-main button; claiming opens the
 * Reward UI with the level's configured reward. On a loss it shows the score against the level's
 * target and may end a guide step. The Top UI is shown in OnShow and hidden in OnHide, so it is
 * visible only while this screen is.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 结算界面
/// </summary>
public class UISettlement : UICtrlBase {
    /// <summary>
    /// Set from thisUIData on every OnShow; InitView reads only its isSendReward flag.
    /// </summary>
    private UIDataSettle rewardData;  
    /// <summary>
    /// 当前打开的面板
    /// </summary>
    private Transform openPanel;
    /// <summary>
    /// 金币
    /// </summary>
    public Image imgGlod;

    #region 通关面板
    public Transform tranSuccesPanel;
    /// <summary>
    /// 主界面
    /// </summary>
    public Button btnSuccesToMain;
    /// <summary>
    /// 继续下一关
    /// </summary>
    public Button btnNextLevel;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public Button btnCfg;
    /// <summary>
    /// 通关奖励
    /// </summary>
    public Image rewardImage;
    
    public Text rewardText;
    public Text txtScore;
    #endregion

    #region 失败面板
    public Transform tranLosePanel;

    public Button btnLoseToMain;
    public Button btnAgain;
    public Button btnStudy;
    public Text txtRewardFail;
    public Text txtTarget;
    public Image imgGoldFail;
    #endregion

    public override void InitUI() {
        thisUIType = UICtrlType.Settlement;
        base.InitUI();
        UITool.ResetBtnEvent(btnSuccesToMain, () => {
            BackToMain();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnLoseToMain, () => {
            BackToMain();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnAgain, () => {
            Again();
            SoundManager.GetInstance().PlayBtnSound();
        });
        // The coin icon is set once at init and is also the target position for the win panel's
        // fly effect.
        UITool.SetImg(imgGlod, SingleInstance<ResourceManager>.GetInstance().GetSprite(UITool.GetMoneyImg(RewardType.Coin), SpriteType.Common), false);

        UITool.ResetBtnEvent(btnCfg, () => {
            GetReward();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnStudy, () => {
            BackToStudy();
            SoundManager.GetInstance().PlayBtnSound();
        });


    }

    public override void OnShow() {
        base.OnShow();
        rewardData = thisUIData as UIDataSettle;
        // Paired with the HideUI call in OnHide.
        UICenter.instance.ShowUI(UICtrlType.Top);
        InitView();
    }

    public override void OnHide() {
        base.OnHide();
        UICenter.instance.HideUI(UICtrlType.Top);

    }
    void InitView() {
        if (openPanel != null) {
            UITool.SetGameObjectActive(openPanel, false);
        }
        if (SingleInstance<MainGame>.GetInstance().IsWin) {

            
            SetLevelReward();
            UITool.SetGameObjectActive(tranSuccesPanel, true);
            openPanel = tranSuccesPanel;
            SoundManager.GetInstance().PlaySound(16);
            SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Coin, imgGlod.transform.position);
            // When a reward is to be sent, only the claim button is shown. GetReward then swaps
            // the two buttons, so the player claims before the back-to-main button appears.
            if (rewardData.isSendReward)
            {
                UITool.SetGameObjectActive(btnSuccesToMain, false);
                UITool.SetGameObjectActive(btnCfg, true);
            }
            else
            {
                UITool.SetGameObjectActive(btnSuccesToMain, true);
                UITool.SetGameObjectActive(btnCfg, false);
            }
  
        } else {
            UITool.SetGameObjectActive(tranLosePanel, true);
            SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Coin, imgGoldFail.transform.position);
            // A score of 120, for example, shows "×120".
            UITool.SetText(txtRewardFail, "×" + SingleInstance<MainGame>.GetInstance().Score.ToString());
            // The target is the score field of the current level's entry in LevelDic, keyed by
            // BattleLevelid.
            UITool.SetText(txtTarget, SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].score.ToString());
            SoundManager.GetInstance().PlaySound(4);
            openPanel = tranLosePanel;
            // Ends the guide only when a guide is running and its current index is 55.
            SendGuideEnd(55);
        }
        // This runs for both outcomes. HistoryScore is indexed by the level's position from
        // GetLevelIndexById, not by the level id.
        UITool.SetText(txtScore, SingleInstance<LevelData>.GetInstance().HistoryScore[SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(SingleInstance<MainGame>.GetInstance().BattleLevelid)].ToString());
    }
    /// <summary>
    /// 设置关卡奖励
    /// </summary>
    void SetLevelReward() {
        UITool.SetText(rewardText, "×" + SingleInstance<MainGame>.GetInstance().Score.ToString());
    }

    /// <summary>
    /// 跳到下一关
    /// </summary>
    void Next() {
        

    }
    #region 胜利按钮
 
    /// <summary>
    /// 再玩一次
    /// </summary>
    void Again() {
        SingleInstance<MainGameManager>.GetInstance().PlayAgain();
    }

    /// <summary>
    /// 回到开始界面
    /// </summary>
    void BackToMain() {
        SingleInstance<MainGameManager>.GetInstance().BackToMain();
    }
    /// <summary>
    /// 回到学习界面
    /// </summary>
    void BackToStudy() {
        SingleInstance<MainGameManager>.GetInstance().BackToStudy();
    }
    #endregion


    #region 胜利按钮
    void GetReward() {
        UITool.SetGameObjectActive(btnSuccesToMain, true);
        UITool.SetGameObjectActive(btnCfg, false);
        // The reward comes from LevelDic under MainGameManager's BattleLevelId. The buttons are
        // swapped before the Reward UI opens.
        UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].reward));
    }
    #endregion

    /// <summary>
    /// 发送引导结束
    /// </summary>
    void SendGuideEnd(int index)
    {
        // Both conditions must hold; the Guide UI is fetched from UICenter and cast to UIGuide to
        // end the step.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }
}
