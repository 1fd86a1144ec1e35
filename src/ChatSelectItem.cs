/*
 * Shows one chat choice, swapping its background sprite and text colour between a selected look
 * and an unselected look.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatSelectItem : MonoBehaviour
{
    public Image imgBg;
    public Button btnThis;
    public Text txtContent;

    public void SetSelect(bool isSelected)
    {
        if (isSelected)
        {
            UITool.SetImg(imgBg, ResourceManager.GetInstance().GetSprite("chatSelect"),true);
            // Selected text is dark brown (RGB 0.4, 0.125, 0); unselected text uses grey at 0.39
            // in all three channels.
            txtContent.color = new Color(0.4f,0.125f,0.0f,1.0f);
        }
        else
        {
            UITool.SetImg(imgBg, ResourceManager.GetInstance().GetSprite("chatNotSelect"), true);
            txtContent.color = new Color(0.39f, 0.39f, 0.39f, 1.0f);
        }
    }

    public void SetCotent(string content)
    {
        UITool.SetText(txtContent, content);
    }
}
