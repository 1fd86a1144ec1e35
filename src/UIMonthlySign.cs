/*
 * Runs the monthly card sign-in panel. A horizontal strip of signItems holds one item per day
 * index since purchase, and the player scrolls it with the arrow buttons or by dragging. On show,
 * the panel picks today's item from BuyTime and the network time, centres the strip on it, and
 * labels each item as signed, signable today, expired or still ahead. The strip's x position
 * decides which item is current and how each is scaled. Buttons, drags and the snap tween
 * therefore all move transigns.anchoredPosition3D and then rescale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMonthlySign : UICtrlBase
{
    public Button btnBack;
    public Button btnClose;
    public Button btnLeft;
    public Button btnRight;
    public RectTransform transigns;

    /// <summary>
    /// Index of the highlighted item. It survives between shows, which is why InitView clears the
    /// old highlight before choosing a new one.
    /// </summary>
    private int currIndex;

    /// <summary>
    /// Drag limits for the strip's x position, set in InitView.
    /// </summary>
    private int leftPos;
    private int rightPos;
    private float lastTouchX;
    private float currTOuchX;

    public List<AdItem> signItems = new List<AdItem>();
    /// <summary>
    /// Distance between neighbouring items along x. Item i is centred when the strip sits at -i
    /// times this value.
    /// </summary>
    private int signItemDis = 290;
    private Vector3 tempPos = Vector3.zero;
    /// <summary>
    /// _tempScale1 is the scale of items at least half a spacing from the centre. _tempScale2 is
    /// reused as scratch space for the shrink amount.
    /// </summary>
    private Vector3 _tempScale1 = new Vector3(0.8f, 0.8f, 0.8f);
    private Vector3 _tempScale2 = Vector3.one;

    public override void InitUI()
    {
        thisUIType = UICtrlType.MonthlySign;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnBack, delegate
        {
            Back();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose, delegate
        {
            Close();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnLeft, delegate
        {
            Left();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnRight, delegate
        {
            Right();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
      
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
        // Both arrows move one step within 0 to Count-1 and animate the strip to the new item.
        if (currIndex > 0)
        {
            ChangeCurr(currIndex - 1);
            SetsignPosByIndex(true);
        }
    }

    private void Right()
    {
        if (currIndex < signItems.Count - 1)
        {
            ChangeCurr(currIndex + 1);
            SetsignPosByIndex(true);
        }
    }

    private void InitView()
    {
        leftPos = 100;
        // With 7 items, rightPos is -(290*6)-100 = -1840. A drag may therefore pull the strip 100
        // past the first or last centred position, and the release snaps it back.
        rightPos = -(signItemDis * (signItems.Count - 1)) - 100;
        // Clears the highlight left from the last time the panel was shown.
        if (currIndex != 0)
        {
            signItems[currIndex].SetCurr(false);
        }

        // The day index since purchase minus one gives the item for today. It is clamped at 0 so
        // the first days start at the first item, and at the last item for the days after it.
        if (TimeTool.GetDelDayIndex(SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime, SingleInstance<CoreData>.GetInstance().CurrNetTime.Date) - 1 <= 0)
        {
            currIndex = 0;
        }
        else
        {
            currIndex = Mathf.Min(TimeTool.GetDelDayIndex(SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime, SingleInstance<CoreData>.GetInstance().CurrNetTime.Date) - 1, signItems.Count - 1);
        }

        // The strip is placed without animation, then the items are labelled. InitSignItem sets
        // the highlight on every item again.
        SetsignPosByIndex();
        InitSignItem();
    }

    public void InitSignItem()
    {
        for (int i = 0; i < signItems.Count; i++)
        {
            // A copy of i for the closure. A for-loop variable is shared by all iterations, so the
            // delegates would otherwise all see its final value.
            int tempIndex = i;
            signItems[tempIndex].SetBtnShow(false, false);
            signItems[tempIndex].SetCurr(tempIndex == currIndex);

            // The cases are tested in order. An index in CurrSignInIndex counts as signed even on
            // today's day. Today's item gets a handler, the cash icon and its button only when
            // BuyGoodInfoDataManager.CanSign. Earlier unsigned items get the expired text, and
            // later items keep the sign text with no handler.
            if (SingleInstance<BuyGoodInfoData>.GetInstance().CurrSignInIndex.Contains(tempIndex))
            {
                UITool.ResetBtnEvent(signItems[tempIndex].btnWatchAd, null);
                signItems[tempIndex].SetText("已签到");
            }
            else if (tempIndex == TimeTool.GetDelDayIndex(SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime, SingleInstance<CoreData>.GetInstance().CurrNetTime.Date) - 1)
            {
                if (SingleInstance<BuyGoodInfoDataManager>.GetInstance().CanSign)
                {
                    UITool.ResetBtnEvent(signItems[tempIndex].btnWatchAd, delegate
                    {
                        SignIn(tempIndex);
                        SoundManager.GetInstance().PlayBtnSound();
                    });

                    signItems[tempIndex].SetText("签到");
                    signItems[tempIndex].SetReward(UITool.GetRewardIcon(RewardType.Cash));
                    signItems[tempIndex].SetBtnShow(true, false);
                }
                else
                {
                    UITool.ResetBtnEvent(signItems[tempIndex].btnWatchAd, null);
                    signItems[tempIndex].SetText("签到");
                }
            }
            else if(tempIndex < TimeTool.GetDelDayIndex(SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime, SingleInstance<CoreData>.GetInstance().CurrNetTime.Date) - 1 && !SingleInstance<BuyGoodInfoData>.GetInstance().CurrSignInIndex.Contains(tempIndex))
            {
                UITool.ResetBtnEvent(signItems[tempIndex].btnWatchAd, null);
                signItems[tempIndex].SetText("已过期");
            }
            else
            {
                UITool.ResetBtnEvent(signItems[tempIndex].btnWatchAd, null);
                signItems[tempIndex].SetText("签到");
            }

            // Every item gets the same icon, whatever its state.
            signItems[tempIndex].SetIcon("cash2");
        }
    }

    public void SignIn(int index)
    {
        // After the manager's SignIn, only the tapped item is switched to the signed text and
        // loses its handler; the other items are not rebuilt.
        SingleInstance<BuyGoodInfoDataManager>.GetInstance().SignIn(index);
        UITool.ResetBtnEvent(signItems[index].btnWatchAd, null);
        signItems[index].SetText("已签到");
    }

    private void ChangeCurr(int index)
    {
        // A repeated index is ignored, so the current item is not unhighlighted and then
        // highlighted again.
        if (currIndex == index)
        {
            return;
        }

        signItems[currIndex].SetCurr(false);
        currIndex = index;
        signItems[currIndex].SetCurr(true);
    }

    private void SetsignPosByIndex(bool needMove = false)
    {
        // For currIndex 3, this gives x = -870, which centres item 3.
        tempPos.x = -(currIndex * signItemDis);
        if (needMove)
        {
            // DOTween moves x over 0.1 seconds and rescales on each update, so the sizes follow
            // the motion.
            transigns.DOAnchorPosX(tempPos.x, 0.1f).OnUpdate(() =>
            {
                SetsignItemsScale();
            });
        }
        else
        {
            transigns.anchoredPosition3D = tempPos;
            SetsignItemsScale();
        }
    }

    private void SetsignItemsScale()
    {
        int _half = (int)(signItemDis * 0.5f);
        for (int i = 0; i < signItems.Count; i++)
        {
            // _pos is item i's distance from the centre. With the strip at -290, item 1 is 0 away
            // and item 0 is 290 away.
            int _pos = (int)(i * signItemDis + transigns.anchoredPosition3D.x);
            if (_pos < 0)
            {
                _pos = -_pos;
            }
            if (_pos < _half)
            {
                // Inside half a spacing (145), the scale falls linearly from 1 at the centre
                // towards 0.8. At 72 units away it is 1 - 0.2*72/145, about 0.90. Further out it
                // stays at 0.8.
                float percentage = 0.2f * _pos / _half;
                _tempScale2.x = percentage;
                _tempScale2.y = percentage;
                _tempScale2.z = percentage;
                signItems[i].transform.localScale = Vector3.one - _tempScale2;
            }
            else
            {
                signItems[i].transform.localScale = _tempScale1;
            }
        }
    }

    private void CheckIndex()
    {
        int index = 0;
        // offset is how far the strip has moved past the halfway point to item 1. The index rounds
        // offset/290 up, so an item becomes current once the strip passes halfway to it. For
        // example, x = -300 gives offset 155 and index 1, and x = -145 gives offset 0 and index 0.
        float offset = -transigns.anchoredPosition3D.x - signItemDis * 0.5f;
        if (offset > 0)
        {
            // The cast applies to offset before the division, so this is integer division, and the
            // remainder test below rounds the result up.
            index += (int)offset / signItemDis;
            if (offset % signItemDis > 0)
            {
                index++;
            }
        }

        ChangeCurr(index);
    }

    private void CheckInput()
    {
        // Only these three event types are acted on. A press records the starting x, each drag
        // moves the strip by the change since the last event, and the release animates to the item
        // at currIndex.
        if (Event.current.type == EventType.mouseDown)
        {
            lastTouchX = Event.current.mousePosition.x;
            currTOuchX = lastTouchX;
        }

        if (Event.current.type == EventType.mouseDrag)
        {
            currTOuchX = Event.current.mousePosition.x;
            OnDrag();
            lastTouchX = currTOuchX;

        }

        if (Event.current.type == EventType.mouseUp)
        {
            SetsignPosByIndex(true);
        }
    }

    private void OnDrag()
    {
        // The pointer's x change is added to the strip's position, and the result is clamped to
        // the range rightPos to leftPos before the current item and scales are updated.
        tempPos.x = transigns.anchoredPosition3D.x + (currTOuchX - lastTouchX);
        if (tempPos.x < rightPos)
        {
            tempPos.x = rightPos;
        }
        if (tempPos.x > leftPos)
        {
            tempPos.x = leftPos;
        }
        transigns.anchoredPosition3D = tempPos;
        CheckIndex();
        SetsignItemsScale();
    }

    private void OnGUI()
    {
        CheckInput();
    }




}
