using UnityEngine;

#if UNITY_ANDROID || UNITY_IOS || UNITY_IPHONE || UNITY_WSA || UNITY_EDITOR
using Umeng;

public class UmengSDKManager : SingleInstance<UmengSDKManager>
{
    public override void OnInstance()
    {
        base.OnInstance();
        Init();
    }

    private void Init()
    {
        Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", App.instance.channelType.ToString());
        Analytics.SetLogEnabled(false); 
    }

    public void OnPay(float price, int reward)
    {
        GA.Pay(price, 7, reward);
    }

    public void OnGetCash(int reward,CashFrom type)
    {
        GA.Bonus(reward, (int)type);
    }
}

#endif
