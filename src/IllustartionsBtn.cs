/*
 * Sets a button's label text, label colour and background sprite, passing each value straight to
 * UITool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IllustartionsBtn : MonoBehaviour
{
    public Text txtName;
    public Image bg;
    public void SetTextColor(Color color)
    {
        UITool.SetTextColor(txtName,color);
    }
    public void SetBgImage(Sprite sprite)
    {
        UITool.SetImg(bg,sprite);
    }
    public void SetTextName(string name)
    {
        UITool.SetText(txtName,name);
    }
}
