/*
 * Shows a horizontal strip of sign-in cards that the player pages with buttons or by dragging, and
 * wires the claim button on the one card that can be signed today. On show, InitView snaps the
 * strip to the stored sign-in index without animation. InitSignInItem then sets each card's
 * highlight, text, handler and icon, and the panel listens for sign-in results so it can rebuild
 * the cards. While the player drags, currIndex follows the nearest card, and on release the strip
 * tweens onto that card. Every position change rescales the cards so the centred one is largest.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到界面。
/// </summary>
public class UISign : UICtrlBase
{
    #region 引用物体

    /// <summary>
    /// 返回。
    /// </summary>
    public Button btnBack;

    /// <summary>
    /// 关闭。
    /// </summary>
    public Button btnClose;

    /// <summary>
    /// 左按钮。
    /// </summary>
    public Button btnLeft;

    /// <summary>
    /// 右按钮。
    /// </summary>
    public Button btnRight;

    /// <summary>
    /// signItems的父亲。
    /// </summary>
    public RectTransform transigns;

    /// <summary>
    /// 签到项数据。
    /// </summary>
    public List<AdItem> signItems = new List<AdItem>();

    #endregion

    /// <summary>
    /// 当前序列。
    /// </summary>
    private int currIndex;

    /// <summary>
    /// 左边界。
    /// </summary>
    private int leftPos;

    /// <summary>
    /// 右边界。
    /// </summary>
    private int rightPos;

    /// <summary>
    /// 上一次滑动坐标。
    /// </summary>
    private float lastTouchX;

    /// <summary>
    /// 当前滑动坐标。
    /// </summary>
    private float currTOuchX;

    /// <summary>
    /// 签到项间距。
    /// </summary>
    private int signItemDis = 290;

    /// <summary>
    /// 临时位置。
    /// </summary>
    private Vector3 tempPos = Vector3.zero;
    /// <summary>
    /// 临时缩放。0.8
    /// </summary>
    private Vector3 _tempScale1 = new Vector3(0.8f, 0.8f, 0.8f);
    /// <summary>
    /// 临时缩放。1
    /// </summary>
    private Vector3 _tempScale2 = Vector3.one;

    public override void InitUI()
    {
        thisUIType = UICtrlType.Sign;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnBack, () =>
        {
            Back();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnClose, () =>
        {
            Close();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnLeft, () =>
        {
            Left();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnRight, () =>
        {
            Right();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    /// <summary>
    /// InitView runs before the subscription. OnHide passes false with the same OnSignResult
    /// delegate, so a hidden panel stops rebuilding its cards.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        InitView();
        SingleInstance<SignInDataManager>.GetInstance().SetOnSignInResult(OnSignResult, true);
    }

    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<SignInDataManager>.GetInstance().SetOnSignInResult(OnSignResult, false);
    }

    /// <summary>
    /// 后退。
    /// </summary>
    private void Back()
    {
        UICenter.instance.HideUI(thisUIType);
    }

    /// <summary>
    /// 关闭界面。
    /// </summary>
    private void Close()
    {
        UICenter.instance.HideUI(thisUIType);
    }

    /// <summary>
    /// 左边。
    /// </summary>
    private void Left()
    {
        // Does nothing on the first card. Otherwise the highlight moves back one card and the
        // strip tweens there.
        if (currIndex > 0)
        {
            ChangeCurr(currIndex - 1);
            SetsignPosByIndex(true);
        }
    }

    /// <summary>
    /// 右边。
    /// </summary>
    private void Right()
    {
        if (currIndex < signItems.Count - 1)
        {
            ChangeCurr(currIndex + 1);
            SetsignPosByIndex(true);
        }
    }

    /// <summary>
    /// 初始化视图。
    /// </summary>
    private void InitView()
    {
        // These are the drag limits in anchored x: 100 units past the first card (x = 0) or past
        // the last card (x = -290 × (count - 1)). With seven cards, rightPos is -1840.
        leftPos = 100;
        rightPos = -signItemDis* (signItems.Count - 1) - 100;
        // Clears the highlight left by the previous show before currIndex is replaced.
        // InitSignInItem later resets every card's highlight from the new index anyway.
        if (currIndex != 0)
        {
            signItems[currIndex].SetCurr(false);
        }
        currIndex = SingleInstance<SignInData>.GetInstance().CurrSignInIndex;
        // The stored index is capped at 6, so a stored 9 centres card 6. InitSignInItem still
        // compares cards against the uncapped stored index for text and buttons.
        if (currIndex>6)
        {
            currIndex = 6;
        }

        SetsignPosByIndex();
        InitSignInItem();
    }

    /// <summary>
    /// 设置记录位置。
    /// </summary>
    /// <param name="needMove">是否需要移动。</param>
    private void SetsignPosByIndex(bool needMove = false)
    {
        // Card i is centred when the strip's anchored x is -i × 290, so for currIndex 3 that is
        // -870.
        tempPos.x = -(currIndex * signItemDis);
        if (needMove)
        {
            // The scales are recomputed on every update of the 0.1 s tween, so the cards resize
            // smoothly as the strip moves.
            transigns.DOAnchorPosX(tempPos.x, 0.1F).OnUpdate(() =>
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

    /// <summary>
    /// 初始化签到项。
    /// </summary>
    private void InitSignInItem()
    {
        for (int i = 0; i < signItems.Count; i++)
        {
            // Copied on each pass because the sign-in lambda below captures it. Capturing i would
            // give every handler the loop's final value.
            var _index = i;

            //更新按钮是否可以显示，是否是当前项。
            signItems[_index].SetBtnShow(SingleInstance<SignInDataManager>.GetInstance().CanSign && _index == SingleInstance<SignInData>.GetInstance().CurrSignInIndex, false);
            // The highlight uses the possibly capped currIndex, while button visibility above uses
            // the stored index.
            signItems[_index].SetCurr(_index == currIndex);

            //奖励数据
            var currRewardData = SingleInstance<CoreStaticData>.GetInstance().RewardDic[SingleInstance<SignInDataManager>.GetInstance().signReward[_index][0]];
            //类型
            RewardType rewardType = (RewardType)currRewardData.rewardType;
            
            //更新按钮文本。
            //已签到
            if (_index < SingleInstance<SignInData>.GetInstance().CurrSignInIndex)
            {
                UITool.ResetBtnEvent(signItems[_index].btnWatchAd, null);

                signItems[_index].SetText("已签到");
            }
            //当前序列并且可以签到
            else if (_index == SingleInstance<SignInData>.GetInstance().CurrSignInIndex)
            {
                // Only the card at the stored index can be claimed, and only while CanSign is
                // true. Otherwise it gets no handler and blank text, as later cards do.
                if (SingleInstance<SignInDataManager>.GetInstance().CanSign)
                {
                    UITool.ResetBtnEvent(signItems[_index].btnWatchAd, () =>
                    {
                        // SignIn re-checks the stored index at click time, so a handler left over
                        // from an earlier build does nothing once that index differs.
                        SignIn(_index);
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    signItems[_index].SetText("签到");
                    signItems[_index].SetReward(UITool.GetRewardIcon(rewardType));
                }

                else
                {
                    UITool.ResetBtnEvent(signItems[_index].btnWatchAd, null);
                    signItems[_index].SetText(string.Empty);
                }
            }

            //未签到
            else
            {
                UITool.ResetBtnEvent(signItems[_index].btnWatchAd, null);
                signItems[_index].SetText(string.Empty);
            }

            //更新图标。
            if (rewardType == RewardType.Cash)
            {
                signItems[_index].SetIcon("cash2");
            }
            else if (rewardType == RewardType.Decoration)
            {
                signItems[_index].SetIcon("levelReward");
            }
            else if (rewardType == RewardType.Power)
            {
                signItems[_index].SetIcon("power2");
            }
            else if (rewardType == RewardType.Coin)
            {
                signItems[_index].SetIcon("coin2");
            }
        }
    }

    /// <summary>
    /// 检验序列。
    /// </summary>
    private void CheckIndex()
    {
        int index = 0;
        // Finds the card nearest the centre by rounding up the scroll distance minus half a gap.
        // For x = -400, posX is 255, and 255 / 290 is 0 with a remainder, giving index 1. For x =
        // -100, posX is negative and the index stays 0.
        float posX = -transigns.anchoredPosition3D.x - (signItemDis * 0.5F);
        if (posX > 0)
        {
            // The cast applies to posX before the division, so this is integer division, and the
            // remainder check turns it into a ceiling.
            index += (int)posX / signItemDis;
            if (posX % signItemDis> 0)
            {
                index++;
            }
        }
        ChangeCurr(index);
    }

    /// <summary>
    /// 改变序列。
    /// </summary>
    /// <param name="index"></param>
    private void ChangeCurr(int index)
    {
        // The index must lie within signItems. Left, Right and the clamped drag keep it there.
        if (currIndex == index)
        {
            return;
        }
        //改变原序列的状态。
        signItems[currIndex].SetCurr(false);
        currIndex = index;
        //改变现序列的状态。
        signItems[currIndex].SetCurr(true);
    }

    /// <summary>
    /// 签到。
    /// </summary>
    /// <param name="index">序列。</param>
    private void SignIn(int index)
    {
        //签到
        if (SingleInstance<SignInData>.GetInstance().CurrSignInIndex == index)
        {
            SingleInstance<SignInDataManager>.GetInstance().SignIn();
        }
    }

    /// <summary>
    /// 签到返回。
    /// </summary>
    /// <param name="value">是否签到。</param>
    private void OnSignResult(bool value)
    {
        // Only a successful result rebuilds the cards from the current stored index and CanSign.
        if (value)
        {
            InitSignInItem();
        }
    }

    /// <summary>
    /// 设置签到图标缩放。
    /// </summary>
    private void SetsignItemsScale()
    {
        // Scale falls linearly from 1 at the centre to 0.8 half a gap away, and is 0.8 beyond
        // that. An offset of 72 gives 1 - 0.2 × 72 / 145 ≈ 0.90.
        var dis = signItemDis * 0.5F;
        for (int i = 0; i < signItems.Count; i++)
        {
            int currDis = (int)(i * signItemDis + transigns.anchoredPosition3D.x);
            if (currDis < 0)
            {
                currDis = -currDis;
            }
            if (currDis < dis)
            {
                float currScale = 0.2F * currDis / dis;
                _tempScale2.x = currScale;
                _tempScale2.y = currScale;
                _tempScale2.z = currScale;
                signItems[i].transform.localScale = Vector3.one - _tempScale2;
            }
            else
            {
                signItems[i].transform.localScale = _tempScale1;
            }
        }
    }

    /// <summary>
    /// 检验输入
    /// </summary>
    private void CheckInput()
    {
        // These are IMGUI events, so presses anywhere on screen are handled while this component
        // is enabled.
        if (Event.current.type == EventType.MouseDown)
        {
            lastTouchX = Event.current.mousePosition.x;
            currTOuchX = lastTouchX;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            currTOuchX = Event.current.mousePosition.x;
            OnDrag();
            // lastTouchX advances after each move, so OnDrag adds only the new movement.
            lastTouchX = currTOuchX;
        }
        if (Event.current.type == EventType.MouseUp)
        {
            SetsignPosByIndex(true);
        }
    }

    /// <summary>
    /// 拖拽
    /// </summary>
    private void OnDrag()
    {
        // Applies the pointer's x movement directly, then clamps it between rightPos and leftPos.
        tempPos.x = transigns.anchoredPosition3D.x + currTOuchX - lastTouchX;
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
