/*
 * Sets up two rewarded-video providers when the object wakes, and plays an ad from whichever one
 * is ready when ShowRewardedAds is called. The event handlers registered in Awake log provider
 * callbacks. A finished ad on either provider sends "adsfinished" to ads_manager through
 * Utils.CallMethod, and the Vungle playable event keeps bAdsReady current. ShowRewardedAds tries
 * OneWaySDK first, then Vungle, and otherwise reports "adsnotready".
 */
using UnityEngine;
using com.adjust.sdk;
using UnityEngine.UI;

public class AdsManager : Singleton<AdsManager> {

	/// <summary>
	/// Only the Vungle playable event writes this, so it stays false until Vungle first reports a
	/// playable ad.
	/// </summary>
	private bool bAdsReady;

	private string OneWaySDk_Android_ID = "YOUR_ONEWAY_ANDROID_ID";
	private string OneWaySDk_Iphone_ID = "YOUR_ONEWAY_IOS_ID";

	private static string Unity_AD_ID;//unity
	private static string Vungle_ID;
	private static string Vungle_AD_ID;

	void Awake()
	{
		Unity_AD_ID = "YOUR_UNITY_ADS_GAME_ID";

		Vungle_ID = "YOUR_VUNGLE_APP_ID";
		Vungle_AD_ID = "YOUR_VUNGLE_PLACEMENT_ID";

		OneWaySDK.init(OneWaySDk_Iphone_ID, OneWaySDk_Android_ID, false);
		Debug.Log("oneway init");
		OneWaySDK.onOneWaySDKReadyEvent += (string placement) =>
		{
			Debug.Log("OneWaySDK is Ready for placement: " + placement);
		};
		OneWaySDK.onOneWaySDKDidStartEvent += (string placement) =>
		{
			Debug.Log("OneWaySDK start to show placement: " + placement);
		};
		OneWaySDK.onOneWaySDKDidFinishEvent += (string placement, string state) =>
		{
			Debug.Log("OneWaySDK Finished placement " + placement   + "finish state is :" + state);
			Utils.CallMethod("ads_manager","adsfinished",new object[]{});
		};
		OneWaySDK.onOneWaySDKDidErrorEvent += (string err, string msg) =>
		{
			Debug.Log("OneWaySDK is err: " + err + ",message:" + msg);
		};

		// Only this one placement id is registered, and ShowRewardedAds plays that same id.
		Vungle.init( Vungle_ID, new string[]{ Vungle_AD_ID } );
		Debug.Log("Vungle init");
		Vungle.onAdStartedEvent += ( placementID ) => 
		{ 
			Debug.Log( "Ad " + placementID + " is starting!  Pause your game " +
				" animation or sound here." ); 

		};


		Vungle.onAdFinishedEvent += ( placementID, args ) =>
		{
			Debug.Log( "Ad finished - " 
				+ "placementID " + placementID 
				+ ", was call to action clicked:" + args.WasCallToActionClicked 
				+ ", is completed view:" + args.IsCompletedView );
			Utils.CallMethod("ads_manager","adsfinished",new object[]{});
		};
		Vungle.adPlayableEvent += ( placementID, adPlayable ) =>
		{
			Debug.Log( "Ad's playable state has been changed! " 
				+ "placementID " + placementID
				+ ". Now: " + adPlayable );
			
			// Mirrors the reported state for ShowRewardedAds, then asks Vungle to load this
			// placement again on every state change.
			bAdsReady = adPlayable;
			Vungle.loadAd(placementID);
		};
		Vungle.onLogEvent += ( log ) => 
		{ 
			Debug.Log( "Log: " + log ); 
		};
		Vungle.onInitializeEvent += () =>
		{
			Debug.Log("Vungle initialized");
		};
	}

	/// <summary>
	/// Forwards the application's pause and resume to Vungle.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			Vungle.onPause();
		}
		else
		{
			Vungle.onResume();
		}
	}

	public void ShowRewardedAds()
	{
		Debug.Log("ShowRewardedAds-bAdsReady" + bAdsReady);

		// OneWaySDK takes priority, and Vungle is used only when OneWaySDK is not ready.
		if(OneWaySDK.IsReady())
		{
			OneWaySDK.show();
		}else if (bAdsReady) 
		{
			Vungle.playAd(Vungle_AD_ID);
		}else
		{
			Utils.CallMethod("ads_manager","adsnotready",new object[]{});
		}
	}
}
