using System;
using UnityEngine;

/// <summary>
/// 时间计算工具
/// </summary>
public class TimeTool
{
    /// <summary>
    /// 两个时间间隔 分钟
    /// </summary>
    /// <param name="time01"></param>
    /// <param name="time02"></param>
    /// <returns></returns>
    public static double TimeDelMin(DateTime time01, DateTime time02)
    {
        // Returns 0 when time01 is not earlier, so the result is never negative.
        if (time01 >= time02)
        {
            return 0;
        }
        TimeSpan span = time02 - time01;
        return span.TotalMinutes;
    }

    /// <summary>
    /// 两个时间间隔 秒
    /// </summary>
    /// <param name="time01"></param>
    /// <param name="time02"></param>
    /// <returns></returns>
    public static double TimeDelSec(DateTime time01, DateTime time02)
    {
        if (time01 >= time02)
        {
            return 0;
        }
        TimeSpan span = time02 - time01;
        return span.TotalSeconds;
    }

    /// <summary>
    /// 获取时间1与时间2相隔的天数（1开始）
    /// </summary>
    /// <param name="time01"></param>
    /// <param name="time02"></param>
    /// <returns></returns>
    public static int GetDelDayIndex(DateTime time01, DateTime time02)
    {
        // Counts calendar days starting at 1. For example, 23:00 one day to 01:00 the next gives
        // 2, later on the same day gives 1, and equal or earlier gives 0.
        if (time01 >= time02)
        {
            return 0;
        }
        TimeSpan span = time02.Date - time01.Date;
        return (int)span.TotalDays + 1;
    }

    public static DateTime GetTimeByDelSec(DateTime time,float delSec)
    {
        return time.AddSeconds(delSec);
    }

    /// <summary>
    /// 判断是不是同一天
    /// </summary>
    /// <param name="time1"></param>
    /// <param name="time2"></param>
    /// <returns></returns>
    public static bool IsSameDay(DateTime time1, DateTime time2)
    {
        // Only the date parts are compared, so the time of day is ignored.
        return time1.Date == time2.Date;
    }
}
