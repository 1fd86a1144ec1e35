using UnityEngine;

/// <summary>
/// 充值SDK控制：记录进行中的订单并交给支付桥(egameSDK)，结果经RechargeManager回报后清除记录
/// </summary>
public class RechargeSDKCtrl : MonoBehaviour
{
    public static RechargeSDKCtrl instance;

    void Awake()
    {
        instance = this;
        SingleInstance<RechargeManager>.GetInstance().SetOnRechargeResult(OnRechargeResult, true);
    }

    /// <summary>
    /// The order is saved as pending before the bridge is called, so an order the bridge never
    /// answers is still known at the next start.
    /// </summary>
    public void Pay(int rechargeId)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetInRechargingGoodsId(SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsId);
        Singleton<egameSDK>.Instance.egamePay(rechargeId);
    }

    /// <summary>
    /// 加载结束时检查：上次运行留下的未回复订单按失败处理，从不发放
    /// </summary>
    public void CheckPay()
    {
        string goodsId = SingleInstance<ShopPropBuyInfoData>.GetInstance().InRechargingGoodsId;
        if (!string.IsNullOrEmpty(goodsId))
        {
            // Cleared first, since RechargeFail reports nothing for a goodsId it does not know.
            SingleInstance<ShopPropBuyInfoData>.GetInstance().SetInRechargingGoodsId(string.Empty);
            SingleInstance<RechargeManager>.GetInstance().RechargeFail(goodsId);
        }
    }

    private void OnRechargeResult(bool result, int id)
    {
        SingleInstance<ShopPropBuyInfoData>.GetInstance().SetInRechargingGoodsId(string.Empty);
    }
}
