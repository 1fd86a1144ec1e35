/*
 * Shows numbered sign-in cards on a strip that pages one card at a time with buttons or a long
 * swipe, and lights the button for the next reward that can be claimed. Each show resets paging to
 * the first card and rebuilds every card from the stored sign-in index, where -1 means nothing has
 * been claimed. A page turn moves the strip 340 units and swaps which card is enlarged. booIsNext
 * blocks further paging until the scale tween ends.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到界面。
/// </summary>
public class UISignIn : UICtrlBase
{
    #region 引用物体

    /// <summary>
    /// 签到项列表。
    /// </summary>
    public List<SignInItem> tranSignInItem;

    /// <summary>
    /// 签到项父脚本。
    /// </summary>
    public Transform tranItemParent;

    /// <summary>
    /// 返回按钮。
    /// </summary>
    public Button btnBack;

    #endregion

    /// <summary>
    /// 当前序列
    /// </summary>
    int currIndex;

    /// <summary>
    /// A copy of the stored sign-in index taken on show, or -1 when nothing has been claimed. Card
    /// handlers read it at click time.
    /// </summary>
    int currRewardNum;

    /// <summary>
    /// 左翻按钮
    /// </summary>
    public Button btnLeft;

    /// <summary>
    /// 右翻按钮
    /// </summary>
    public Button btnRight;

    /// <summary>
    /// 分页距离
    /// </summary>
    int pagingNum = 340;

    /// <summary>
    /// 汉字序列
    /// </summary>
    string[] strNumbs =
    {
        "一",
        "二",
        "三",
        "四",
        "五",
        "六",
        "七"
    };

    /// <summary>
    /// False while SetItemScale's tweens run, so paging requests in that window are dropped.
    /// </summary>
    bool booIsNext = true;

    /// <summary>
    /// Limits each swipe to one page turn. It is cleared on the first turn and set again on mouse
    /// release.
    /// </summary>
    bool checkIsOver = true;

    /// <summary>
    /// 当前值
    /// </summary>
    Vector2 first = Vector2.zero;

    /// <summary>
    /// 原值
    /// </summary>
    Vector2 second = Vector2.zero;

    public override void InitUI()
    {
        thisUIType = UICtrlType.SignIn;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnBack, () =>
        {
            Back();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnLeft, () =>
        {
            SignInPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnRight, () =>
        {
            SignInPaging(true);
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

    /// <summary>
    /// 初始化视图。
    /// </summary>
    private void InitView()
    {
        InitSignInData();
        InitSignInPanel();
    }

    /// <summary>
    /// 初始化数据。
    /// </summary>
    private void InitSignInData()
    {
        currIndex = 0;

        currRewardNum = SingleInstance<SignInData>.GetInstance().CurrSignInIndex;
    }

    /// <summary>
    /// 初始化签到面板信息。
    /// </summary>
    private void InitSignInPanel()
    {
        // Returns the strip to its first-card position, because paging moves it relative to
        // wherever it currently is.
        tranItemParent.localPosition = new Vector3(-140, 322, 0);

        //空数据，全部不可点击
        if (currRewardNum == -1)
        {
            // Starts at 1 because card 0 is left for CheckSingInIsOk to wire as the first claim.
            for (int i = 1; i < tranSignInItem.Count; i++)
            {
                tranSignInItem[i].btnThis.interactable = false;
                tranSignInItem[i].SetBtnState(true);
            }
        }
        else
        {
            //已点击的按钮文字为已领取

            for (int i = 0; i < currRewardNum + 1; i++)
            {
                // With currRewardNum 2, cards 0 to 2 show as claimed and cards 3 onward show as
                // locked.
                tranSignInItem[i].SetBtnState(false);
            }

            //之后的不可点击
            for (int i = currRewardNum + 1; i < tranSignInItem.Count; i++)
            {
                tranSignInItem[i].SetBtnState(true);
            }
        }

        for (int i = 0; i < tranSignInItem.Count; i++)
        {
            // strNumbs holds seven labels, so the list may contain at most seven cards.
            tranSignInItem[i].SetTopText(strNumbs[i]);
            // Only the current card is enlarged, as SetItemScale leaves it after paging.
            tranSignInItem[i].transform.localScale = i == currIndex ? new Vector3(1.1f, 1.2f, 1) : Vector3.one;
        }

        CheckSingInIsOk();
    }

    /// <summary>
    /// 签到。
    /// </summary>
    /// <param name="index">序列。</param>
    private void SignIn(int index)
    {
        // Marks the card as claimed locally, then asks the manager to record it. currRewardNum is
        // refreshed only on the next show.
        tranSignInItem[index].SetBtnState(false);

        SingleInstance<SignInDataManager>.GetInstance().SignIn();
    }

    /// <summary>
    /// 状态检查
    /// </summary>
    private void CheckSingInIsOk()
    {
        //当前没有获取
        if (currRewardNum == -1)
        {
            // The first branch wires card 0. Otherwise the next card is wired only if the network
            // date differs from the last sign-in date and a later card exists. For example, with
            // currRewardNum 2 and a last sign-in on an earlier day, card 3 is wired. On the same
            // day no card gets a handler.
            UITool.ResetBtnEvent(tranSignInItem[0].btnThis, () =>
            {
                SignIn(0);
                SoundManager.GetInstance().PlayBtnSound();
            });

            tranSignInItem[0].SetBtnText("领取");
        }
        //对应index
        else if (SingleInstance<CoreData>.GetInstance().CurrNetTime.Date != SingleInstance<SignInData>.GetInstance().LastTime.Date && currRewardNum < tranSignInItem.Count - 1)
        {
            //下一个按钮点亮
            tranSignInItem[currRewardNum + 1].btnThis.interactable = true;

            //领取
            UITool.ResetBtnEvent(tranSignInItem[currRewardNum + 1].btnThis, () =>
            {

                // Reads the field at click time. It changes only on show, so it still names the
                // card this handler is on.
                SignIn(currRewardNum + 1);
                SoundManager.GetInstance().PlayBtnSound();
            });

            //文本改成领取
            tranSignInItem[currRewardNum + 1].SetBtnText("领取");
        }
    }

    /// <summary>
    /// 后退。
    /// </summary>
    private void Back()
    {
        UICenter.instance.HideUI(UICtrlType.SignIn);
    }

    /// <summary>
    /// 分页操作。
    /// </summary>
    /// <param name="nextORprevious">是否向下一页(true),是否是上一页(false)</param>
    private void SignInPaging(bool nextORprevious)
    {
        if (booIsNext)
        {
            //判断当前图标索引和图标数量
            if (nextORprevious)
            {

                // Past the last card the request is ignored and booIsNext stays true.
                if (currIndex < tranSignInItem.Count - 1)
                {

                    currIndex++;
                    // The target is computed from the current x, so each step is one 340-unit
                    // page. From -140, the first next page aims at -480.
                    tranItemParent.DOLocalMoveX(-pagingNum + tranItemParent.localPosition.x, 0.5f,false);

                    SetItemScale(currIndex - 1);
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (currIndex > 0)
                {
                    currIndex--;

                    tranItemParent.DOLocalMoveX(pagingNum + tranItemParent.localPosition.x, 0.5f,false);
                    SetItemScale(currIndex + 1);
                }
            }

        }
    }

    private void SetItemScale(int lastIndex)
    {
        booIsNext = false;

        // Only the shrink tween's completion re-enables paging, so both tweens share its 0.5 s
        // window.
        tranSignInItem[currIndex].transform.DOScale(new Vector3(1.1f, 1.2f, 1), 0.5f);

        tranSignInItem[lastIndex].transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
        {
            booIsNext = true;
        });
    }

    private void OnGUI()
    {
        CheckInput();
    }

    private void CheckInput()
    {
        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }

        if (Event.current.type == EventType.MouseDrag)
        {

            second = Event.current.mousePosition;

            if (checkIsOver)
            {
                int SignDistance = 400;//滑动距离

                // Distance is measured from the press point in GUI coordinates. A drag of more
                // than 400 left pages forward, and more than 400 right pages back.
                if (first.x - second.x > SignDistance)
                {
                    SignInPaging(true);

                    // Set even when SignInPaging ignored the request, so that swipe is spent until
                    // release.
                    checkIsOver = false;
                }

                if (first.x - second.x < -SignDistance)
                {
                    SignInPaging(false);

                    checkIsOver = false;
                }
            }

        }

        if (Event.current.type == EventType.MouseUp)
        {
            checkIsOver = true;
        }

    }
}
