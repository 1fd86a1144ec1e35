/*
 * Routes a recharge to one of two Android activity payment methods by its price and passes payment
 * success on to the recharge manager. egamePay reads the entry from CoreStaticData, then GoodsPay
 * or ThirdPay calls the current Unity activity.
 */
using UnityEngine;

public class egameSDK : Singleton<egameSDK>
{
    void Awake()
    {
        // Keeps this object across scene loads so PaySucces can still be reached after a scene
        // change.
        DontDestroyOnLoad (gameObject);
    }


    /// <summary>
    /// 调用爱游戏SDK 中开发商使用的支付类
    /// </summary>
    /// <param name="rechargeId">充值项编号</param>

    public  void egamePay(int  rechargeId)
    {
        // A price of 30 or less goes to GoodsPay with only the goods id; a price of 31 calls
        // ThirdPay with "31" and the goods id.
        if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].price > 30) {
            ThirdPay (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].price.ToString (), SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsId);
        } else {
            GoodsPay (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsId);
        }
    }
  


#region 计费接口


    /// <summary>
    /// 爱游戏计费一次
    /// </summary>
    /// <param name="ToolAlias">计费点---不限制字符长度</param>
    public void GoodsPay (string ToolAlias)
    {
        AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("egamePay",ToolAlias); //不限制字符长度
        Debug.Log ("Unity  调用了爱游戏支付方法--GoodsPay");
    }

    public void ThirdPay (string ToolAlias, string goodsId)
    {
        AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
        // The price string and the goods id arrive at the Java method egamePay2 as two separate
        // arguments.
        jo.Call ("egamePay2", new object[] {
            ToolAlias,
            goodsId
        });
        Debug.Log ("Unity  调用了爱游戏支付方法---ThirdPay");
    }

    /// <summary>
    /// 支付成功回调
    /// </summary>
    /// <param name="goodsId">商品编号</param>
    public void PaySucces (string goodsId)
    {
        Debug.Log ("Unity---支付成功回调---" + goodsId);
        SingleInstance<RechargeManager>.GetInstance().RechargeSuccess(goodsId);
 

    }
    #endregion
}
