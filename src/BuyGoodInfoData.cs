/*
 * Keeps the saved purchase and sign-in state in memory and writes it back through LocalFileManager
 * under the Goods key. That state covers bought item ids, the buy and last-claim times, claimed
 * sign-in indexes and the value-gift show/received flags. Call LoadData before any other member,
 * since they all read buyGoodsInfo. The list properties return the stored lists themselves. Edits
 * made through those lists reach disk only on the next SaveData call, which every setter here
 * makes.
 */
using System.Collections.Generic;
using System;

public class BuyGoodInfoData : SingleInstance<BuyGoodInfoData> {

    private BuyGoodsInfo buyGoodsInfo;

    public void LoadData() {
        buyGoodsInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<BuyGoodsInfo>(JsonDataType.Goods);
        if (buyGoodsInfo == null)
        {
            // The Clear calls below need BuyGoodsInfo to create its own lists. Both times start at
            // CoreData's invalidTime sentinel and both gift flags start false.
            buyGoodsInfo = new BuyGoodsInfo();
            buyGoodsInfo.SingleGoodsIsBuy.Clear();
            buyGoodsInfo.buyTime = SingleInstance<CoreData>.GetInstance().invalidTime;
            buyGoodsInfo.lastTime = SingleInstance<CoreData>.GetInstance().invalidTime;
            buyGoodsInfo.currSignInIndex.Clear();
            buyGoodsInfo.fastRchargeGigtIsShow = false;
            buyGoodsInfo.fastRchargeGigtIsReceive = false;
            SaveData();
        }
    }

    public void SaveData() {
        SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(buyGoodsInfo, JsonDataType.Goods);
    }
    #region 单次性解锁

    /// <summary>
    /// 标记购买物品的 ID
    /// </summary>
    public List<int> SingleGoodsIsBuy {
        get {
            return buyGoodsInfo.SingleGoodsIsBuy;
        }
    }

    /// <summary>
    /// 退出游戏后，保存购买物品ID
    /// </summary>
    public void SetIsBuy(int BuyGoodsId)
    {
        // Ids are not checked for duplicates. Adding the same id twice stores it twice, and
        // Contains still finds it.
        buyGoodsInfo.SingleGoodsIsBuy.Add(BuyGoodsId);
        SaveData();
    }
    #endregion

    #region 签到
    /// <summary>
    /// 标记购买物品时间
    /// </summary>
    public DateTime BuyTime
    {
        get
        {
            return buyGoodsInfo.buyTime;
        }
    }
    /// <summary>
    /// 退出游戏后，保存购买物品时间
    /// </summary>
    public void SaveBuyTime(DateTime BuyTime)
    {
        buyGoodsInfo.buyTime = BuyTime;
        SaveData();
    }

    /// <summary>
    /// 标注领取物品的 index
    /// </summary>
    public List<int> CurrSignInIndex
    {
        get
        {
            return buyGoodsInfo.currSignInIndex;
        }
    }

    public void SaveCurrSignInIndex(int index)
    {
        // Indexes are appended with no duplicate check, just like SetIsBuy.
        buyGoodsInfo.currSignInIndex.Add(index);
        SaveData();
    }

    /// <summary>
    /// 标记领取的时间
    /// </summary>
    public DateTime LastTime
    {
        get
        {
            return buyGoodsInfo.lastTime;
        }
    }

    /// <summary>
    /// 退出游戏后，保存领取时间
    /// </summary>
    public void SaveLastTime(DateTime lastTime)
    {
        buyGoodsInfo.lastTime = lastTime;
        SaveData();
    }
    #endregion

    #region 超值礼包
    /// <summary>
    /// 是否显示超值礼包
    /// </summary>
    public bool FastRchargeGiftIsShow {
        get {
            return buyGoodsInfo.fastRchargeGigtIsShow;
        }
    }

    public void SetFastRchargeGiftIsShow(bool isShow) {
        buyGoodsInfo.fastRchargeGigtIsShow = isShow;
        SaveData();
    }

    /// <summary>
    /// 超值礼包是否一领取
    /// </summary>
    public bool FastRchargeGiftIsRecevie {
        get {
            return buyGoodsInfo.fastRchargeGigtIsReceive;
        }
    }

    public void SetFastRchargeGiftIsReceive(bool isShow) {
        buyGoodsInfo.fastRchargeGigtIsReceive = isShow;
        SaveData();
    }

    /// <summary>
    /// 每日清除重置一次超值充值奖励
    /// </summary>
    public void ResetFirstRechargeReward() {
        // Acts only once the gift has been received, turning it back into shown and unclaimed. For
        // example, (show=false, receive=true) becomes (true, false). If the gift was not received,
        // nothing changes and nothing is saved.
        if (buyGoodsInfo.fastRchargeGigtIsReceive) {
            buyGoodsInfo.fastRchargeGigtIsShow = true;
            buyGoodsInfo.fastRchargeGigtIsReceive = false;
            SaveData();
        }
    }
    #endregion
}
