/*
 * Obtains the current time, from the network when App.instance.getNetTime is set and from the
 * local clock otherwise, and stores it in CoreData. After a successful fetch it adds the unscaled
 * seconds of each frame through AppManager's update hook.
 */
using System;

public class CoreDataManager : SingleInstance<CoreDataManager>
{
    private Action onGetNetTime = null;
    public void GetNetTime(Action onComplete)
    {
        // Only the latest callback is kept; a second call made before completion replaces the
        // first.
        onGetNetTime = onComplete;
        if (App.instance.getNetTime)
        {
            NetTimeManager.GetNetTime(OnGetNetTime);
        }
        else
        {
            OnGetNetTime(true, DateTime.Now);
        }
    }

    private void OnGetNetTime(bool result, DateTime time)
    {
        if (result)
        {
            // The elapsed seconds count from the new time, and the tick is added only once.
            SingleInstance<CoreData>.GetInstance().SetNetTime(time);
            SingleInstance<CoreData>.GetInstance().ResetNetTimeDelSec();
            SingleInstance<AppManager>.GetInstance().SetOnUpdate(NetTimeRun, false);
            SingleInstance<AppManager>.GetInstance().SetOnUpdate(NetTimeRun, true);
        }
        // The callback runs even when the fetch fails, and the previously stored time is left in
        // place.
        UITool.InvokeAction(onGetNetTime);
        onGetNetTime = null;
    }

    private void NetTimeRun()
    {
        SingleInstance<CoreData>.GetInstance().ChangeNetTimeDelSec(UnityEngine.Time.unscaledDeltaTime);
    }

    
}
