/*
 * Resets the daily rewarded-ad record when the network date changes, and plays ads through the SDK
 * manager, reporting success or failure to every subscriber of one multicast callback.
 */
using UnityEngine;

public class AdDataManager : SingleInstance<AdDataManager> {

    public delegate void OnWatchResult(bool value);
    OnWatchResult onWatchResult;
    public override void OnInstance()
    {
        base.OnInstance();
        CheckAdInfo();
    }

    /// <summary>
    /// Compares calendar dates only, so the first check on a new day stores the current time with a
    /// count of 0.
    /// </summary>
    void CheckAdInfo()
    {
        if (SingleInstance<CoreData>.GetInstance().CurrNetTime.Date != SingleInstance<AdData>.GetInstance().MarkRewardAdTime.Date)
        {
            SingleInstance<AdData>.GetInstance().SetRwardAdInfo(SingleInstance<CoreData>.GetInstance().CurrNetTime, 0);
        }
    }

    public void WatchAd()
    {
        // Skipping ads reports success at once. A false return from PlayAd reports failure, but a
        // true return reports nothing here, so success then arrives only through WatchAdEnd.
        if(App.instance.ignoreAd)
        {
            WatchAdEnd();
        }
        else if (!SingleInstance<OneWaySDKManager>.GetInstance().PlayAd())
        {
            if (onWatchResult != null)
            {
                onWatchResult(false);
            }
        }
    }

    public void WatchAdEnd()
    {
        if (onWatchResult != null)
        {
            onWatchResult(true);
        }
    }

    public void SetOnWatchResult(OnWatchResult action, bool isAdd)
    {
        if (isAdd)
        {
            onWatchResult += action;
        }
        else
        {
            onWatchResult -= action;
        }
    }
}
