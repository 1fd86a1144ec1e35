/*
 * Applies daily shop limits kept in ShopPropBuyInfoData. When created, it compares the current
 * network time with each stored check time. If the calendar day has changed, it clears the daily
 * buy counts or resets the two sold-out flags. It then stamps that check time with now, so each
 * reset runs at most once per day.
 */
using UnityEngine;

public class ShopPropBuyInfoDataManager : SingleInstance<ShopPropBuyInfoDataManager> {

    public override void OnInstance() {
        base.OnInstance();
        CheckGoodsBuyNum();
        CheckMysticalShopPropBuyTime();
    }

    /// <summary>
    /// 保存每日刷新道具购买次数
    /// </summary>
    /// <param name="nmb"></param>
    public void SaveGoodsBuyNmb(int nmb)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetGoodsBuyNmb(nmb);
    }

    /// <summary>
    /// 设置神秘商店是否购买完毕
    /// </summary>
    /// <param name="isOver"></param>
    public void SetGoodFeelIsover(bool isOver)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetGoodFeelIsover(isOver);
    }

    /// <summary>
    /// 设置特惠道具商店
    /// </summary>
    /// <param name="isOver"></param>
    public void SetPropIsover(bool isOver)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetPropIsover(isOver);
    }

    /// <summary>
    /// 判断是否到了保存时间,判断产品是否满足刷新时间
    /// </summary>
    public void CheckGoodsBuyNum()
    {
        // Stamping the check time right after clearing makes any later call on the same day do
        // nothing.
        if (!TimeTool.IsSameDay(SingleInstance<CoreData>.GetInstance().CurrNetTime, SingleInstance<ShopPropBuyInfoData>.GetInstance().GoodsBuyCheckTime))
        {
            SingleInstance<ShopPropBuyInfoData>.GetInstance().ClearGoodsBuyNum();
            SingleInstance<ShopPropBuyInfoData>.GetInstance().SetGoodsBuyCheckTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
        }
    }

    /// <summary>
    /// 保存神秘商店道具购买最后时间
    /// </summary>
    public void SetMysticalShopPropBuyTime(System.DateTime buyTime)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetMysticalShopPropBuyCheckTime(buyTime);
    }

    /// <summary>
    /// 检查是否满足商品刷新时间
    /// </summary>
    public void CheckMysticalShopPropBuyTime()
    {
        if (!TimeTool.IsSameDay(SingleInstance<CoreData>.GetInstance().CurrNetTime, SingleInstance<ShopPropBuyInfoData>.GetInstance().MysticalShopPropBuyCheckTime))
        {
            // Both shops' sold-out flags share one check time, so they always reset together.
            SetPropIsover(false);
            SetGoodFeelIsover(false);
            SingleInstance<ShopPropBuyInfoData>.GetInstance().SetMysticalShopPropBuyCheckTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
        }
    }



}
