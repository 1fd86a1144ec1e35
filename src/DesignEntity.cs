/// <summary>
/// 来源
/// </summary>
public enum CashFrom
{
    Recharge = 4,//充值
    Sign =5,//签到
    Level = 6,//通关
    Customer =7,//搬砖
    Ad = 8,//广告
    Share = 9,//分享
    DecorationSuit = 10,//装修之全部装修
    System = 11,//装修之系统赠送
}

public enum ChatOwnerType
{
    /// <summary>
    /// Public is -1, the only negative value.
    /// </summary>
    Public = -1,
    Self = 0,
    Customer = 1,
    Other = 10
}
/// <summary>
/// 装修类
/// </summary>
public enum DecorateType
{
    Wall = 1,// 墙
    Door  = 2,// 门
    Flower =3,// 花
    Table = 4,//桌子
    Ground = 5,//地面
}
public enum ShareFrom
{
    Recipe=0,
}
/// <summary>
/// 装修的来源
/// </summary>
public enum DecorationGetType
{
    /// <summary>
    /// other is 0 and shop is 1, by implicit numbering.
    /// </summary>
    other=0,
    shop,
}
