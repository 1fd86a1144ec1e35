/*
 * Shows one novice-guide message as a sequence of text pages, typing each page out one character
 * at a time. Type 1 pages use the chapter panel and title, and other types use the notice panel.
 * Next advances only after typing finishes. After the last page, Close hides the screen and
 * reports the guide's index as complete to GuideDataManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class UIGuideLabel : UICtrlBase
{
    private UIDataGuideLabel guideLabelData;

    public Button btnNext;
    public Transform tranChapter;
    public Transform tranNotice;
    public Text txtChapter;
    public Text txtNotice;
    public Text txtTitle;

    private int currIndex = 0;
    /// <summary>
    /// Set false at the start of each typing run and true at its end; it is also set true when
    /// there are no pages, so the first tap can close.
    /// </summary>
    private bool canNext = false;
    #region 固定流程
    public override void InitUI()
    {
        thisUIType = UICtrlType.GuideLabel;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        showEffect = 0;
        hideEffect = 0;
        showSound = 0;
        UITool.ResetBtnEvent(btnNext, () =>
        {
            Next();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();

        guideLabelData = thisUIData as UIDataGuideLabel;

        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
    }
    #endregion

    private void Next()
    {
        // With null data there is no guide index to complete, so the screen is only hidden.
        if (guideLabelData == null)
        {
            UICenter.instance.HideUI(thisUIType);
            return;
        }

        if (!canNext)
        {
            return;
        }
        // Moves past the last page into Close, which runs once, because it clears guideLabelData
        // and any later tap only hides the screen.
        currIndex++;
        if (currIndex < guideLabelData.content.Count)
        {
            SetContent();
        }
        else
        {
            Close();
        }
    }

    private void Close()
    {
        UICenter.instance.HideUI(thisUIType);
        // The index is copied before the data is cleared, and completion is reported after the
        // screen is hidden.
        int tmpIndex = guideLabelData.index;
        guideLabelData = null;
        SingleInstance<GuideDataManager>.GetInstance().CompleteOneNoviceGuide(tmpIndex);
    }

    private void InitView()
    {
        currIndex = 0;
        // With no content nothing types, so canNext is set here and the button closes the screen.
        if (guideLabelData != null && guideLabelData.content.Count > 0)
        {
            // The panel choice made here also sets the Text that SetContent types into on every
            // later page, since both read the same type.
            if (guideLabelData.type == 1)
            {
                UITool.SetGameObjectActive(tranChapter, true);
                UITool.SetGameObjectActive(tranNotice, false);
                UITool.SetText(txtTitle, guideLabelData.title);
            }
            else
            {
                UITool.SetGameObjectActive(tranChapter, false);
                UITool.SetGameObjectActive(tranNotice, true);
            }

            SetContent();
        }
        else
        {
            UITool.SetGameObjectActive(tranChapter, false);
            UITool.SetGameObjectActive(tranNotice, false);
            canNext = true;
        }
    }

    private void SetContent()
    {
        if (guideLabelData.type == 1)
        {
            StartCoroutine(TxtEffect(guideLabelData.content[currIndex], txtChapter));
        }
        else
        {
            StartCoroutine(TxtEffect(guideLabelData.content[currIndex], txtNotice));
        }
    }

    private IEnumerator TxtEffect(string content, Text txt)
    {
        canNext = false;

        txt.text = string.Empty;

        string tmpStr = GetNoColorStr(content);

        int currIndex = 0;
        int maxIndex = tmpStr.Length;

        StringBuilder sb = new StringBuilder();

        bool inColor = false;

        while (currIndex < maxIndex)
        {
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
            // Each character takes 0.1 seconds, so a 20-character page can be advanced after about
            // 2 seconds.
            yield return new WaitForSeconds(0.1f);
        }

        canNext = true;
    }

    private string GetNoColorStr(string str)
    {
        string result = str.Replace("<color=red>", "ぇ");
        // Both spellings of red are accepted, and either one is shown again as <color=red> while
        // typing.
        result = result.Replace("<color=#FF0000>", "ぇ");
        result = result.Replace("</color>", "ぉ");

        return result;
    }
}
