/*
 * Two recipe views filled in by callers. UpdateRecipeItem1 is a full entry with icon, name,
 * selection marker, new badge, up to three prop icons and a price; UpdateRecipeItem2 shows only an
 * icon. Both load recipe sprites from ResourceManager and draw unowned recipes as a darkened icon
 * under a question mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateRecipeItem1 : MonoBehaviour
{
    public Image imgIcon;
    public Text txtName;
    public Button btnThis;
    public Transform tranChosen;
    public Image imaQuestion;
    public Transform tranNew;
    public Transform tranBG;
    public Text txtMenuMoney;
    public Image prop1;
    public Image prop2;
    public Image prop3;

    public void SetSelected(bool value)
    {
        UITool.SetGameObjectActive(tranChosen, value);
    }

    public void SetIsOwn(string icon, string name, bool isown)
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(icon, SpriteType.Recipe), false);
        if (isown)
        {
            imgIcon.color = new Color32(255, 255, 255, 255);
            UITool.SetGameObjectActive(imaQuestion, false);
            UITool.SetText(txtName, name);
        }
        else
        {
            // An unowned recipe hides its name and draws the icon black at alpha 110 of 255.
            imgIcon.color = new Color32(0, 0, 0, 110);
            UITool.SetGameObjectActive(imaQuestion, true);
            UITool.SetText(txtName, "???");
        }
    }

    public void SetNew(bool value)
    {
        UITool.SetGameObjectActive(tranNew, value);
    }

    public void SetPropImage(string prop1, string prop2, string prop3)
    {
        UITool.SetImg(this.prop1, SingleInstance<ResourceManager>.GetInstance().GetSprite(prop1, SpriteType.Common), false);
        UITool.SetImg(this.prop2, SingleInstance<ResourceManager>.GetInstance().GetSprite(prop2, SpriteType.Common), false);
        UITool.SetImg(this.prop3, SingleInstance<ResourceManager>.GetInstance().GetSprite(prop3, SpriteType.Common), false);
        // Only the third prop can be hidden, when its name is empty; the first two always stay
        // visible.
        if (prop3 == string.Empty)
        {
            UITool.SetGameObjectActive(this.prop3.transform, false);
        }
        else
        {
            UITool.SetGameObjectActive(this.prop3.transform, true);
        }
    }

    public void SetMenuMoney(string money)
    {
        UITool.SetText(txtMenuMoney, money);
    }

    public void SetBGActive(bool active)
    {
        UITool.SetGameObjectActive(tranBG, active);
    }
}

public class UpdateRecipeItem2 : MonoBehaviour
{
    public Image imgIcon;
    public Image imgQuestion;


    public void SetIcon(string name, bool isown)
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Recipe), false);
        UITool.SetGameObjectActive(imgQuestion, !isown);
        if (isown)
        {
            imgIcon.color = Color.white;
        }
        else
        {
            // An unowned recipe becomes a solid black silhouette, unlike the translucent tint in
            // UpdateRecipeItem1.
            imgIcon.color = Color.black;
        }
    }
}
