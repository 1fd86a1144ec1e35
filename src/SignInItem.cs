/*
 * A daily sign-in entry that shows the day number and a button whose label and visibility depend
 * on whether the day is locked.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 每日签到的item组件.
/// </summary>
public class SignInItem :MonoBehaviour
{

    /// <summary>
    /// 按钮.
    /// </summary>
    public Button btnThis;
    /// <summary>
    /// 背景图.
    /// </summary>
    public Image imgBg;

    /// <summary>
    /// 按钮的文本.
    /// </summary>
    public Text txtBtnText;

    /// <summary>
    /// 上方的文本.
    /// </summary>
    public Text txtTopText;

    /// <summary>
    /// When locked, the button stays visible but disabled with the label 未解锁. Otherwise the day
    /// counts as claimed: the label becomes 已领取 and the button is hidden.
    /// </summary>
    public void SetBtnState(bool isLocked)
    {
        if (isLocked)
        {
            UITool.SetText(txtBtnText, "未解锁");
            UITool.SetGameObjectActive(btnThis, true);
            btnThis.interactable = false;
        }
        else
        {
            UITool.SetText(txtBtnText, "已领取");
            UITool.SetGameObjectActive(btnThis, false);
        }
    }

    public void SetBtnText(string btnName)
    {
        UITool.SetText(txtBtnText, btnName);
    }

    public void SetTopText(string topName)
    {
        // For example, topName "3" is shown as 第3天.
        UITool.SetText(txtTopText, "第" + topName+"天");
    }
}
