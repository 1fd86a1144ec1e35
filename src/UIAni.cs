/*
 * Plays DOTween show and hide effects on UI panels that carry a CanvasGroup, chosen by number
 * through InvokeShowEffect: 1 opens, 2 closes, and any other number does nothing.
 */
using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// ui动画管理
/// </summary>
public class UIAni : SingleInstance<UIAni>
{
    /// <summary>
    ///  动画组
    /// </summary>
    /// <param name="index">动画标识</param>
    /// <param name="tar">作用在哪个物体上</param>
    /// <param name="action">动画完成后的回调</param>
    public void InvokeShowEffect(int index, Transform tar, Action action)
    {
        switch (index)
        {
            case 1:
                SetTransOpenAni(tar);
                break;
            case 2:
                SetTransCloseAni(tar, action);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 打开UI的动画
    /// </summary>
    public void SetTransOpenAni(Transform panel)
    {
        // Opening recentres the panel and starts it at 0.8 scale and fully transparent, then
        // scales and fades it in together over 0.2 s.
        if (panel.GetComponent<CanvasGroup>() != null)
        {
            panel.localPosition = Vector3.zero;
            panel.localScale = Vector3.one * 0.8F;
            panel.GetComponent<CanvasGroup>().alpha = 0F;
            panel.DOScale(Vector3.one, 0.2F);
            panel.GetComponent<CanvasGroup>().DOFade(1F, 0.2F);
        }
        else
        {
            Debug.Log(panel.name + "缺少CanvasGroup");
        }
    }

    /// <summary>
    /// 关闭UI的动画
    /// </summary>
    public void SetTransCloseAni(Transform panel, Action action)
    {
        if (panel.GetComponent<CanvasGroup>() != null)
        {
            panel.localScale = Vector3.one;
            panel.GetComponent<CanvasGroup>().alpha = 1F;
            // DOMoveX tweens the world-space x to 0.5 while the fade runs.
            panel.DOMoveX(0.5f, 0.2F);
            // The callback runs only when the fade completes; without a CanvasGroup the else
            // branch only logs, and action is never called.
            panel.GetComponent<CanvasGroup>().DOFade(0f, 0.2F).OnComplete(delegate () { action(); });
        }
        else
        {
            Debug.Log(panel.name + "缺少CanvasGroup");
        }
    }
}
