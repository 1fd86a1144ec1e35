/*
 * Keeps two multicast delegate lists, one for per-frame callbacks and one for focus changes.
 * Callers subscribe or unsubscribe through the Set methods, and the Invoke methods call every
 * current subscriber in the order it was added.
 */
using UnityEngine;

public class AppManager : SingleInstance<AppManager>
{
    public delegate void OnUpdateEvent();
    OnUpdateEvent onUpdateEvent;

    public delegate void OnFocusEvent(bool isFocus);
    OnFocusEvent onFocusEvent;

    public AppManager()
    {
    }

    /// <summary>
    /// 添加或移除Update事件
    /// </summary>
    /// <param name="isAdd">是否是添加操作</param>
    /// <param name="action">Update中需要执行的方法</param>
    public void SetOnUpdate(OnUpdateEvent action, bool isAdd)
    {
        if (isAdd)
        {
            // Adding the same method twice makes it run twice on each invoke.
            onUpdateEvent += action;
        }
        else
        {
            // Removes the last matching subscription; removing one that was never added leaves the
            // list unchanged.
            onUpdateEvent -= action;
        }
    }

    /// <summary>
    /// Update中调用onUpdate
    /// </summary>
    public void InvokeOnUpdate()
    {
        // The null check covers the case with no subscribers. An exception thrown by one
        // subscriber stops the subscribers after it from running.
        if (onUpdateEvent != null)
        {
            onUpdateEvent();
        }
    }

    /// <summary>
    /// 添加或移除Focos事件
    /// </summary>
    /// <param name="isAdd">是否是添加操作</param>
    /// <param name="action">OnFocus中需要执行的方法</param>
    public void SetOnFocus(OnFocusEvent action, bool isAdd)
    {
        if (isAdd)
        {
            onFocusEvent += action;
        }
        else
        {
            onFocusEvent -= action;
        }
    }

    /// <summary>
    /// 是否在焦点
    /// </summary>
    /// <param name="value">true在焦点</param>
    public void InvokeOnFocus(bool value)
    {
        if (onFocusEvent != null)
        {
            onFocusEvent(value);
        }
    }
}
