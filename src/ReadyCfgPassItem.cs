/*
 * Splits a text on '|' into up to two labels and shifts each one down according to its length.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyCfgPassItem : MonoBehaviour
{
    public Text txtItem1;
    public Text txtItem2;

    public void SetItemTxt(string info)
    {
        // Only the first two parts are used. A text with no bar fills txtItem1 at y -90 and clears
        // txtItem2.
        string[] item = info.Split('|');
        if (item.Length > 1)
        {
            UITool.SetText(txtItem1, item[0]);
            // Shorter text sits lower: a 3-character part gets y = -90 - (5 - 3) * 15 = -120, and
            // parts longer than 5 characters move above -90.
            txtItem1.rectTransform.anchoredPosition3D = new Vector3(-50, -90 - ((5 - item[0].Length) * 15), 0);
            UITool.SetText(txtItem2, item[1]);
            txtItem2.rectTransform.anchoredPosition3D = new Vector3(-90, -90 - ((5 - item[1].Length) * 15), 0); 
        }
        else
        {
            UITool.SetText(txtItem1, item[0]);
            txtItem1.rectTransform.anchoredPosition3D = new Vector3(-50, -90, 0);
            UITool.SetText(txtItem2, string.Empty);
        }
    }
}
