using UnityEngine;

#if UNITY_ANDROID || UNITY_IOS || UNITY_IPHONE || UNITY_WSA || UNITY_EDITOR
using onewayUnity;

public class OneWaySDKManager : SingleInstance<OneWaySDKManager>
{
    private float currCheckTime = 30;         //当前30秒检查加载广告
    public override void OnInstance()
    {
        base.OnInstance();
        Init();
    }

    private void Init()
    {
        if (App.instance.ignoreAd)
            return;
        //init oneway sdk
        OneWaySDK.configure("YOUR_ONEWAY_APP_ID", "YOUR_ONEWAY_APP_KEY");

        RegisterEvent();
        SingleInstance<AppManager>.GetInstance().SetOnUpdate(CheckLoadAd, true);
    }

    private void RegisterEvent()
    {
        //sample for rewardedAd event
        OneWaySDK.onRewardedAdReadyEvent += () => {
            Debug.Log("OneWaySDK RewardedAd Ready");
        };

        OneWaySDK.onRewardedAdShowEvent += (tag) => {
            Debug.Log("OneWaySDK RewardedAd Show for tag: " + tag);
        };

        OneWaySDK.onRewardedAdClickEvent += (tag) => {
            Debug.Log("OneWaySDK RewardedAd Click for tag: " + tag);
        };

        OneWaySDK.onRewardedAdCloseEvent += (tag, state) =>
        {
            Debug.Log("OneWaySDK RewardedAd Close for tag: " + tag + " state is: " + state);
            SingleInstance<AdDataManager>.GetInstance().WatchAdEnd();
            LoadAd();
        };

        //sample for InterstitialAd event
        OneWaySDK.onInterstitialAdReadyEvent += () => {
            Debug.Log("OneWaySDK InterstitialAd Ready ");
        };

        OneWaySDK.onInterstitialAdShowEvent += (tag) => {
            Debug.Log("OneWaySDK InterstitialAd Show for tag: " + tag);
        };

        OneWaySDK.onInterstitialAdClickEvent += (tag) => {
            Debug.Log("OneWaySDK InterstitialAd Click for tag: " + tag);
        };

        OneWaySDK.onInterstitialAdCloseEvent += (tag, state) => {
            Debug.Log("OneWaySDK InterstitialAd Close for tag: " + tag + " state is: " + state);
        };

        OneWaySDK.onInterstitialImageAdReadyEvent += () => {
            Debug.Log("OneWaySDK InterstitialImageAd Ready ");
        };

        OneWaySDK.onInterstitialImageAdShowEvent += (tag) => {
            Debug.Log("OneWaySDK InterstitialImageAd Show for tag: " + tag);
        };

        OneWaySDK.onInterstitialImageAdClickEvent += (tag) => {
            Debug.Log("OneWaySDK InterstitialImageAd Click for tag: " + tag);
        };

        OneWaySDK.onInterstitialImageAdCloseEvent += (tag, state) => {
            Debug.Log("OneWaySDK InterstitialImageAd Close for tag: " + tag + " state is: " + state);
        };

        OneWaySDK.onOneWaySDKDidErrorEvent += (err, msg) =>
        {
            Debug.Log("OneWaySDK is err: " + err + " , message: " + msg);
        };

    }

    private void CheckLoadAd()
    {
        if (currCheckTime >= 30)
            LoadAd();
        else
            currCheckTime += Time.deltaTime;
    }

    private void LoadAd()
    {
        currCheckTime = 0;
        if (!OneWaySDK.isRewardedAdReady())
        {
            OneWaySDK.initRewardedAd();
        }
    }

    public bool PlayAd()
    {
        if (PlayRewardAd())
            return true;
        LoadAd();
        return false;

    }
    public bool PlayRewardAd()
    {
        if (OneWaySDK.isRewardedAdReady())
        {
            OneWaySDK.showRewardedAd("tag");
            return true;
        }
        else
        {
            Debug.Log("reward ad not ready");
            return false;
        }
    }

    //show interstital ad
    public bool PlayInterstitialAd()
    {
        if (OneWaySDK.isInterstitialAdReady())
        {
            OneWaySDK.showInterstitialAd("tag");
            return true;
        }
        else
        {
            Debug.LogWarning("interstitial ad not ready");
            return false;
        }
    }

    // show interstitial image ad
    public bool PlayImageAd()
    {
        if (OneWaySDK.isInterstitialImageAdReady())
        {
            OneWaySDK.showInterstitialImageAd("tag");
            return true;
        }
        else
        {
            Debug.LogWarning("image ad not ready");
            return false;
        }
    }
}
#endif
