/*
 * Starts Umeng analytics on wake and bridges login and payment to the current Android activity
 * through JNI. OnLogin and OnPay call methods on that activity, and the four result methods take a
 * string. The pay results are passed on to sdk_manager.
 */
using UnityEngine;

public class SDKManager : Singleton<SDKManager> {

	void Awake()
	{
		Debug.Log("SDKManager Egame");
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Egame");
	}

	public void OnLogin()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.LogFormat("OnLogin {0} {1}", jc, jo);
		jo.CallStatic("Test");
		jo.Call("Login");
		jo.Dispose();
		jc.Dispose();
	}

	public void OnPay(string product,int price)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.LogFormat("OnPay {0} {1} {2}", jc, jo,product);
		jo.Call("Buy",product,price);
		jo.Dispose();
		jc.Dispose();
	}

	public void OnLoginSuccess(string str)
	{
		Debug.Log("OnLoginSuccess "+str);
	}

	public void OnLoginFail(string str)
	{
		Debug.Log("OnLoginFail "+str);
		// Each reported failure starts another login attempt, with no limit on retries.
		OnLogin();
	}

	public void OnPaySuccess(string str)
	{
		Debug.Log("OnPaySuccess: "+str);
		// Maps a product code to its position plus one, matching the numbers PayManager sends, so
		// "TOOL4" sends 2.
		for(int i=0;i<PayManager.PRODUCTS2.Length;i++)
		{
			if (str == PayManager.PRODUCTS2[i])
			{
				Utils.CallMethod("sdk_manager","payfinished",new object[]{i+1});
				break;
			}
		}
	}

	public void OnPayFail(string str)
	{
		Debug.Log("OnPayFail "+str);
		Utils.CallMethod("sdk_manager","payfailed",new object[]{});
	}
}
