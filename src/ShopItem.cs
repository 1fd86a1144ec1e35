/*
 * A shop cell with two buy buttons, two descriptions and two goods images. It also has a price
 * label whose currency icon depends on a type code, an owned label, a monthly card status text and
 * a discount tag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店的UIItem.
/// </summary>
public class ShopItem : MonoBehaviour
{

    /// <summary>
    /// 购买按钮1.
    /// </summary>
    public Button btnBuy;
    /// <summary>
    /// 购买按钮2.
    /// </summary>
    public Button btnBuy2;
    /// <summary>
    /// 商品描述1.
    /// </summary>
    public Text txtDesc;
    /// <summary>
    /// 商品描述2.
    /// </summary>
    public Text txtDesc2;
    /// <summary>
    /// 商品图片1.
    /// </summary>
    public Image imgGoods;
    /// <summary>
    /// 商品图片2.
    /// </summary>
    public Image imgGoods2;
    /// <summary>
    /// 背景.
    /// </summary>
    public Transform tranBg;
    /// <summary>
    /// 月卡是否购买.
    /// </summary>
    public Text txtMonCardIsBuy;

    /// <summary>
    /// 价格显示的文本.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// 豆子图片.
    /// </summary>
    public Transform coinImg;
    /// <summary>
    /// 钱图片.
    /// </summary>
    public Transform cashImg;
    /// <summary>
    /// 价格显示的文本.
    /// </summary>
    public Text txtOwn;

    /// <summary>
    /// 折扣标签.
    /// </summary>
    public Transform Discount;

    /// <summary>
    /// Each call first shows the price and hides the owned text, so a cell reused after type 3
    /// shows its price again. Type 1 shows the coin icon and type 2 the cash icon. Type 3 hides
    /// both icons and the price and shows txtOwn instead.
    /// </summary>
    public void SetPriceType(int type)
    {
        UITool.SetGameObjectActive(txtPrice, true);
        UITool.SetGameObjectActive(txtOwn, false);
        if (type == 1)
        { 
            UITool.SetGameObjectActive(coinImg, true);
            UITool.SetGameObjectActive(cashImg, false);
        }
        else if (type == 2)
        {
            UITool.SetGameObjectActive(cashImg, true);
            UITool.SetGameObjectActive(coinImg, false);
        }
        else if (type == 3)
        {
            UITool.SetGameObjectActive(cashImg, false);
            UITool.SetGameObjectActive(coinImg, false);

            UITool.SetGameObjectActive(txtOwn, true);
            UITool.SetGameObjectActive(txtPrice, false);
        }
    }

    public void SetbtnBuyEvent(System.Action buy)
    {
        UITool.ResetBtnEvent(btnBuy, buy);
    }
    public void SetbtnBuy2Event(System.Action buy)
    {
        UITool.ResetBtnEvent(btnBuy2, buy);
    }
    public void SetDescTxt(string desc)
    {
        UITool.SetText(txtDesc, desc);
    }
    /// <summary>
    /// The colour is applied after the text, through UITool.SetTextColor, for every call.
    /// </summary>
    public void SetDesc2Txt(string desc,Color32 color)
    {
        UITool.SetText(txtDesc2, desc);
        UITool.SetTextColor(txtDesc2,color);
    }

    public void SetGoodsImg(string goods)
    {
		// The first goods image passes false as the last SetImg flag, while SetGoodsImg2 passes
		// true.
		UITool.SetImg(imgGoods,ResourceManager.GetInstance().GetSprite(goods,SpriteType.Common), false);
    }
	public void SetGoodsImg2(string goods)
	{
		UITool.SetImg(imgGoods2,ResourceManager.GetInstance().GetSprite(goods,SpriteType.Common), true);
	}
    public void SettxtMonCardIsBuy(string text)
    {
        // Each call shows the status text, and nothing in this class hides it again, so a reused
        // cell keeps it visible.
        UITool.SetGameObjectActive(txtMonCardIsBuy, true);
        UITool.SetText(txtMonCardIsBuy, text);
    }
    public void SettxtPrice(string text)
    {
        UITool.SetText(txtPrice, text);
    }
    public void SetDiscountIsOpen(bool isOpen)
    {
        UITool.SetGameObjectActive(Discount, isOpen);
    }
}
