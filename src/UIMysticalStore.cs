/*
 * Runs the mystical store cover panel, which has three offers. Two are paid in coins: a
 * fixed-price good-feel gift and a battle-item gift with a random item. The third is a random
 * real-money recharge. Coin purchases check PlayerData.Coin first, then deduct, grant the item,
 * hide the offer, and record a sold-out flag and buy time through ShopPropBuyInfoDataManager. The
 * recharge goes through RechargeManager, and OnRechargeSuccess is passed to SetOnRechargeResult
 * with true in OnShow and with false in OnHide. Closing first asks for confirmation on a warning
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMysticalStore : UICtrlBase
{
    private UIDataMysticalStore mysticalStoreData;
    public MysticalStoreItem goodFeelGift;
    public MysticalStoreItem randomGift;
    public MysticalStoreItem propGift;
    public Button btnClose;
    public Transform tranGoodFeelIsover;
    public Transform tranPropIsover;
    public Transform tranGoodFeelBtn;
    public Transform tranPropBtn;

    public override void InitUI()
    {
        thisUIType = UICtrlType.MysticalStore;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnClose,Close);
    }

    public override void OnShow()
    {
        base.OnShow();
        mysticalStoreData = thisUIData as UIDataMysticalStore;
        InitView();
        SingleInstance<RechargeManager>.GetInstance().SetOnRechargeResult(OnRechargeSuccess, true);
    }

    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<RechargeManager>.GetInstance().SetOnRechargeResult(OnRechargeSuccess, false);

    }

    private void Close()
    {
        // Close does not hide the panel itself. It opens a warning page, and HidePanel is passed
        // as that page's callback.
        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "如果关闭神秘商店，神秘商店将会消失!!!!!!",HidePanel,null);
    }

    private void HidePanel()
    {
        // Offers hidden after a purchase are reactivated before the panel hides, so the next show
        // starts with all three visible. Their bought state then comes from the isover flags in
        // InitView.
        UITool.SetGameObjectActive(goodFeelGift, true);
        UITool.SetGameObjectActive(randomGift, true);
        UITool.SetGameObjectActive(propGift, true);

        UICenter.instance.HideUI(UICtrlType.MysticalStore);
    }

    private void InitView()
    {
        InitRandomGift();
        // Both sold-out flags come from ShopPropBuyInfoData, so an offer bought earlier shows its
        // sold-out mark instead of its buy button.
        InitGoodFeelGift(SingleInstance<ShopPropBuyInfoData>.GetInstance().GoodFeelIsover);
        InitPropGift(SingleInstance<ShopPropBuyInfoData>.GetInstance().PropIsover);
    }

    private void InitGoodFeelGift(bool isBuy)
    {
         goodFeelGift.SetNameTxt("好感礼包");
         // The shown price 3500 matches the amount BuyGoodFeelGift checks and deducts, so the two
         // must change together.
         goodFeelGift.SetbtnTxt("3500");
         if(!isBuy)
         {
             goodFeelGift.SetbtnBuyEvent(()=>BuyGoodFeelGift());
             UITool.SetGameObjectActive(tranGoodFeelBtn,true);  
             UITool.SetGameObjectActive(tranGoodFeelIsover,false);  
         }
         else
         {
             UITool.SetGameObjectActive(tranGoodFeelBtn,false);  
             UITool.SetGameObjectActive(tranGoodFeelIsover,true);  
         }
    }

    private void BuyGoodFeelGift()
    {
        // The coin check comes before UseCoin, so a player with 3499 coins only sees the warning
        // and nothing is deducted.
        if (SingleInstance<PlayerData>.GetInstance().Coin >= 3500)
        {
            UITool.SetGameObjectActive(goodFeelGift,false);
            SingleInstance<PlayerDataManager>.GetInstance().UseCoin(3500);
            SingleInstance<PlayerBagDataManager>.GetInstance().AddGoodFeelProp(1);
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "您已获得好感度道具！", ()=> SingleInstance<CoverViewManager>.GetInstance().HideWarnPage());
            SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SetGoodFeelIsover(true);
            SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SetMysticalShopPropBuyTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
        }
        else
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", () => SingleInstance<CoverViewManager>.GetInstance().HideWarnPage());
        }
    }

    private void InitRandomGift()
    {
        // Recharge entries whose goodsType is 2 are the candidates for the random offer.
        var _tempCashList = new System.Collections.Generic.List<Recharge>();
        _tempCashList.Clear();

        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].goodsType == 2)
            {
                _tempCashList.Add(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i]);
            }
        }
        // Random.Range with int bounds excludes the upper bound, so with 4 candidates the index is
        // 1, 2 or 3.
        Recharge item = _tempCashList[UnityEngine.Random.Range(1, _tempCashList.Count)];

        // Cash amounts of 180 and 500 get a split label; any other amount is shown as is.
        if (item.cash == 180)
        {
            randomGift.SetNameTxt("150+30");
        }
        else if (item.cash == 500)
        {
            randomGift.SetNameTxt("400+100");
        }
        else
        {
            randomGift.SetNameTxt(item.cash.ToString());
        }

        randomGift.SetbtnTxt(item.price + " 元");
        // The lambda captures item, so the buy button starts the recharge for the entry picked at
        // this show.
        randomGift.SetbtnBuyEvent(() => BuyRandomGift(item));
    }

    private void BuyRandomGift(Recharge item)
    {
        // This only starts the payment. Effects are played in OnRechargeSuccess when
        // RechargeManager reports back.
        SingleInstance<RechargeManager>.GetInstance().StartRecharge(item.id);
    }

    private void OnRechargeSuccess(bool result, int rechargeId)
    {
         if (result)
         {
          
             // Each reward kind with a positive amount in the RechargeDic entry for the reported
             // id flies from the random offer's icon, so an entry with both cash and coin plays
             // two effects. The offer is then hidden until HidePanel reactivates it.
             if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].cash > 0)
             {
                 SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Cash, randomGift.Icon.transform.position);
             }

             if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].coin > 0)
             {
                 SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Coin, randomGift.Icon.transform.position);
             }
  
             if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].power > 0)
             {
                 SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Power, randomGift.Icon.transform.position);
             }
  
             UITool.SetGameObjectActive(randomGift, false);
        }
    }

    private void InitPropGift(bool isBuy)
    {
        // Range(1, 4) gives 1, 2 or 3. The value is used as the BattleItemDic key and in the image
        // name, and it is picked again on every show.
        int randomProp = UnityEngine.Random.Range(1, 4);
        propGift.SetGoodsImg("battleItem" + randomProp.ToString());
        propGift.SetNameTxt(SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[randomProp].name + "礼包");
         // Item 2 costs 6000 coins, and items 1 and 3 cost 12000. Each branch sets the shown text
         // and the charged price together.
         if (randomProp == 1)
         {
             propGift.SetbtnTxt("12000");
             propGift.SetbtnBuyEvent(() => BuyPropGift(12000, randomProp));
         }
         else if (randomProp == 2)
         {
             propGift.SetbtnTxt("6000");
             propGift.SetbtnBuyEvent(() => BuyPropGift(6000, randomProp));
         }
         else
         {
             propGift.SetbtnTxt("12000");
             propGift.SetbtnBuyEvent(() => BuyPropGift(12000, randomProp));
         }

         // isBuy only switches between the buy button and the sold-out mark.
         if (!isBuy)
         {
             UITool.SetGameObjectActive(tranPropIsover,false);
             UITool.SetGameObjectActive(tranPropBtn,true);
         }
         else
         {
             UITool.SetGameObjectActive(tranPropIsover,true);
             UITool.SetGameObjectActive(tranPropBtn,false);
         }
    }

    private void BuyPropGift(int price,int randomProp)
    {
        if (SingleInstance<PlayerData>.GetInstance().Coin >= price)
        {
            SingleInstance<PlayerDataManager>.GetInstance().UseCoin(price);
            // GetBattleItem is called once per unit, so one purchase adds 5 of the chosen item,
            // matching the ×5 in the message.
            for (int i = 0; i < 5; i++)
            {
                SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(randomProp);
            }
            UITool.SetGameObjectActive(propGift, false);
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "您已获得" + SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[randomProp].name + " ×5", () => SingleInstance<CoverViewManager>.GetInstance().HideWarnPage());
            SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SetPropIsover(true);
            SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SetMysticalShopPropBuyTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
        }
        else
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", () => SingleInstance<CoverViewManager>.GetInstance().HideWarnPage());
        }
    }
}
