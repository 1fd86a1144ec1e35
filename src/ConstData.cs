/*
 * Game-wide tuning constants. Because they are const, their values are compiled into every class
 * that uses them.
 */
using UnityEngine;

public class ConstData
{
    public const int MAX_POWER = 10; //体力上限
    /// <summary>
    /// With 180 seconds per point, refilling from 0 to MAX_POWER takes 10 × 180 = 1800 seconds.
    /// </summary>
    public const int POWER_RECOVERY_TIME = 180; //一滴体力回复时间 秒
    public const int MAX_POT_COUNT = 3; //最大锅具数量
    public const int MAX_MENU_COUNT = 3; //最大烹饪菜谱数量
    public const int MAX_RECIPE_LEVEL = 3; //菜谱等级上限
    public const int MAX_NOVICEGUIDE_INDEX = 58; //新手指引数量
    public const int CUSTOMER_REFRESH_TIME = 180;//随机顾客刷新时间
    public const int MYSTICAL_REFRESH_TIME = 50;//神秘顾客刷新时间
    public const int LEVELUP_FAST_PRICE = 300;//菜谱升级加速消耗
    public const float THIEF_HP = 20;//小偷最大血量
    public const int MAX_SIT_CUSTOMER = 3;//座位上最大顾客数量,等于buffPosition数量
    public const float EATING_TIME = 2;//客户吃东西的时间
    public const float CRAZY_TIME = 20;//暴走液持续时间
    public const float CRAZY_FOOD_CREATE_TIME = 1;//暴走状态下的food生成食物间隔时间
    /// <summary>
    /// A normal 20-second crazy state at one food per second gives about 20 foods, far below this
    /// limit.
    /// </summary>
    public const int MAX_CRAZY_NUM = 600;//如果超过600个食物生成，还处于暴走状态，说明出错了
    public const int FOOD_STAY_TIME = 8;//食物在传送带上停留的时间
}
