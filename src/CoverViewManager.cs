/*
 * Keeps a first-in, first-out queue of warning-page payloads so that only one warning page is
 * shown at a time. Each ShowWarnPage overload appends a UIDataWarnPage and asks UICenter to show
 * it only when it is the sole entry. HideWarnPage drops the head of the queue and shows the next
 * entry, so later requests wait their turn. ShowFlyEffect forwards to the top UI only while that
 * UI is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoverViewManager : SingleInstance<CoverViewManager>
{
    /// <summary>
    /// Index 0 is the page last passed to ShowUIWithData, and the entries behind it are waiting to
    /// be shown.
    /// </summary>
    private List<UIDataWarnPage> warnPageArray = new List<UIDataWarnPage>();

    public override void OnInstance()
    {
        base.OnInstance();
        InitData();
    }

    public void InitData()
    {
        // Clearing here drops any queued pages without showing them or calling their callbacks.
        warnPageArray.Clear();
    }

    /// <summary>
    /// 显示提示面板
    /// </summary>
    public void ShowWarnPage(string title, string content, System.Action onSure, System.Action onCancel)
    {
        warnPageArray.Add(new UIDataWarnPage(title, content, onSure, onCancel));
        // A count of 1 means the queue was empty, so nothing is on screen and this page can be
        // shown now. Otherwise the page waits for HideWarnPage.
        if(warnPageArray.Count == 1)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, warnPageArray[0]);
        }
    }

    public void ShowWarnPage(string title, string content,string sureBtnText,string cancelBtnText, System.Action onSure, System.Action onCancel)
    {
        warnPageArray.Add(new UIDataWarnPage(title, content, sureBtnText,cancelBtnText,onSure, onCancel));
        if (warnPageArray.Count == 1)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, warnPageArray[0]);
        }
    }

    public void ShowWarnPage(string title, string content, System.Action onClose)
    {
        warnPageArray.Add(new UIDataWarnPage(title, content, onClose));
        if (warnPageArray.Count == 1)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, warnPageArray[0]);
        }
    }

    /// <summary>
    /// Close-only page with no callback.
    /// </summary>
    public void ShowWarnPage(string title, string content)
    {
        ShowWarnPage(title, content, (System.Action)null);
    }

    public void HideWarnPage()
    {
        // The guard makes a call on an empty queue do nothing.
        if(warnPageArray.Count>0)
        {
            warnPageArray.RemoveAt(0);
        }
        // The next page is shown only after the old head is removed, so index 0 again matches the
        // page on screen.
        if (warnPageArray.Count > 0)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, warnPageArray[0]);
        }
    }
    /// <summary>
    /// 播放飞行特效
    /// </summary>
    public void ShowFlyEffect(RewardType type,Vector3 pos)
    {
        UITop ui = UICenter.instance.GetUI<UITop>(UICtrlType.Top);
        // Without a visible top UI the effect is skipped, not queued.
        if(ui!=null && ui.isShow)
        {
            ui.FlyEffect(type, pos);
        }
    }
}
