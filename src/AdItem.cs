/*
 * Drives one ad entry's widgets. The caller sets the title, the button text and sprites looked up
 * by name through ResourceManager, toggles the watch button, and marks the entry as current by
 * raising its canvas sorting order.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdItem : MonoBehaviour
{
    public Button btnWatchAd;
    public Canvas canvasThis;

    public Text txtBtn;
    public Image imgIcon;
    public Image imgReward;
    public Text txtTitle;

    public void SetCurr(bool isCurr)
    {
        if (isCurr)
        {
            // The current entry gets order 33, two above the 31 used otherwise, so it sorts above
            // entries left at 31.
            canvasThis.sortingOrder = 33;
        }
        else
        {
            canvasThis.sortingOrder = 31;
        }
    }

    public void SetText(string content)
    {
        UITool.SetText(txtBtn, content);
    }

    public void SetIcon(string name)
    {
        UITool.SetImg(imgIcon, ResourceManager.GetInstance().GetSprite(name), true);
    }

    public void SetReward(string icon)
    {
        UITool.SetImg(imgReward, ResourceManager.GetInstance().GetSprite(icon), false);
    }

    public void SetBtnShow(bool value, bool posFix = true)
    {
        UITool.SetGameObjectActive(btnWatchAd, value);

        // With posFix the button label sits at x = -20, otherwise at x = 0; y stays 5 in both
        // cases.
        if (posFix)
        {
            txtBtn.rectTransform.anchoredPosition3D = new Vector3(-20, 5, 0);
        }
        else
        {
            txtBtn.rectTransform.anchoredPosition3D = new Vector3(0, 5, 0);
        }
       
    }

    public void SetTitle(string str)
    {
        UITool.SetText(txtTitle, str);
    }
}
