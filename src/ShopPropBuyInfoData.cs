/// <summary>
/// Keeps shop purchase state loaded through LocalFileManager under MysticalShopProp, creating and
/// saving defaults when nothing loads, so LoadData must run before any other member touches the
/// record. Most setters save the whole record; the two Isover flags change only in memory and reach
/// storage with the next save. Purchase counts share one list, each entry packed as id * 100 +
/// count: the first buy of id 7 adds 701, each later buy raises it by one until 710, where further
/// buys are ignored. Lookup matches entries by integer division by 100, and an unknown id reads as
/// 0.
/// </summary>
public class ShopPropBuyInfoData
    : SingleInstance<ShopPropBuyInfoData>
{
    private ShopPropBuyInfo shopPropBuyInfo;

    public void LoadData()
    {
        shopPropBuyInfo = 
            SingleInstance<LocalFileManager>
            .GetInstance()
            .GetJsonData<ShopPropBuyInfo>(
                JsonDataType.MysticalShopProp);
        if (shopPropBuyInfo == null)
        {
            shopPropBuyInfo = new ShopPropBuyInfo();
            shopPropBuyInfo.inRechargingGoodsId = string.Empty;
            shopPropBuyInfo.goodFeelIsover = false;
            shopPropBuyInfo.propIsover = false;
            SaveData();
        }
    }
    public void SaveData()
    {
        SingleInstance<LocalFileManager>.GetInstance()
                     .SaveLocalData(
                        shopPropBuyInfo,
                        JsonDataType.MysticalShopProp);
    }
    /// <summary>
    /// 商品购买刷新时间
    /// </summary>
    public System.DateTime GoodsBuyCheckTime
    {
        get{ return shopPropBuyInfo.goodsBuyCheckTime;}
    }
    public void SetGoodsBuyCheckTime(System.DateTime buyTime)
    {
        shopPropBuyInfo.goodsBuyCheckTime = buyTime;
        SaveData();
    }

    /// <summary>
    ///神秘商店道具刷新时间
    /// </summary>
    public System.DateTime MysticalShopPropBuyCheckTime
    {
        get{ return shopPropBuyInfo.mysticalShopPropBuyCheckTime;}
    }
    public void SetMysticalShopPropBuyCheckTime(System.DateTime buyTime)
    {
        shopPropBuyInfo.mysticalShopPropBuyCheckTime = buyTime;
        SaveData();
    }

    /// <summary>
    /// 香精超市购买是否结束
    /// </summary>
    public bool GoodFeelIsover
    {
        get{ return shopPropBuyInfo.goodFeelIsover; }
    }
    public void SetGoodFeelIsover(bool isOver)
    {
        //有刷新时间 购买是否结束只需内存记录
        shopPropBuyInfo.goodFeelIsover = isOver;
    }


    /// <summary>
    /// 神秘商店购买是否结束
    /// </summary>
    public bool PropIsover
    {
        get{ return shopPropBuyInfo.propIsover; }
    }
    public void SetPropIsover(bool isOver)
    {
        //有刷新时间 购买是否结束只需内存记录
        shopPropBuyInfo.propIsover = isOver;
    }

    public void SetGoodsBuyNmb(int id)
    {    
        for(int i = 0; i < shopPropBuyInfo.goodsBuyNmb.Count; i++)
        {
            if(shopPropBuyInfo.goodsBuyNmb[i] / 100 == id)
            {
                if(shopPropBuyInfo.goodsBuyNmb[i] % 100 < 10)
                {
                    shopPropBuyInfo.goodsBuyNmb[i]++;
                    SaveData();
                }
                return;
            }
        }
        shopPropBuyInfo.goodsBuyNmb.Add(id * 100 + 1);
        SaveData();
    }
    public int GetGoodsBuyNmb(int id)
    {
        for(int i = 0; i < shopPropBuyInfo.goodsBuyNmb.Count; i++)
        {
            if(shopPropBuyInfo.goodsBuyNmb[i] / 100 == id)
            {
                return shopPropBuyInfo.goodsBuyNmb[i] % 100;
            }
        }
        return 0;
    }
    public void ClearGoodsBuyNum()
    {
        shopPropBuyInfo.goodsBuyNmb.Clear();
        SaveData();
    }
    public string InRechargingGoodsId
    {
        get{ return shopPropBuyInfo.inRechargingGoodsId; }
    }
    public void SetInRechargingGoodsId(string goodsId)
    {
        shopPropBuyInfo.inRechargingGoodsId = goodsId;
        SaveData();
    }
}
