/*
 * Wraps the purchase records kept in BuyGoodInfoData: it detects an owned goods of type 3, records
 * each single purchase once, and runs the daily sign-in that grants reward 59. Sign-in is allowed
 * only within 31 days of BuyTime and at most once per network date. The two gift flags are written
 * only when the new value differs from the stored one.
 */
using System;
using UnityEngine;

public class BuyGoodInfoDataManager : SingleInstance<BuyGoodInfoDataManager>
{

    /// <summary>
    /// Scans the purchased ids in order and stops at the first whose recharge entry has goodsType
    /// 3; an empty list gives false.
    /// </summary>
    public bool CheckMonthlyCardIsBuy()
    {
        for (int i = 0; i < SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy[i]].goodsType == 3)
                return true;
        }
        return false;
    }

    public void CheckSingleGoodsIsBuy(int BuyGoodsId)
    {
        // The Contains check keeps each goods id stored at most once.
        if (!SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy.Contains(BuyGoodsId))
        {
            SingleInstance<BuyGoodInfoData>.GetInstance().SetIsBuy(BuyGoodsId);
        }
    }

    public void SaveBuyTime(DateTime BuyTime)
    {
        SingleInstance<BuyGoodInfoData>.GetInstance().SaveBuyTime(BuyTime);
    }

    public void SignIn(int index)
    {
        // The guard keeps direct callers from signing twice on one day or after the window has
        // closed.
        if (!CanSign)
        {
            return;
        }
        SingleInstance<BuyGoodInfoData>.GetInstance().SaveCurrSignInIndex(index);
        Debug.Log(SingleInstance<BuyGoodInfoData>.GetInstance().CurrSignInIndex.Count);
        // LastTime is saved as the full network time, but CanSign compares only its date.
        SingleInstance<BuyGoodInfoData>.GetInstance().SaveLastTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
        SingleInstance<PlayerDataManager>.GetInstance().GetReward(59,CashFrom.Sign);
        UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(new int[] { 59 }));
    }
    public bool CanSign
    {
        get
        {
            // Days counts whole days from BuyTime to today's midnight. For example, BuyTime at
            // midnight on the 1st and today 31 days later give 31, so sign-in closes. Any
            // time-of-day part in BuyTime is dropped, because TimeSpan.Days truncates the
            // remainder.
            if ((SingleInstance<CoreData>.GetInstance().CurrNetTime.Date - SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime).Days >= 31)
            {
                return false;
            }
            if (SingleInstance<BuyGoodInfoData>.GetInstance().LastTime.Date == SingleInstance<CoreData>.GetInstance().CurrNetTime.Date)
            {
                return false;
            }
            return true;
        }
    }

    public void CheckFastRchargeGiftIsShow(bool isShow)
    {
        // The value is written only when it changes, so repeated calls with the same value store
        // nothing.
        if (isShow == SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsShow)
        {
            return;
        }
        else
        {
            SingleInstance<BuyGoodInfoData>.GetInstance().SetFastRchargeGiftIsShow(isShow);
        }
    }

    public void CheckFastRchargeGiftIsRecevie(bool isShow)
    {
         if (isShow == SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsRecevie)
        {
            return;
        }
        else
        {
            SingleInstance<BuyGoodInfoData>.GetInstance().SetFastRchargeGiftIsReceive(isShow);
        }
    }

}
