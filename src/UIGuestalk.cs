/*
 * Runs one chapter's scripted conversation between the player and a customer, drawn from the chat
 * entries the chapter's content range points to. After the masks slide in, ShowChat shows one
 * entry at a time. It sets the speaker name and highlights or greys the portrait. Plain lines are
 * typed out by TxtEffect, and choice lines become option buttons. Next moves to the following
 * entry only once typing or a choice has set canNext. Each confirmed choice adds to totalRelation,
 * and a bar animation shows the gain. HideUI closes the screen, then applies the sum to the
 * customer, shows their next chapter and runs the caller's onComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;
using UnityEngine.Events;
using System;

public class UIGuestalk : UICtrlBase
{
    /// <summary>
    /// Set from thisUIData on every OnShow; it supplies the chapter id, the customer id, whether
    /// relation is applied, and the completion callback.
    /// </summary>
    private UIDataChapter chapterData;

    public Transform tranTopMask;
    public Transform tranBottomMask;
    public Transform bg;
    public Transform info;
    public Transform role;

    public Text txtChat;
    public Text txtNameRole;
    public Text txtNameSelf;
    public Transform tranNameRole;
    public Transform tranNameSelf;

    public Button btnNext;
    public Image imgCustomer;
    public Image imgSelf;

    public Transform tranNormalChat;
    public Transform tranSelectChat;
    /// <summary>
    /// The option slots are fixed in number, so a choice line with more options than slots shows
    /// only the first options that fit.
    /// </summary>
    public List<ChatSelectItem> chatSelectItems = new List<ChatSelectItem>();

    public Transform tranRelation;
    public Text txtRelation;
    public Image imgBar;

    /// <summary>
    /// currChatIndex is an offset from the chapter's first chat id; maxChatIndex is the last
    /// offset, so the chapter has maxChatIndex + 1 entries.
    /// </summary>
    private int currChatIndex = 0;
    private int maxChatIndex = 0;

    private bool lastChatIsSelect = false;
    /// <summary>
    /// These two lists run in parallel: selectChat[i] is the option text and selectRelation[i] is
    /// the relation it grants.
    /// </summary>
    private List<string> selectChat = new List<string>();
    private List<int> selectRelation = new List<int>();
    private int currChatSelectIndex = 0;
    /// <summary>
    /// Holds the relation from choices confirmed during this showing; it is applied to the customer
    /// only in HideUI.
    /// </summary>
    private int totalRelation = 0;

    /// <summary>
    /// False while text is typing or a choice is waiting, so the next button does nothing until
    /// TxtEffect ends or an option is confirmed.
    /// </summary>
    private bool canNext = false;

    /// <summary>
    /// True during the delayed close after a final choice, so more taps cannot advance or close the
    /// screen twice.
    /// </summary>
    private bool inHide = false;
    #region 固定流程

    public override void InitUI()
    {
        thisUICanvasType = UICanvasType.Cover;
        thisUIType = UICtrlType.GuestTalk;
        base.InitUI();

        // Every press plays the button sound, even when Next ignores the press.
        UITool.ResetBtnEvent(btnNext, () =>
        {
            Next();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();

        // The per-show state is reset after the mask animation starts, so a screen reopened after
        // a delayed close accepts input again.
        chapterData = thisUIData as UIDataChapter;

        MoveMask();
        InitView();

        inHide = false;
    }

    public override void OnHide()
    {
        base.OnHide();
    }
    #endregion

    private void InitView()
    {
        totalRelation = 0;

        currChatIndex = 0;
        // Both content ends are inclusive chat ids; for example content {100, 104} gives
        // maxChatIndex 4 and five entries, 100 to 104.
        maxChatIndex = SingleInstance<CoreStaticData>.GetInstance().ChapterDic[chapterData.chapterId].content[1] - SingleInstance<CoreStaticData>.GetInstance().ChapterDic[chapterData.chapterId].content[0];
        
        ShowChat(false);
        // Runs after ShowChat, so when the opening line belongs to the player or is public, the
        // greyed portrait already shows the first customer who speaks later in the chapter; if no
        // customer speaks, the image is left unchanged.
        ShowFirstRole();
        UITool.SetGameObjectActive(tranRelation, false);
    }

    private void ShowFirstRole()
    {
        for (int i = 0; i <= maxChatIndex; i++)
        {
            int _currChatIndex = SingleInstance<CoreStaticData>.GetInstance().ChapterDic[chapterData.chapterId].content[0] + i;

            if (GetChatOwnerType(SingleInstance<CoreStaticData>.GetInstance().ChatDic[_currChatIndex].owner) == ChatOwnerType.Customer)
            {
                UITool.SetImg(imgCustomer, SingleInstance<ResourceManager>.GetInstance().GetSprite("customer" + SingleInstance<CoreStaticData>.GetInstance().ChatDic[_currChatIndex].owner, SpriteType.Npc), true);
                break;
            }
        }
    }

    private void ShowChat(bool needEffect)
    {
        // Converts the chapter offset to an absolute chat id; ShowFirstRole, ShowChat and the
        // label lookup all share this key.
        int _chatMsgIndex = SingleInstance<CoreStaticData>.GetInstance().ChapterDic[chapterData.chapterId].content[0] + currChatIndex;
        ChatOwnerType type = GetChatOwnerType(SingleInstance<CoreStaticData>.GetInstance().ChatDic[_chatMsgIndex].owner);
        if (type == ChatOwnerType.Self)
        {
            UITool.SetText(txtNameSelf, GetChatOwnerName(SingleInstance<CoreStaticData>.GetInstance().ChatDic[_chatMsgIndex].owner,type));
            UITool.SetGameObjectActive(tranNameSelf, true);
            UITool.SetGameObjectActive(tranNameRole, false);
        }
        else
        {
            UITool.SetText(txtNameRole, GetChatOwnerName(SingleInstance<CoreStaticData>.GetInstance().ChatDic[_chatMsgIndex].owner, type));
            UITool.SetGameObjectActive(tranNameSelf, false);
            UITool.SetGameObjectActive(tranNameRole, true);
        }
            
        switch (type)
        {
            case ChatOwnerType.Self:
                SetRole(imgCustomer, false, needEffect);
                break;
            case ChatOwnerType.Public:
                SetRole(imgCustomer, false, needEffect);
                break;
            case ChatOwnerType.Customer:
                SetRole(imgCustomer, true, needEffect);
                UITool.SetImg(imgCustomer, SingleInstance<ResourceManager>.GetInstance().GetSprite("customer" + SingleInstance<CoreStaticData>.GetInstance().ChatDic[_chatMsgIndex].owner, SpriteType.Npc), true);
                break;
            case ChatOwnerType.Other:
                SetRole(imgCustomer, true, needEffect);
                UITool.SetImg(imgCustomer, SingleInstance<ResourceManager>.GetInstance().GetSprite("unknowNpc", SpriteType.Npc), true);
                break;
        }
        
        // Cleared before the new text or options appear; TxtEffect or SelectChat sets it again.
        canNext = false;

        string _tmpStr = UITool.GetChatLabel(_chatMsgIndex);
        // A choice line is a "select" prefix followed by '|'-separated options, each given as
        // text#relation, so the part before the first '|' is skipped.
        if (_tmpStr.StartsWith("select"))
        {
            lastChatIsSelect = true;
            try
            {
                selectChat.Clear();
                selectRelation.Clear();
                string[] _selectArr = _tmpStr.Split('|');
                for (int i = 1; i < _selectArr.Length; i++)
                {
                    // An option with no '#' throws an out-of-range error and a non-integer
                    // relation throws a format error; either one falls through to the catch below.
                    string[] _relationArr = _selectArr[i].Split('#');
                    selectChat.Add(_relationArr[0]);
                    selectRelation.Add(int.Parse(_relationArr[1]));
                }
                ShowSelectTalk();
            }
            catch (Exception ex)
            {
                // On a parse error the raw label and the message are logged, and a fixed error
                // text is typed as a plain line, so the conversation can still go on.
                Debug.LogError("select chat err,value is :\n" + _tmpStr);
                Debug.LogError(ex.Message);
                ShowNormalChat("剧情文本格式错误");
            }
        }
        else
        {
            lastChatIsSelect = false;
            // lastChatIsSelect keeps only the type of the entry shown most recently, and Next
            // reads it at the end to choose whether to close at once or after a delay.
            ShowNormalChat(_tmpStr);
        }
    }

    private void ShowNormalChat(string content)
    {
        UITool.SetGameObjectActive(tranNormalChat, true);
        UITool.SetGameObjectActive(tranSelectChat, false);
        StartCoroutine(TxtEffect(content, txtChat));
    }

	/// <summary>
	/// UIGuestalk界面展示选项
	/// </summary>
    private void ShowSelectTalk()
    {
        // The first option starts highlighted, so one tap on it confirms it, while a tap on
        // another option only moves the highlight.
        currChatSelectIndex = 0;
        UITool.SetGameObjectActive(tranNormalChat, false);
        UITool.SetGameObjectActive(tranSelectChat, true);

        for (int i = 0; i < chatSelectItems.Count; i++)
        {
            if (i < selectChat.Count)
            {
                UITool.SetGameObjectActive(chatSelectItems[i], true);
                chatSelectItems[i].SetSelect(i == currChatSelectIndex);//是否高亮
                chatSelectItems[i].SetCotent(selectChat[i]);
                // The loop index is copied to a new variable so that each button's callback keeps
                // its own option number instead of the loop's last value.
                int tmpIndex = i;
				//按钮给值
                UITool.ResetBtnEvent(chatSelectItems[i].btnThis, () =>
                {
                    SelectChat(tmpIndex);
                });
            }
            else
            {
                UITool.SetGameObjectActive(chatSelectItems[i], false);
            }
        }
    }

    private void SelectChat(int index)
    {
        //已经选中当前列表，并且点击当前选项
        if (currChatSelectIndex == index)
        {
            for (int i = 0; i < chatSelectItems.Count; i++)
            {
                // All option callbacks are cleared so that no option can be confirmed twice or
                // added to totalRelation again while the screen moves on.
                UITool.ResetBtnEvent(chatSelectItems[i].btnThis, null);
            }
            // totalRelation is updated before the effect runs, because ShowReladtionEffect treats
            // stored relation plus totalRelation as the value after this gain.
            totalRelation += selectRelation[currChatSelectIndex];
            if (chapterData.needAddRelation && chapterData.customerId != -1)
            {
                ShowReladtionEffect(selectRelation[currChatSelectIndex]);
            }
            // The choice stands in for finished typing, so the Next call just below can advance or
            // close.
            canNext = true;
            Next();
        }
        else
        {
            chatSelectItems[currChatSelectIndex].SetSelect(false);
            currChatSelectIndex = index;
            chatSelectItems[currChatSelectIndex].SetSelect(true);
        }
    }

	/// <summary>
	/// (显示特效)对话选项显示好感度变更
	/// </summary>
	/// <param name="addRelation">添加的这次对话的好感度.</param>
    private void ShowReladtionEffect(int addRelation)
    {
        UITool.SetGameObjectActive(tranRelation, true);
        UITool.SetText(txtRelation, "+ " + addRelation.ToString());
        // The value after the gain is built from the stored relation plus every choice confirmed
        // so far in this showing, including this one.
        int _currRelation = SingleInstance<CustomerData>.GetInstance().GetCustomerState(chapterData.customerId).relation + totalRelation;
		//进度条
        float _startFill = 0f;
        float _endFill = 0f;
        bool _changeChapter = false;
        int[] _arr = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[chapterData.customerId].chapterNeed;
        // Takes the first chapter threshold at or above the new value; a value past the last
        // threshold leaves both fills at 0, and the bar animates to empty.
        for (int i = 0; i < _arr.Length; i++)
        {
            if (_currRelation <= _arr[i])
            {
                if (i > 0)
                {
                    // The fill is the share of the segment's width. Example: thresholds {10, 30},
                    // stored 8, gain 5 gives 13 in segment 1; start (8-10)/20 is negative, end
                    // (13-10)/20 = 0.15.
                    _startFill = ((float)(_currRelation - addRelation - _arr[i - 1])) / (float)(_arr[i] - _arr[i - 1]);
                    _endFill = ((float)(_currRelation - _arr[i - 1])) / (float)(_arr[i] - _arr[i - 1]);
                    // The gain crossed the previous threshold, so the new value is in a later
                    // segment than the old one.
                    if (_currRelation - addRelation < _arr[i - 1])
                    {
                        _changeChapter = true;
                    }
                }
                else
                {
                    // In the first segment the bar measures from 0; for example threshold 10, new
                    // value 6 and gain 4 give a start of 0.2 and an end of 0.6.
                    _startFill = ((float)(_currRelation - addRelation)) / (float)_arr[i];
                    _endFill = (float)_currRelation / (float)_arr[i];
                }
                break;
            }
        }
        imgBar.fillAmount = _startFill;
        if (_changeChapter)
        {
            // Continuing the 8 + 5 example above, the bar fills to 1 in 0.5 s, resets and then
            // fills to 0.15 in 0.5 s; landing exactly on a threshold makes the end 0, so the bar
            // fills only to 1.
            if (_endFill > 0)
            {
                imgBar.DOFillAmount(1, 0.5f).OnComplete(() =>
                {
                    imgBar.fillAmount = 0f;
                    imgBar.DOFillAmount(_endFill, 0.5f).OnComplete(() =>
                    {
                        UITool.SetGameObjectActive(tranRelation, false);
                    });
                });
            }
            else
            {
                imgBar.DOFillAmount(1, 1f).OnComplete(() =>
                {
                    UITool.SetGameObjectActive(tranRelation, false);
                });
            }
        }
        else
        {
            // Each path takes 1 second in total before the relation panel hides itself.
            imgBar.DOFillAmount(_endFill, 1f).OnComplete(() =>
            {
                UITool.SetGameObjectActive(tranRelation, false);
            });
        }
    }

	/// <summary>
	/// 设置角色位置
	/// </summary>
	/// <param name="img">Image.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="needEffect">If set to <c>true</c> need effect.</param>
    private void SetRole(Image img, bool isShow, bool needEffect)
    {
        needEffect = true;
        // A speaking role is full colour at scale 1; any other role is greyed to half brightness
        // and scaled to 0.8, tweened over 0.4 seconds.
        if (isShow)
        {
            img.color = Color.white;
            if (needEffect)
            {
                img.transform.DOScale(1, 0.4f);
            }
            else
            {
                img.transform.localScale = Vector3.one;
            }
        }
        else
        {
            img.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            if (needEffect)
            {
                img.transform.DOScale(0.8f, 0.4f);
            }
            else
            {
                img.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
    }

    private void Next()
    {
        // Ignored while text is still typing, while a choice waits for confirmation, or during the
        // delayed close.
        if (!canNext||inHide)
        {
            return;
        }
        if (currChatIndex < maxChatIndex)//往后聊
        {
            currChatIndex++;
            ShowChat(true);
        }
        else//关闭聊天窗口
        {
            // After a final choice the close waits 2 seconds, which is longer than the 1-second
            // relation tween; inHide blocks input for that time.
            if (lastChatIsSelect)
            {
                inHide = true;
                Invoke("HideUI", 2f);
            }
            else
            {
                HideUI();
            }
        }
    }
    private void HideUI()
    {
        // The screen is hidden before the customer data changes and before the callback runs, so
        // the callback sees this screen already hidden.
        UICenter.instance.HideUI(thisUIType);

        // A customer id of -1 or a chapter that does not add relation skips any change to customer
        // data, and the relation gained is dropped.
        if (chapterData.needAddRelation && chapterData.customerId != -1)
        {
            // The next chapter is one past the customer's currently shown chapter; it is shown
            // before the relation total is added.
            int nextChapter = SingleInstance<CustomerData>.GetInstance().GetCustomerState(chapterData.customerId).currShowChapter + 1;
            SingleInstance<CustomerDataManager>.GetInstance().ShowChapter( chapterData.customerId, nextChapter);
            SingleInstance<CustomerData>.GetInstance().CustomerAddRelation( chapterData.customerId, totalRelation);
        }
        if (chapterData.onComplete != null)
        {
            chapterData.onComplete();
        }

        inHide = false;
    }

    private string GetChatOwnerName(int own,ChatOwnerType type)
    {
        string _character = string.Empty;
        switch (type)
        {
            case ChatOwnerType.Self:
                _character = "我";
                break;
            case ChatOwnerType.Public:
                _character = string.Empty;
                break;
            case ChatOwnerType.Customer:
                _character = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[own].name;
                break;
            case ChatOwnerType.Other:
                _character = "神秘老人";
                break;
            default:
                break;
        }
        return _character;
    }
    private ChatOwnerType GetChatOwnerType(int own)
    {
        // Any owner id that matches none of the Self, Public and Other values counts as a
        // customer, and that id is then used as the CustomerDic key and in the "customer" sprite
        // name.
        ChatOwnerType _type = ChatOwnerType.Customer;
        if (own == (int)ChatOwnerType.Self)
        {
            _type = ChatOwnerType.Self;
        }
        else if (own == (int)ChatOwnerType.Public)
        {
            _type = ChatOwnerType.Public;
        }
        else if (own == (int)ChatOwnerType.Other)
        {
            _type = ChatOwnerType.Other;
        }
        return _type;
    }

    /// <summary>
    /// 文字逐字显示效果
    /// </summary>
    /// <param name="content"></param>
    /// <param name="txt"></param>
    /// <returns></returns>
    private IEnumerator TxtEffect(string content, Text txt)
    {
        txt.text = string.Empty;

        // Red colour tags become single marker characters, so the text can be revealed one
        // character at a time without printing half-finished tags.
        string tmpStr = GetNoColorStr(content);

        int currIndex = 0;
        int maxIndex = tmpStr.Length;

        StringBuilder sb = new StringBuilder();

        bool inColor = false;

        while (currIndex < maxIndex)
        {
            // The markers add no text, but each one still costs one 0.05-second step.
            if (tmpStr[currIndex] == 'ぇ')
            {
                inColor = true;
            }
            else if (tmpStr[currIndex] == 'ぉ')
            {
                inColor = false;
            }
            else if (inColor)
            {
                // Each red character is wrapped in its own tag, so the partly revealed string is
                // always complete rich text.
                sb.Append("<color=red>");
                sb.Append(tmpStr[currIndex]);
                sb.Append("</color>");
            }
            else
            {
                sb.Append(tmpStr[currIndex]);
            }

            txt.text = sb.ToString();
            currIndex++;
            yield return new WaitForSeconds(0.05f);
        }

        // A text of n characters, markers included, takes about n × 0.05 seconds before Next will
        // advance; for example 40 characters take 2 seconds.
        canNext = true;
    }

    private string GetNoColorStr(string str)
    {
        // Only this exact red tag and the closing tag are turned into markers; any other tag is
        // typed out character by character.
        string result = str.Replace("<color=red>", "ぇ");
        result = result.Replace("</color>", "ぉ");

        return result;
    }

	/// <summary>
	/// 遮罩移动的实现
	/// </summary>
    private void MoveMask()
    {
        UITool.SetGameObjectActive(bg, false);
        UITool.SetGameObjectActive(role, false);
        UITool.SetGameObjectActive(info, false);

        (tranTopMask as RectTransform).anchoredPosition3D = new Vector3(0f,1023f,0f);
        (tranBottomMask as RectTransform).anchoredPosition3D = new Vector3(0f, -1027f, 0f);

        tranTopMask.DOLocalMove(new Vector3(0, -86, 0), 0.5f).OnComplete(()=>
        {
            UITool.SetGameObjectActive(bg, true);
            UITool.SetGameObjectActive(role, true);
            UITool.SetGameObjectActive(info, true);
        });
        tranBottomMask.DOLocalMove(new Vector3(0, 60, 0), 0.5f);
    }
}
