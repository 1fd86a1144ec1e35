/*
 * Shows one decoration with an icon from the Decorate sprite set, a description, and one of three
 * state markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecorateItem : MonoBehaviour
{
    public Image imgBg;
    public Transform tranNotOwn;
    public Transform tranOwn;
    public Transform tranSelect;

    public Text txtDesc;
    public Image imgIcon;

    public Button btnUse;
    public Button btnBuy;

    public void SetIcon(string name)
    {
        UITool.SetImg(imgIcon, ResourceManager.GetInstance().GetSprite(name, SpriteType.Decorate),true);
    }

    public void SetDesc(string content)
    {
        UITool.SetText(txtDesc, content);
    }

    /// <summary>
    /// A state of 1 shows the not-owned marker, 2 shows the owned marker and 3 shows the selected
    /// marker; any other value hides all three. The background is "bgNotOwn" only for 1, so 0 or 4
    /// still get "bgOwn".
    /// </summary>
    public void SetState(int state)
    {
        UITool.SetGameObjectActive(tranNotOwn, state == 1);
        UITool.SetGameObjectActive(tranOwn, state == 2);
        UITool.SetGameObjectActive(tranSelect, state == 3);
        if(state == 1)
        {
            UITool.SetImg(imgBg, ResourceManager.GetInstance().GetSprite("bgNotOwn"),false);
        }else
        {
            UITool.SetImg(imgBg, ResourceManager.GetInstance().GetSprite("bgOwn"),false);
        }
    }
}
