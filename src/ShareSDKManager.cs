/*
 * Shares a screenshot through the ShareSDK singleton and rewards the player when a share succeeds.
 * OnInstance hooks the five result handlers; ShareShotScreen records what is being shared,
 * captures the screen and opens the platform list, and OnShareResultHandler later grants the
 * reward through GetShareReward and reports the outcome to subscribers of the result event. With
 * App.instance.ingoreShare set, nothing is captured and success is reported and rewarded at once.
 */
using System.Collections;
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareSDKManager : SingleInstance<ShareSDKManager>
{


    //分享结果回调
    public delegate void OnShareResult(bool success);
    /// <summary>
    /// Subscribers are added and removed through SetOnShareResultEvent and receive true only for a
    /// successful share.
    /// </summary>
    OnShareResult onShareResultEvent;

    ShareSDK shareSDK;
    /// <summary>
    /// Set only when ShareSDK.instance exists; once true, InitShareSDK returns early, so the
    /// handlers are hooked at most once, and while false ShareShotScreen only warns.
    /// </summary>
    bool isInit = false;

    /// <summary>
    /// Kept between ShareShotScreen and the later callback that reads them in GetShareReward;
    /// starting a second share before the first answers overwrites them.
    /// </summary>
    private ShareFrom currShareFrom;
    private int recipeId;                   //配方id 查找sprite
    private int recipeLevel;                 //配方等级  查找sprite

    public override void OnInstance()
    {
        base.OnInstance();
        InitShareSDK();
    }

    public void SetOnShareResultEvent(bool add,OnShareResult action)
    {
        // add true subscribes, false unsubscribes; removing a delegate that was never added
        // changes nothing.
        if (add)
            onShareResultEvent += action;
        else
            onShareResultEvent -= action;
    }

    private void InitShareSDK()
    {
        if (isInit)
            return;
        onShareResultEvent = null;
        shareSDK = ShareSDK.instance;
        if (shareSDK != null)
        {
            shareSDK.authHandler = OnAuthResultHandler;
            shareSDK.shareHandler = OnShareResultHandler;
            shareSDK.showUserHandler = OnGetUserInfoResultHandler;
            shareSDK.getFriendsHandler = OnGetFriendsResultHandler;
            shareSDK.followFriendHandler = OnFollowFriendResultHandler;
            isInit = true;
        }
        else
            isInit = false;
    }

    /// <summary>
    /// id and level matter only when shareFrom is Recipe; other sources are rewarded with nothing.
    /// </summary>
    public void ShareShotScreen(ShareFrom shareFrom,int id,int level)
    {
        currShareFrom = shareFrom;
        recipeId = id;
        recipeLevel = level;
        ///不走ssk进度
        if (App.instance.ingoreShare)
        {
            // Here subscribers hear success before the reward is granted, the reverse of the order
            // in OnShareResultHandler.
            if (onShareResultEvent != null)
                onShareResultEvent(true);
            GetShareReward();
            return;
        }
        if (!isInit)
        {
            Debug.LogWarning("ShareSDK:  not init");
            return ;
        }
        // The fixed name means each share replaces the previous screenshot file.
        string fileName = "screenShot.png";
        // On device a bare file name is written relative to persistentDataPath, which is why
        // imagePath is rebuilt from it below.
        Application.CaptureScreenshot(fileName);
        string imagePath = Application.persistentDataPath + "/" + fileName;
        ShareContent content = new ShareContent();
        content.SetImagePath(imagePath);
        //内置图片分享type为ShareType.Image  外置图片分享type为ShareType.ImageData(Image和ImageData是ShareSDK的枚举)
        content.SetShareType((int)ShareType.ImageData);
        // The screenshot file is written only at the end of this frame, and a wait starts at the
        // frame's end, so the list opens once the file is there.
        Singleton<IEManager>.Instance.DelayAction(0, () => shareSDK.ShowPlatformList(null, content, 100, 100));
    }

    private void GetShareReward()
    {
        switch (currShareFrom)
        {
            // A Recipe share grants one RMB reward tagged CashFrom.Share, records the recipe and
            // level as shared, and shows the reward panel for RMB.
            case ShareFrom.Recipe:
                SingleInstance<PlayerDataManager>.GetInstance().GetReward((int)RewardType.RMB,CashFrom.Share);
                SingleInstance<PlayerData>.GetInstance().AddToShareRecipe(recipeId,recipeLevel);
                UICenter.instance.ShowUIWithData(UICtrlType.Reward,new UIDataReward(new int[]{(int)RewardType.RMB}));
                break;
            default:
                break;
        }
    }

    //认证回调
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {
        // Authorization results are only logged; nothing in this class acts on them.
        if (state == ResponseState.Success)
        {
            if (result != null && result.Count > 0)
            {
                Debug.Log("authorize success !Platform :" + type + "result count:" + result.Count);
            }
            else
            {
                Debug.Log("authorize success !Platform :" + type);
            }
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }

    //获取用户资料回调
    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {

        if (state == ResponseState.Success)
        {
            Debug.Log("get user info result :");
            Debug.Log(MiniJSON.jsonEncode(result));
            // Logs whether auth info exists for QQ, whatever platform this result came from.
            Debug.Log("AuthInfo:" + (shareSDK.GetAuthInfo(PlatformType.QQ) != null));
            Debug.Log("Get userInfo success !Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }


    //分享内容回调

    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {
        Debug.Log("share result... ResponseState :" + state + "  PlatformType : " + type);
        if (state == ResponseState.Success)
        {
            Debug.Log("share successfully - share result :");
            Debug.Log(MiniJSON.jsonEncode(result));
            // Only Success pays out; Fail and Cancel still reach subscribers, with false.
            GetShareReward();
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("share fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("share cancel !");
        }
        if (onShareResultEvent != null)
        {
            bool res = state == ResponseState.Success;
            onShareResultEvent(res);
        }

    }
    //获取好友列表回调
    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {
        // Friend-list results, like the follow results below, are only logged.
        if (state == ResponseState.Success)
        {
            Debug.Log("get friend list result :");
            Debug.Log(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }

    //添加关注回调
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            Debug.Log("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }
}
