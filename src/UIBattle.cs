/*
 * Drives the in-battle overlay. InitUI binds the buttons once to pause, resume, quit or replay
 * through MainGameManager. Each OnShow subscribes to time, score and crazy-count changes from
 * Battle and MainGame, and OnHide unsubscribes. InitView then resets the panels and pushes the
 * current values, so the overlay is right before the first change arrives. The time handler also
 * runs the last three-second countdown and the game-over shake, ShowCrazy plays a banner while
 * draining the gauge, and the level data decides which pre-battle items and pass-requirement
 * banner appear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIBattle : UICtrlBase
{
    public Text txtBattleTime;
    public Button btnCrazyMod;
    public Button btnPause;
    public Transform tranPauseView;
    public Button btnContinue;
    public Button btnBackToMain;

    public Transform tranScoreFull;
    public Image imgScore;
    /// <summary>
    /// Every transform in this list is shaken when the game-over panel appears.
    /// </summary>
    public List<Transform> transGameOver = new List<Transform>();
    public Image imgCrazy;
    public Image imgCrazyLight;

    public Button btnClose;
    public Button btnAgainGame;

    public Transform tranCountDown;
    public Transform tranGameOver;
    public Image imgNum;

    public UniversalFoodItem universalFoodItem;
    public Transform tranCrazy;
    public Image imgCrazyBg;
    public List<Image> imgsLabel = new List<Image>();

    public Transform tranLevelPassReq;
    public LevelPassReqItem levelPassReqItem;

    /// <summary>
    /// Half the screen height, in pixels; ShowNum starts each countdown digit 30 units above it and
    /// slides it down.
    /// </summary>
    float height;
    /// <summary>
    /// ShowBattleItem indexes slots 0, 1 and 2 directly, so this list needs at least three entries
    /// once any of item ids 1 to 3 is chosen.
    /// </summary>
    public List<Transform> tranBattleItems = new List<Transform>();

    public override void InitUI()
    {
        thisUIType = UICtrlType.Battle;
        base.InitUI();
        // The engine reads the screen only once the component is built, not in a field initializer.
        height = Screen.height * 0.5f;

        UITool.ResetBtnEvent(btnCrazyMod, CrazyMod);
        UITool.ResetBtnEvent(btnPause, () =>
        {
            Pause();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnContinue, () =>
        {
            Continue();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnBackToMain, () =>
        {
            BackToMain();
            SoundManager.GetInstance().PlayBtnSound();
        });
        // The close button runs the same Continue as btnContinue, so it resumes the game as well
        // as hiding the pause view.
        UITool.ResetBtnEvent(btnClose, () =>
        {
            Continue();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnAgainGame, () =>
        {
            Again();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

	public override void OnShow ()
	{
		base.OnShow ();
        // Passing true registers the handler; the false calls in OnHide pass new delegates for the
        // same instance methods, which C# delegate equality treats as equal to these.
        Battle.GetInstance().SetOnTimeNumChange(new IntValueChangeEvent(ShowBattleTime), true);
        MainGame.GetInstance().SetOnScoreNumChange(new IntValueChangeEvent(ShowBattleScore), true);
        MainGame.GetInstance().SetOnCrazyNumChange(new IntValueChangeEvent(ShowCrazyNum), true);
        InitView();
	}

    public override void OnHide()
    {
        base.OnHide();
        Battle.GetInstance().SetOnTimeNumChange(new IntValueChangeEvent(ShowBattleTime), false);
        MainGame.GetInstance().SetOnScoreNumChange(new IntValueChangeEvent(ShowBattleScore), false);
        MainGame.GetInstance().SetOnCrazyNumChange(new IntValueChangeEvent(ShowCrazyNum), false);
    }

    void InitView()
    {
        // Must run before ShowBattleTime below: if the stored time is already 3 or less, that call
        // can switch the countdown or game-over panel back on.
        InitCountDown();
        InitBattleItem();
        // The cast drops the fraction, so 12.7 seconds shows and compares as 12.
        ShowBattleTime((int)MainGame.GetInstance().CurrBattleTime);
        ShowBattleScore(MainGame.GetInstance().Score);
        ShowCrazyNum(MainGame.GetInstance().CrazyNum);
        // The pause button stays hidden for the whole battle while the guide is running.
        UITool.SetGameObjectActive(btnPause, !GuideDataManager.GetInstance().IsInGuide);
        UITool.SetGameObjectActive(tranCrazy, false);
        UITool.SetGameObjectActive(tranPauseView, false);

        InitLevelPassReqItem();
    }

    void CrazyMod()
    {
        // While cooking is disabled the press is ignored completely, with no button sound.
        if(!Battle.GetInstance().BattleCookingEnable)
        {
            return;
        }
        SoundManager.GetInstance().PlayBtnSound();
        MainGameManager.GetInstance().UseCrazy();
    }

    void Pause()
    {
        MainGameManager.GetInstance().PauseGame();
        UITool.SetGameObjectActive(tranPauseView, true);
    }

    void Continue()
    {
        MainGameManager.GetInstance().ContinueGame();
        UITool.SetGameObjectActive(tranPauseView, false);
    }

    void BackToMain()
    {
        MainGameManager.GetInstance().BackToMain();
    }

    void Again()
    {
        MainGameManager.GetInstance().PlayAgain();
    }

    void ShowBattleTime(int value)
    {
        UITool.SetText(txtBattleTime, UITool.GetMinTimeToString(value));
        // Runs on every time change, so 3, 2 and 1 each show a digit and 0 shows game over;
        // negative values hit the switch default and do nothing.
        if(value <= 3)
        {
            ShowCountDown(value);
        }
    }

    void ShowBattleScore(int value)
    {
        // Progress toward the level's target score: 450 against a target of 600 gives 0.75, and
        // the clamp below keeps the value within 0 to 1.
        float fillAmount = (float)value / (float)CoreStaticData.GetInstance().LevelDic[MainGame.GetInstance().BattleLevelid].score;
        if (fillAmount < 0)
            fillAmount = 0;
        if (fillAmount > 1)
            fillAmount = 1;
        imgScore.fillAmount = fillAmount;
        // Because of the clamp, the full marker shows for any score at or above the target.
        UITool.SetGameObjectActive(tranScoreFull, fillAmount == 1);
    }
    void ShowCrazyNum(int value)
    {
        // The crazy gauge is full at 600: a count of 300 fills it halfway, and the light appears
        // at 600 or more.
        float fillAmount = (float)value / 600;
        if (fillAmount < 0)
            fillAmount = 0;
        if (fillAmount > 1)
            fillAmount = 1;
        imgCrazy.fillAmount = fillAmount;
        UITool.SetGameObjectActive(imgCrazyLight, fillAmount == 1);
    }

    
    // + ++++++++++++++++++++++++++++++++++++ CountDown and GameOver ++++++++++++++++++++++++++++++++++++
    void InitCountDown()
    {
        UITool.SetGameObjectActive(tranCountDown, false);
        UITool.SetGameObjectActive(tranGameOver, false);
    }

    void ShowCountDown(int index)
    {
        // Only case 3 activates the countdown panel, so a countdown that first arrives at 2 or 1
        // updates a hidden digit; case 0 leaves the countdown panel as it is.
        switch (index)
        {
            case 3:
                UITool.SetGameObjectActive(tranCountDown, true);
                ShowNum(index);
                break;
            case 2:
            case 1:
                ShowNum(index);
                break;
            case 0:
                ShowGameOver();
                break;
            default:
                break;
        }
    }

    void ShowNum(int num)
    {
        // The sprite name is built from the digit, for example "No_2".
        UITool.SetImg(imgNum, ResourceManager.GetInstance().GetSprite("No_" + num, SpriteType.Common), true);
        imgNum.rectTransform.anchoredPosition3D = new Vector3(0, height + 30, 0);
        // Each call restarts the slide from the top, taking 0.5 seconds to reach the anchor at y =
        // 0.
        imgNum.rectTransform.DOAnchorPosY(0, 0.5f);
    }

    void ShowGameOver()
    {
        UITool.SetGameObjectActive(tranGameOver, true);
        for (int i = 0; i < transGameOver.Count; i++)
        {
            // DOTween arguments: a 2-second shake of 30 degrees strength, vibrato 10 and
            // randomness 90.
            transGameOver[i].DOShakeRotation(2, 30, 10, 90);
        }
    }

    void InitBattleItem()
    {
        // Hides every slot first, so items from an earlier battle do not stay visible when the new
        // selection lacks them.
        for (int i = 0; i <tranBattleItems.Count ; i++)
        {
            UITool.SetGameObjectActive(tranBattleItems[i], false);
        }
        ShowBattleItem();
    }

    public void ShowBattleItem()
    {
        for (int i = 0; i < MainGameManager.GetInstance().PreBattleItems.Count; i++)
        {
            // Item ids 1, 2 and 3 map to slots 0, 1 and 2, and any other id is ignored; a repeated
            // id just activates the same slot again.
            switch (MainGameManager.GetInstance().PreBattleItems[i])
            {
                case 1:
                    UITool.SetGameObjectActive(tranBattleItems[0], true);
                    break;
                case 2: //添加万用食材
                    UITool.SetGameObjectActive(tranBattleItems[1], true);
                    SetBattleItem2();
                    break;
                case 3:
                    UITool.SetGameObjectActive(tranBattleItems[2], true);
                    break;
                default:
                    break;
            }
        }
    }

    void SetBattleItem2()
    {
        // Wires the drop callback before resetting the position, so the universal food can be
        // handed to a customer from the start.
        universalFoodItem.onCustomerTrigger = new UniversalFoodItem.FoodTriggerCustomer(UniversalFoodToCustomer);
        universalFoodItem.ResetPos();
    }

    void UniversalFoodToCustomer(int index)
    {
        // When Battle refuses the food, the item keeps its callback and stays visible, so the
        // player can try another customer.
        if(Battle.GetInstance().CustomerGetUniversalFood(index))
        {
            UITool.SetGameObjectActive(universalFoodItem, false);
            // Clearing the callback stops a second trigger after the food is used.
            universalFoodItem.onCustomerTrigger = null;
            universalFoodItem.ResetPos();
        }
    }

    // + ++++++++++++++++++++++++++++++++++++ 疯狂模式 ++++++++++++++++++++++++++++++++++++
    public void ShowCrazy()
    {
        // The banner and the gauge drain run as two parallel coroutines on this component.
        UITool.SetGameObjectActive(tranCrazy, true);
        StartCoroutine(CrazyEffect());
        StartCoroutine(ShowCrazyNumDown());
    }

    IEnumerator ShowCrazyNumDown()
    {
        // ShowCrazyNum writes the same image, so a crazy-count change during the drain overwrites
        // the gauge until the next frame.
        imgCrazy.fillAmount = 1;
        float _time = ConstData.CRAZY_TIME;
        while(_time > 0)
        {
            yield return 0;
            _time -= Time.deltaTime;
            // Yielding 0 waits one frame per step; with a crazy time of 10, the gauge reads 0.6
            // after 4 seconds.
            imgCrazy.fillAmount = _time / ConstData.CRAZY_TIME;
        }
    }

    IEnumerator CrazyEffect()
    {
        // Labels are hidden first, so they can pop in one by one after the background sweep.
        for (int i = 0; i < imgsLabel.Count; i++)
        {
            UITool.SetGameObjectActive(imgsLabel[i], false);
        }
        imgCrazyBg.fillAmount = 0;
        imgCrazyBg.DOFillAmount(1, 0.3f);
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < imgsLabel.Count; i++)
        {
            UITool.SetGameObjectActive(imgsLabel[i], true);
            // Each label starts four times larger and transparent, then shrinks to normal size and
            // fades to white over 0.2 seconds.
            imgsLabel[i].transform.localScale = new Vector3(4, 4, 4);
            imgsLabel[i].color = new Color(1, 1, 1, 0);
            imgsLabel[i].DOColor(Color.white, 0.2f);
            imgsLabel[i].transform.DOScale(1, 0.2f);
            yield return new WaitForSeconds(0.1f);
            SoundManager.GetInstance().PlaySound(6);
            yield return new WaitForSeconds(0.1f);
        }
        // Total banner time is 0.3 + 0.2 per label + 1.2 seconds; with four labels the panel hides
        // after 2.3 seconds.
        yield return new WaitForSeconds(1.2f);
        UITool.SetGameObjectActive(tranCrazy, false);
    }

    void InitLevelPassReqItem()
    {
        // Only the level's first pass condition is read, and 0 there means the level has none.
        int index = CoreStaticData.GetInstance().LevelDic[MainGame.GetInstance().BattleLevelid].passCond[0];
        if( index != 0)
        {
            LevelPassCond type = (LevelPassCond)CoreStaticData.GetInstance().LevelPassReqDic[index].type;
            // Only the thief-count and customer-leave conditions get a banner; every other type
            // falls through and hides it.
            if (type == LevelPassCond.ThiefCount || type == LevelPassCond.CustomerLeave)
            {
                UITool.SetGameObjectActive(tranLevelPassReq, true);
                if (type == LevelPassCond.CustomerLeave)
                {
                    levelPassReqItem.SetContent("customerLeave");
                }
                else if (type == LevelPassCond.ThiefCount)
                {
                    levelPassReqItem.SetContent("foodToThief");
                }
                // Clears any fail state left from an earlier battle; the return skips the hide at
                // the end.
                levelPassReqItem.SetFail(false);
                return;
            }
        }
        UITool.SetGameObjectActive(tranLevelPassReq, false);
    }

    public void SetLevelPassReqFail()
    {
        // The fail mark stays until the next OnShow, when InitLevelPassReqItem resets it.
        levelPassReqItem.SetFail(true);
    }
}
