/*
 * Shows one pass-requirement icon from the common sprites, with an X mark over it when that
 * requirement failed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPassReqItem : MonoBehaviour
{
    public Image imgContent;
    public Image imgX;

    public void SetContent(string name)
    {
        UITool.SetImg(imgContent, ResourceManager.GetInstance().GetSprite(name, SpriteType.Common), true);
    }

    public void SetFail(bool value)
    {
        UITool.SetGameObjectActive(imgX, value);
    }
}
