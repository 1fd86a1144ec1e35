/*
 * Wraps coroutine start, stop, delayed start, completion callbacks and a whole-second countdown
 * around the singleton's own StartCoroutine. The public methods start private iterator wrappers,
 * and completion actions are called through UITool.InvokeAction.
 */
using System;
using System.Collections;
using UnityEngine;

public class IEManager : Singleton<IEManager>
{
    public delegate void EachSecondsEvent(int value);
    public IEManager()
    {

    }

    public void StartIE(IEnumerator ie)
    {
        if (ie != null)
        {
            StartCoroutine(ie);
        }
    }

    /// <summary>
    /// StopCoroutine with an iterator stops only a routine started with that same instance. Keep
    /// the reference passed to StartIE, or the one returned by the out overload of StartTimeDown.
    /// </summary>
    public void StopIE(IEnumerator ie)
    {
        if (ie != null)
        {
            StopCoroutine(ie);
        }
    }

    public void StartIE(IEnumerator ie, Action onComplete)
    {
        StartIE(StartIEWhithAction(ie, onComplete));
    }

    public void DelayAction(float delayTime, Action action)
    {
        StartCoroutine(DelayInvokeAction(delayTime, action));
    }

    public void StartIE(IEnumerator ie, float delayTime)
    {
        StartCoroutine(DelayStartIE(ie, delayTime));
    }

    /// <summary>
    /// A total of zero or less starts nothing, so neither action nor onComplete is ever called.
    /// </summary>
    public void StartTimeDown(int totalTime, EachSecondsEvent action, Action onComplete = null)
    {
        if (totalTime <= 0)
        {
            return;
        }
        StartCoroutine(TimeDown(totalTime, action, onComplete));
    }

    /// <summary>
    /// ie comes back null for a non-positive total, and StopIE ignores a null.
    /// </summary>
    public void StartTimeDown(int totalTime, EachSecondsEvent action, out IEnumerator ie, Action onComplete = null)
    {
        if (totalTime <= 0)
        {
            ie = null;
            return;
        }

        ie = TimeDown(totalTime, action, onComplete);
        StartCoroutine(ie);
    }

    IEnumerator StartIEWhithAction(IEnumerator ie, Action onComplete, float delayTime = 0)
    {
        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // Yielding the nested coroutine suspends this wrapper until ie has run to its end, so
        // onComplete follows it.
        yield return StartCoroutine(ie);

        UITool.InvokeAction(onComplete);

        yield return 0;
    }

    IEnumerator DelayStartIE(IEnumerator ie, float delayTime)
    {
        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        StartCoroutine(ie);

        yield return 0;
    }

    IEnumerator DelayInvokeAction(float delayTime, Action action)
    {
        if (delayTime < 0)
        {
            delayTime = 0;
        }

        yield return new WaitForSeconds(delayTime);

        UITool.InvokeAction(action);
    }

    IEnumerator TimeDown(int totalTime, EachSecondsEvent action, Action onComplete = null)
    {
        // Example with totalTime 3: action gets 3 on the first frame, then 2 and 1 as the float
        // crosses each whole number, then 0 once less than one second remains.
        float _currTime = totalTime;
        int _currIntTime = -1;
        while (_currTime > 0)
        {
            if (_currIntTime != (int)_currTime)
            {
                _currIntTime = (int)_currTime;

                if (action != null)
                {
                    action(_currIntTime);
                }
            }

            // Unscaled time keeps the countdown at real speed when Time.timeScale changes or is 0.
            _currTime -= Time.unscaledDeltaTime;
            // Yielding a float waits one frame; the value itself is not used as a delay.
            yield return Time.unscaledDeltaTime;
        }
        // The closing 0 is reported unless the loop already did, so also when the last frame
        // overshot below zero.
        bool _zeroReported = _currIntTime == 0;
        _currIntTime = 0;
        if (action != null && !_zeroReported)
        {
            action(_currIntTime);
        }
        // onComplete runs one frame after the final 0 is reported.
        yield return 0;

        if (onComplete != null)
        {
            onComplete();
        }
    }
}
