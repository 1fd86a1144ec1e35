/// <summary>
/// 游戏状态定义
/// </summary>
public enum GameStateType
{
    /// <summary>
    /// Min and Max bound the real states. The real states lie strictly between them.
    /// </summary>
    Min = 0,
    Ready = 1,
    MainMenu = 2,
    Battle = 3,
    Max = 4,
}

/// <summary>
/// 资源的本地路径定义
/// </summary>
public enum ResourceType
{
    UIView,// 主界面UI资源
    UIItem,// 界面item|prefab
    MainGame,// 主场景资源
}

/// <summary>
/// Json数据类型定义
/// </summary>
public enum JsonDataType
{
    /// <summary>
    /// Min and Max are range markers. The entries between them rely on implicit numbering, so
    /// adding one in the middle shifts the numbers of all entries after it.
    /// </summary>
    Min = 0,
    Player,
    PowerRecovery,
    PlayerBag,
    Level,
    Customer,
    Guide,
    Ad,
    SignIn,
    Set,
    MysticalNpc,
    Inspect,
    ModLock,
    Decorate,
    Goods,
    MysticalShopProp,
    LocalDataCtrl,
    Max,
}


/// <summary>
/// UI枚举量
/// </summary>
public enum UICtrlType
{
    /// <summary>
    /// Min and Max bound the real screen types. Entries after AppInit are numbered implicitly, so
    /// insert new ones only just before Max.
    /// </summary>
    Min = 0,
    AppInit = 1,
    MainMenu,
    Top,
    Battle,
    ChangeLevel,
    ReadyPanel,
    PropPanel,
    Illustrations,
    UpdateRecipe,
    Settlement,
    WarnPage,
    Guide,
    Reward,
    GuestMenuPanel,
    GuestTalk,
    GuideLabel,
    Ad,
    Sign,
    MonthlySign,
    SignIn,
    Set,
    Role,
    Shop,
    Share,
    ModUnlock,
    Decorate,
    MysticalStore,
    Max
}

/// <summary>
/// UI画布枚举量
/// </summary>
public enum UICanvasType
{
    /// <summary>
    /// The numeric order matches the drawing order from bottom to top.
    /// </summary>
    Bottom = 0, // 主场景绘制界面
    Cover = 1, // 整个UI的相同大小界面
    Top = 2 // UI上层界面
}

/// <summary>
/// 关卡成功判定条件
/// </summary>
public enum LevelPassCond
{
    ThiefCount = 1,
    TrashCount = 2,
    CustomerLeave = 3,

}

/// <summary>
/// 关卡开启条件
/// </summary>
public enum LevelCfgCond
{
    Pan = 1,
    OnlyPan = 2,
    PanCount = 3,
    RecipeCount = 4,
    Recipe = 5,
    RecipeLevel = 6,
    OnlyRecipe = 7,
    RecipeCountLess = 8,
}


public enum GoodsType
{
    Rebuy = 1, 
    SingleBuy = 2, 
    TimeBuy = 3 
}

/// <summary>
/// 奖励类型
/// </summary>
public enum RewardType
{
    /// <summary>
    /// The values are explicit. The recipe screen uses Cash for the diamond icon and Coin for the
    /// other currency.
    /// </summary>
    Pan = 1,
    Recipe = 2,
    Customer = 3,
    BattleItem = 4,
    Cash = 5,
    Chapter =6,
    Coin = 7,
    Power = 8,
    Decoration =9,
    /// <summary>
    /// Not a type: the id of the Reward row that a share pays (ShareSDKManager passes it as a Reward id).
    /// </summary>
    RMB = 60,
}

/// <summary>
/// 频道类型定义
/// </summary>
public enum Channel
{
    Test,
    TapTap,
    Egame,
    Ios,
    Tencent,
    Huawei,
    Iqiyi,
    m4399,
    Meitu,
    Anzhi,
    Huluxia,
    Yeshen,
    Weixin,
    Youpinwei,
    Haoyoukuai,
    Debug, // 调试渠道，放在最后使默认值仍为Test
}

/// <summary>
/// 指引的结束方式
/// </summary>
public enum GuideEndType
{
    ClickTar,
    Wait4Msg,
    Wait2Tap, // UIDataGuide的默认值
    /// <summary>
    /// UIGuide advances through the targets and ends only for ClickAllTar, while every step passes
    /// ClickTar and none is ended from outside, so the two are the same value.
    /// </summary>
    ClickAllTar = ClickTar,
}

/// <summary>
/// 图片资源类型
/// </summary>
public enum SpriteType
{
    Common, // 公共
    Recipe, // 菜谱
    Npc, // Npc头像
    Decorate,//装修
}

/// <summary>
/// 体力增加的原因
/// </summary>
public enum PowerFrom
{
    Recovery = 1, // 回复增加
    Reward = 2, // 奖励增加
    Buy = 3, // 购买
}

/// <summary>
/// 会话中数值变化回调事件定义
/// </summary>
/// <param name="value"></param>
public delegate void IntValueChangeEvent(int value);

public enum ModLockState
{
    Lock,
    ShowUnlock,
    Unlock,
}
