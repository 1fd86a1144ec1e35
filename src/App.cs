/*
 * Starts the game in scene 1: Awake sets up the shared UI and recharge objects, Start reaches the
 * Ready state only once the time request calls back, and every later frame and focus change is
 * passed to AppManager.
 */
using UnityEngine;

/// <summary>
/// 游戏入口：场景1中的组件。创建UI中心和充值控制，驱动AppManager，取得时间后开始加载
/// </summary>
public class App : MonoBehaviour
{
    public static App instance;

    public Channel channelType; // 渠道

    public bool getNetTime; // 使用网络时间，否则用设备时间
    public bool rechargeFree; // 充值不经过支付直接成功
    public bool ignoreAd; // 跳过广告
    public bool ingoreShare; // 跳过分享
    public bool unlockMod; // 解锁全部功能
    public bool selectAllLevel; // 可选全部关卡
    public bool fastLevel; // 快速关卡
    public bool ignoreNoviceGuide; // 跳过新手引导
    public int levelStartIndex; // 调试渠道的起始关卡，从1开始，0不使用

    void Awake()
    {
        instance = this;
        // Created in Awake because adding the component runs its Awake at once, so
        // UICenter.instance is set before Start shows the init panel.
        new GameObject("UICenter").AddComponent<UICenter>();
        new GameObject("RechargeSDKCtrl").AddComponent<RechargeSDKCtrl>();
    }

    void Start()
    {
        // The state handlers must be registered before the first ChangeGameState.
        SingleInstance<GameStateManager>.GetInstance().RegisterGameStateEvent();
        UICenter.instance.ShowUI(UICtrlType.AppInit);
        // Ready is entered from the time request's callback, so nothing past the init panel starts
        // until the time is known.
        SingleInstance<CoreDataManager>.GetInstance().GetNetTime(() => SingleInstance<GameStateManager>.GetInstance().ChangeGameState(GameStateType.Ready));
    }

    void Update()
    {
        SingleInstance<AppManager>.GetInstance().InvokeOnUpdate();
    }

    void OnApplicationFocus(bool focus)
    {
        SingleInstance<AppManager>.GetInstance().InvokeOnFocus(focus);
    }
}
