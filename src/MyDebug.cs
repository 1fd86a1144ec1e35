using UnityEngine;

/// <summary>
/// 自定义 Debug 类
/// </summary>
public class MyDebug
{
    /// <summary>
    /// When false, all three methods drop every message, errors included.
    /// </summary>
    public static bool CanLog = true;

    public static void LogInfo(object message)
    {
        if (!CanLog) { return; }

        Debug.Log(message);
    }

    /// <summary>
    /// 警示
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarn(object message)
    {
        if (!CanLog) { return; }

        Debug.LogWarning(message);
    }

    /// <summary>
    /// 错误
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        if (!CanLog) { return; }

        Debug.LogError(message);
    }
}
