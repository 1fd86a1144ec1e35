/*
 * A mystery-shop cell that shows a goods icon, a name and a button label, and binds the buy action
 * to its button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 神秘商店的UIItem.
/// </summary>
public class MysticalStoreItem : MonoBehaviour {

    /// <summary>
    /// 商品的ICON.
    /// </summary>
    public Image Icon;
    /// <summary>
    /// 商品的名称.
    /// </summary>
    public Text Name;
    /// <summary>
    /// 文本.
    /// </summary>
    public Text btnText;
    /// <summary>
    /// 按钮.
    /// </summary>
    public Button btnThis;

    public void SetbtnBuyEvent(System.Action buy)
    {
        UITool.ResetBtnEvent(btnThis,buy);
    }
    public void SetNameTxt (string name)
    {

        UITool.SetText(Name, name);
    }
    public void SetbtnTxt(string text)
    {
        UITool.SetText(btnText, text);
    }
	public void SetGoodsImg(string icon)
	{
		// The icon is loaded from the common sprites with the last SetImg flag false.
		UITool.SetImg(Icon,ResourceManager.GetInstance().GetSprite(icon,SpriteType.Common), false);
	}
}
