/*
 * A preparation entry that shows a name and an icon from the common or recipe sprites. It also
 * builds a dish preview from a pan and up to three ingredient images, and shows a material price
 * in yuan.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyItem : MonoBehaviour
{
    
    public Text txtName;
    public int Id;
    public Button btnReadyItem;


    /// <summary>
    /// MENU用到.
    /// </summary>
    public Image Icon;
    /// <summary>
    /// 盘子.
    /// </summary>
    public Image pan;
    /// <summary>
    /// 配料1.
    /// </summary>
    public Image prop1;
    /// <summary>
    /// 配料2.
    /// </summary>
    public Image prop2;
    /// <summary>
    /// 配料3.
    /// </summary>
    public Image prop3;
    /// <summary>
    /// 菜品材料价格.
    /// </summary>
    public Text txtMenuMoney;


    public Transform tranGuide;
    public Transform tranBG;

    public void SetItemName(string name)
    {
        
        UITool.SetText(txtName, name);
    }
    public void SetIcon(string iconname)
    {
		UITool.SetImg(Icon,ResourceManager.GetInstance().GetSprite(iconname,SpriteType.Common),false);
    }

    public void SetMenuIcon(string iconname)
    {
        UITool.SetImg(Icon, ResourceManager.GetInstance().GetSprite(iconname,SpriteType.Recipe),false);
    }
    public void ChoiceReadyItem()
    {

    }
    /// <summary>
    /// MENU用到.
    /// </summary>
    /// <param name="pan"></param>
    /// <param name="prop1"></param>
    /// <param name="prop2"></param>
    /// <param name="prop3"></param>
    public void SetPropImage(string pan,string prop1,string prop2,string prop3)
    {
        
        // The pan image is only set when the field is assigned in the prefab; the three ingredient
        // fields must always be assigned.
        if(this.pan!=null)
        UITool.SetImg(this.pan, ResourceManager.GetInstance().GetSprite(pan, SpriteType.Common), false);
        UITool.SetImg(this.prop1, ResourceManager.GetInstance().GetSprite(prop1 ,SpriteType.Common), false);
        UITool.SetImg(this.prop2, ResourceManager.GetInstance().GetSprite(prop2, SpriteType.Common), false);
        UITool.SetImg(this.prop3, ResourceManager.GetInstance().GetSprite(prop3, SpriteType.Common), false);

        // An empty third ingredient hides prop3. A null name does not equal string.Empty, so it
        // leaves prop3 visible.
        if (prop3 == string.Empty)
        {
            UITool.SetGameObjectActive(this.prop3.transform, false);
        }
        else
        {
            UITool.SetGameObjectActive(this.prop3.transform, true);
        }
        
    }
    public void SetMenuMoney(int money)
    {
        // For example, 30 is shown as 30元.
        UITool.SetText(txtMenuMoney, money + "元");
    }

    public void SetBGActive(bool active)
    {
        UITool.SetGameObjectActive(tranBG, active);
    }
}
