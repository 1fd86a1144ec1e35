/*
 * Shows a prompt whose title and content come from UIDataWarnPage. viewType 1 gives the single
 * layout with btnClose, and any other value gives the two-button layout with custom button texts.
 * With no data, placeholder texts appear in the single layout. Each button clears the data, hides
 * the page through UICenter and CoverViewManager, then runs its own callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面名称：UIWarnPage 提示界面
/// 描    述：用于提示玩家的可视化弹窗界面，可设置两个或者一个按钮，每个按钮点击都会触发回调
/// </summary>
public class UIWarnPage : UICtrlBase
{
    private UIDataWarnPage uiData;

    #region UI
    public Text txtTitle;
    public Text txtContent;

    public Transform tranDouble;

    public Button btnSure;
    public Button btnCancel;

    public Text txtSureBtn;
    public Text txtCancelBtn;

    public Transform tranSingle;

    public Button btnClose;
    #endregion


    public override void InitUI()
    {
        thisUIType = UICtrlType.WarnPage;
        thisUICanvasType = UICanvasType.Top;
        base.InitUI();
        // InitEvent
        UITool.ResetBtnEvent(btnSure, () => { Sure(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnCancel, () => { Cancel(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnClose, () => { Close(); SoundManager.GetInstance().PlayBtnSound(); });
    }

    public override void OnShow()
    {
        base.OnShow();

        // Null data also clears uiData, so a previous prompt's data is never reused.
        if (thisUIData != null)
        {
            uiData = thisUIData as UIDataWarnPage;
        }
        else
        {
            uiData = null;
        }

        InitView();
    }

    private void InitView()
    {
        if (uiData == null)
        {
            UITool.SetText(txtTitle, "标题");
            UITool.SetText(txtContent, "内容");
            ShowSingle();
        }
        else
        {
            UITool.SetText(txtTitle, uiData.title);
            UITool.SetText(txtContent, uiData.content);
            if (uiData.viewType == 1)
            {
                ShowSingle();
            }
            else
            {
                ShowDouble();
            }
        }
    }

    private void ShowDouble()
    {
        UITool.SetGameObjectActive(tranDouble, true);
        UITool.SetGameObjectActive(tranSingle, false);
        // Only reached with data present, from the non-null branch of InitView.
        UITool.SetText(txtSureBtn, uiData.sureBtnText);
        UITool.SetText(txtCancelBtn, uiData.cancelBtnText);
    }

    private void ShowSingle()
    {
        UITool.SetGameObjectActive(tranDouble, false);
        UITool.SetGameObjectActive(tranSingle, true);
    }

    private void Sure()
    {
        // The data is taken and cleared before the dialog hides, so a queued prompt that the hide
        // shows, or a new one that the callback opens, keeps its own.
        UIDataWarnPage _data = uiData;
        ClearData();
        HideWarnPage();

        if (_data != null)
        {
            UITool.InvokeAction(_data.onSure);
        }
    }

    private void Cancel()
    {
        UIDataWarnPage _data = uiData;
        ClearData();
        HideWarnPage();

        if (_data != null)
        {
            UITool.InvokeAction(_data.onCancel);
        }
    }

    /// <summary>
    /// btnClose runs onClose, which is separate from the onCancel of the two-button layout.
    /// </summary>
    private void Close()
    {
        UIDataWarnPage _data = uiData;
        ClearData();
        HideWarnPage();
        if (_data != null)
        {
            UITool.InvokeAction(_data.onClose);
        }
    }

    /// <summary>
    /// Both UICenter and CoverViewManager are told that the page is hidden.
    /// </summary>
    private void HideWarnPage()
    {
        UICenter.instance.HideUI(thisUIType);
        SingleInstance<CoverViewManager>.GetInstance().HideWarnPage();
    }

    /// <summary>
    /// Drops both the base's thisUIData and the local copy, so the page holds no callbacks after a
    /// button is pressed.
    /// </summary>
    private void ClearData()
    {
        thisUIData = null;
        uiData = null;
    }

}
