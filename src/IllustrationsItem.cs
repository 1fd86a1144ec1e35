/*
 * A list cell in the illustration book. It sets its name and picks a background sprite from the
 * recipe, NPC or decoration set. It tints itself black while locked, toggles a new-item marker and
 * binds one click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class IllustrationsItem : MonoBehaviour
{
    public Text txtName;
    public Image ImaMenubg;
    public Button thisBtn;
    public Transform tranNew;

    public void SettxtName(string name)
    {
        UITool.SetText(txtName, name);
    }

    public void SetImaMenubg(string iconname,int menuOrRole)
    {
        // 1 loads a recipe sprite, 2 an NPC sprite with the last SetImg flag true, and 3 a
        // decoration sprite; any other value leaves the image unchanged.
        switch (menuOrRole)
        {
           case 1:
                UITool.SetImg(ImaMenubg, ResourceManager.GetInstance().GetSprite(iconname,SpriteType.Recipe), false);
                break;
            case 2:
                UITool.SetImg(ImaMenubg, ResourceManager.GetInstance().GetSprite(iconname,SpriteType.Npc), true);
                break;
            case 3:
                UITool.SetImg(ImaMenubg, ResourceManager.GetInstance().GetSprite(iconname,SpriteType.Decorate), false);
                break;
            default:
                break;
        }
    }

    public void SetBtnState(bool Isok)
    {
        thisBtn.interactable = Isok;
        // Unity multiplies the image colour with the sprite, so black shows a locked item as a
        // silhouette and white restores its real colours.
        if (!Isok)
        {
            ImaMenubg.color = Color.black;
        }
        else
        {
            ImaMenubg.color = Color.white;
        }
    }
    public void SetNew(bool isNew)
    {
        UITool.SetGameObjectActive(tranNew,isNew);
    }
    public void SetBtnEvent(System.Action btnEvent)
    {
        UITool.ResetBtnEvent(thisBtn,btnEvent);
    }
}
