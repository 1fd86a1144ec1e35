/*
 * Runs a horizontally scrolling carousel of ad reward slots. It is moved with the arrow buttons or
 * by dragging, and it marks the current slot by highlighting it and by scaling each slot by its
 * distance from centre. Position and selection are tied by x = -currIndex * adItemDis on tranAds:
 * the buttons change currIndex and then tween to it, while drags move tranAds and derive currIndex
 * back through CheckIndex. Each slot's button state comes from AdData.RewardAdIndex, so rewards
 * are claimed in order. While the panel is shown, AdDataManager reports ad outcomes to
 * OnWatchResult, which either grants the reward and advances the index or shows the not-ready
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIAd : UICtrlBase
{
    public Button btnBack;
    public Button btnClose;
    public Button btnLeft;
    public Button btnRight;
    public RectTransform tranAds;
    public Transform tranNotReady;
    public Button btnNotReady;


    /// <summary>
    /// Slots in display order. Slot i sits i*adItemDis units right of slot 0 inside tranAds. Each
    /// slot index also reads adReward[i], so this list must not hold more entries than adReward.
    /// </summary>
    public List<AdItem> adItems = new List<AdItem>();
    private int currIndex;
    private int adItemDis = 290;
    /// <summary>
    /// Drag bounds for tranAds' x, set in InitView, allowing 100 units of overscroll past the first
    /// slot and past the last. With 3 slots, rightPos is -290*2-100 = -680.
    /// </summary>
    private int leftPos;
    private int rightPos;

    /// <summary>
    /// Reward ids per slot, used as keys into CoreStaticData.RewardDic; slot i grants adReward[i].
    /// </summary>
    private int[] adReward = new int[] { 51, 88, 53 };

    //拖拽
    private float lastTouchX;
    private float currTOuchX;

    /// <summary>
    /// Scratch position shared by SetAdPosByIndex and OnDrag. Only x is ever written, so tranAds' y
    /// and z are set to 0 whenever it is applied.
    /// </summary>
    private Vector3 tempPos = Vector3.zero;
    /// <summary>
    /// Fixed scale for slots more than half a spacing from centre; _tempScale2 below is only reused
    /// as a scratch vector in SetAdItemsScale.
    /// </summary>
    private Vector3 _tempScale1 = new Vector3(0.8f, 0.8f, 0.8f);
    private Vector3 _tempScale2 = Vector3.one;

    public override void InitUI()
    {
        thisUIType = UICtrlType.Ad;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnBack, delegate () { this.Back(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnClose, delegate () { this.Close(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnLeft, delegate () { this.Left(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnRight, delegate () { this.Right(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnNotReady, delegate () { this.ShowAdNotReady(false); });
    }

    public override void OnShow()
    {
        base.OnShow();
        this.InitView();
        // Registers OnWatchResult for ad outcomes only while the panel is visible; OnHide passes
        // the same delegate with false.
        SingleInstance<AdDataManager>.GetInstance().SetOnWatchResult(OnWatchResult, true);
    }

    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<AdDataManager>.GetInstance().SetOnWatchResult(OnWatchResult, false);
    }

    private void Back()
    {
        UICenter.instance.HideUI(thisUIType);
    }

    private void Close()
    {
        UICenter.instance.HideUI(thisUIType);
    }

    private void Left()
    {
        if (currIndex > 0)
        {
            ChangeCurr(currIndex - 1);
            SetAdPosByIndex(true);
        }
    }

    private void Right()
    {
        if (currIndex < adItems.Count - 1)
        {
            ChangeCurr(currIndex + 1);
            SetAdPosByIndex(true);
        }
    }

    private void InitView()
    {
        leftPos = 100;
        rightPos = -adItemDis * (adItems.Count - 1) - 100;
        // The old slot's highlight must be cleared here, because assigning currIndex directly
        // bypasses ChangeCurr, which would otherwise do it.
        if (currIndex != 0)
        {
            adItems[currIndex].SetCurr(false);
        }
        currIndex = 0;
        // Snaps without a tween, so the carousel opens on slot 0 already at full scale.
        SetAdPosByIndex(false);
        InitAdItem();
        this.ShowAdNotReady(false);
    }


    private void ShowAdNotReady(bool value)
    {
        UITool.SetGameObjectActive(tranNotReady, value);
    }

    private void SetAdPosByIndex(bool needMove = false)
    {
        // Slot 0 is centred at x = 0; slot 2 at x = -580.
        tempPos.x = -(currIndex * adItemDis);
        if (needMove)
        {
            // Tweens over 0.1 s and recomputes slot scales on every tween update, so the zoom
            // follows the motion.
            tranAds.DOAnchorPosX(tempPos.x, 0.1f).OnUpdate(delegate () { this.SetAdItemsScale(); });
        }
        else
        {
            tranAds.anchoredPosition3D = tempPos;
            SetAdItemsScale();
        }
    }

    private void InitAdItem()
    {
        for (int i = 0; i < adItems.Count; i++)
        {
            // Per-iteration copy, so each button delegate captures its own index rather than the
            // shared loop variable.
            int tempIndex = i;
            adItems[tempIndex].SetBtnShow(tempIndex == SingleInstance<AdData>.GetInstance().RewardAdIndex, true);
            adItems[tempIndex].SetCurr(tempIndex == currIndex);
            RewardType rewardType = (RewardType)SingleInstance<CoreStaticData>.GetInstance().RewardDic[adReward[tempIndex]].rewardType;
            // Slots before RewardAdIndex are shown as claimed with no handler. The slot equal to
            // it gets the only live watch button and its reward icon. Later slots stay locked with
            // no handler.
            if (tempIndex < SingleInstance<AdData>.GetInstance().RewardAdIndex)
            {
                UITool.ResetBtnEvent(adItems[tempIndex].btnWatchAd, null);
                adItems[tempIndex].SetText("已领取");
            }
            else if (tempIndex == SingleInstance<AdData>.GetInstance().RewardAdIndex)
            {
                UITool.ResetBtnEvent(adItems[tempIndex].btnWatchAd, delegate () { WatchAd(tempIndex); SoundManager.GetInstance().PlayBtnSound(); });
                adItems[tempIndex].SetText("观看领取");
                adItems[tempIndex].SetReward(UITool.GetRewardIcon(rewardType));
            }
            else
            {
                UITool.ResetBtnEvent(adItems[tempIndex].btnWatchAd, null);
                adItems[tempIndex].SetText("观看");
            }
        }
    }

    private void CheckIndex()
    {
        int tempIndex = 0;
        // Chooses the slot whose centre is nearest, switching once the container passes half a
        // spacing (145) beyond a slot. For example, x = -400 gives 400-145 = 255, and 255/290 = 0
        // with remainder 255, so index 1. Any x at or above -145 gives index 0.
        float tempPos = -tranAds.anchoredPosition3D.x - adItemDis * 0.5f;
        if (tempPos > 0)
        {
            tempIndex += (int)tempPos / adItemDis;
            if (tempPos % adItemDis > 0)
            {
                tempIndex ++;
            }
        }
        ChangeCurr(tempIndex);
    }

    private void ChangeCurr(int index)
    {
        // Same index: nothing to toggle, so the slot is not unhighlighted and rehighlighted.
        if (currIndex == index)
        {
            return;
        }
        adItems[currIndex].SetCurr(false);
        currIndex = index;
        adItems[currIndex].SetCurr(true);
    }

    private void WatchAd(int index)
    {
        // Only the slot matching the current RewardAdIndex may start an ad; other indices are
        // ignored.
        if (SingleInstance<AdData>.GetInstance().RewardAdIndex == index)
        {
            SingleInstance<AdDataManager>.GetInstance().WatchAd();
        }
    }

    private void OnWatchResult(bool value)
    {
        if (value)
        {
            // The reward id is read before the index advances; reading it afterwards would return
            // the next slot's reward.
            int rewardId = adReward[SingleInstance<AdData>.GetInstance().RewardAdIndex];
            SingleInstance<AdData>.GetInstance().SetRewardAdIndex(SingleInstance<AdData>.GetInstance().RewardAdIndex + 1);
            SingleInstance<PlayerDataManager>.GetInstance().GetReward(rewardId, CashFrom.Ad);
            UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(new int[] { rewardId }));
            // Rebuilding marks this slot claimed and moves the live button to the next slot.
            InitAdItem();
        }
        else
        {
            // A false result shows the not-ready panel, which btnNotReady hides again.
            this.ShowAdNotReady(true);
        }
    }

    private void SetAdItemsScale()
    {
        // Scale falls linearly from 1 at centre to 0.8 at half a spacing, then stays at 0.8. A
        // slot 72 units off centre gets 1 - 0.2*72/145 ≈ 0.90.
        float tempDis = adItemDis * 0.5f;
        for (int i = 0; i < adItems.Count; i++)
        {
            // Distance of slot i from the viewport centre, truncated to int and then made
            // positive.
            int tempPosX = (int)(i * adItemDis + tranAds.anchoredPosition3D.x);
            if (tempPosX < 0)
            {
                tempPosX = -tempPosX;
            }
            if (tempPosX < tempDis)
            {
                float scale = 0.2f * tempPosX / tempDis;
                _tempScale2.x = scale;
                _tempScale2.y = scale;
                _tempScale2.z = scale;
                adItems[i].transform.localScale = Vector3.one - _tempScale2;
            }
            else
            {
                adItems[i].transform.localScale = _tempScale1;
            }
        }
    }

    #region 触摸操作
    private void CheckInput()
    {
        // Runs from OnGUI, so it sees each IMGUI event. A press records the start x, each drag
        // applies only the movement since the previous drag event, and release tweens to the slot
        // CheckIndex picked during the drag.
        if(Event.current.type == EventType.MouseDown)
        {
            lastTouchX = Event.current.mousePosition.x;
            currTOuchX = lastTouchX;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            currTOuchX = Event.current.mousePosition.x;
            OnDrag();
            // Updated after OnDrag, so the next drag event moves by its own increment rather than
            // the total since the press.
            lastTouchX = currTOuchX;
        }
        if (Event.current.type == EventType.MouseUp)
        {
            SetAdPosByIndex(true);
        }
    }

    private void OnDrag()
    {
        tempPos.x = tranAds.anchoredPosition3D.x + currTOuchX - lastTouchX;
        // Clamped to the drag bounds. With tranAds at 50 and a drag of +80, the result of 130 is
        // held at leftPos 100.
        if (tempPos.x < rightPos)
        {
            tempPos.x = rightPos;
        }
        if (tempPos.x > leftPos)
        {
            tempPos.x = leftPos;
        }
        tranAds.anchoredPosition3D = tempPos;
        // Highlight and scale follow the drag live; the snap to a slot waits for MouseUp.
        CheckIndex();
        SetAdItemsScale();
    }
    #endregion

    private void OnGUI()
    {
        CheckInput();
    }


}
