/// <summary>
/// 战斗状态定义
/// </summary>
public enum BattleState
{
    Playing,
    Pause,
    GameOver,
    // The code tests for Normal and Battle while only Playing is ever set: both name that same state.
    Normal = Playing,
    Battle = Playing,
}

/// <summary>
/// 战斗中经营模式定义
/// </summary>
public enum BattleMod
{
    Normal, //正常
    Crazy, // 超级经营
}

/// <summary>
/// 锅具状态
/// </summary>
public enum BattlePanState
{
    /// <summary>
    /// 初始化 没有菜
    /// </summary>
    Wait = 0,
    /// <summary>
    /// 一煎中
    /// </summary>
    FirstCooking = 1,
    /// <summary>
    /// 一煎完成
    /// </summary>
    FirstDone = 2,
    /// <summary>
    /// 二煎中
    /// </summary>
    SecondCooking = 3,
    /// <summary>
    /// 二煎完成(失败 已超过（9s）
    /// </summary>
    SecondDone = 4,
    /// <summary>
    /// 超时被烧死
    /// </summary>
    OverCooked = 5,
}

/// <summary>
/// 客人的状态
/// </summary>
public enum BattleCustomerState
{
    Leave = 0, // 客人离开
    Wait = 1, // 客人等待
    Eat = 2, // 吃饭
}
