/*
 * Handles purchases by recharge id. It credits goods at once in free-recharge mode; otherwise it
 * hands the payment to the SDK, which reports back through RechargeSuccess or RechargeFail by
 * goodsId. On success it grants the configured cash, coin and power and notifies listeners. It may
 * also show the value gift and refresh the main menu, and it reports the payment to Umeng.
 */
using UnityEngine;

public class RechargeManager : SingleInstance<RechargeManager> {

    public delegate void OnRechargeResult(bool result, int id);
    private OnRechargeResult onRechargeResult;

    /// <summary>
    /// 开始充值
    /// </summary>
    /// <param name="rechargeId"></param>
    public void StartRecharge(int rechargeId) {
        Recharge recharge = GetGoodsByRechargeId(rechargeId);
        if (recharge == null) {
            Debug.LogWarning("can not find goods by rechargeId , id is : " + rechargeId);
            return;
        }

        // Free-recharge mode skips the SDK and runs the success path right away. The Umeng payment
        // report at the end is skipped as well.
        if (App.instance.rechargeFree) {
            RechargeSuccess(recharge.goodsId);
        }
        else {
            RechargeSDKCtrl.instance.Pay(rechargeId);
        }
    }

    /// <summary>
    /// 充值成功
    /// </summary>
    public void RechargeSuccess(string goodsId) {
        Debug.LogWarning("recharge success : " + goodsId);
        // 数据层，发放对充值物品的奖励
        Recharge recharge = GetGoodsByGoodsId(goodsId);
        if(recharge == null) {
            Debug.LogWarning("can not find goods by goodsId , name is : " + goodsId);
            return;
        }
        // Cash is tagged as Recharge for analytics. Power uses the Buy source, so it is not capped
        // at the maximum.
        SingleInstance<PlayerDataManager>.GetInstance().GetCash(recharge.cash, CashFrom.Recharge);
        SingleInstance<PlayerDataManager>.GetInstance().GetCoin(recharge.coin);
        SingleInstance<PlayerDataManager>.GetInstance().GetPower(recharge.power, PowerFrom.Buy);

        if (onRechargeResult != null) {
            onRechargeResult(true, recharge.id);
        }

        // While the value gift has not been received, every successful recharge checks again
        // whether to show it. The main menu is refreshed only when it exists and is visible.
        if (!SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsRecevie) {
            SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckFastRchargeGiftIsShow(true);
            // 是否关闭界面中的“超值礼包”文字确认
            UIMainMenu mainUI = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
            if (mainUI != null && mainUI.isShow) {
                mainUI.CheckSpecialEvents();
            }
        }

        if (!App.instance.rechargeFree) {
            SingleInstance<UmengSDKManager>.GetInstance().OnPay(recharge.price, recharge.cash);
        }
    }

    /// <summary>
    /// 充值失败
    /// </summary>
    public void RechargeFail(string goodsId) {
        Debug.LogWarning("recharge fail : " + goodsId);
        Recharge recharge = GetGoodsByGoodsId(goodsId);
        if (recharge == null) {
            Debug.LogWarning("can not find goods by goodsId , goodsId is : " + goodsId);
            return;
        }

        if (onRechargeResult != null) {
            onRechargeResult(false, recharge.id);
        }
    }

    /// <summary>
    /// 通过goodsId 获取充值物品
    /// </summary>
    /// <param name="goodsId"></param>
    /// <returns></returns>
    public Recharge GetGoodsByGoodsId(string goodsId) {
        // Linear scan that returns the first match. It returns null when nothing matches, and
        // every caller here logs and returns in that case.
        Recharge goods = null;
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++) {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].goodsId == goodsId) {
                return SingleInstance<CoreStaticData>.GetInstance().RechargeList[i];
            }
        }
        return goods;
    }

    /// <summary>
    /// 通过rechargeId 获取充值物品
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Recharge GetGoodsByRechargeId(int id) {
        Recharge goods = null;
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++) {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id == id) {
                return SingleInstance<CoreStaticData>.GetInstance().RechargeList[i];
            }
        }
        return goods;
    }

    public void SetOnRechargeResult(OnRechargeResult action, bool isAdd) {
        if (isAdd) {
            onRechargeResult += action;
        }
        else {
            onRechargeResult -= action;
        }
    }
}
