using UnityEngine;

/// <summary>
/// 界面基类：UICenter创建后调用一次InitUI，之后每次显示调用OnShow，隐藏调用OnHide
/// </summary>
public class UICtrlBase : MonoBehaviour
{
    protected UICtrlType thisUIType;
    protected UICanvasType thisUICanvasType;
    /// <summary>
    /// Set by UICenter before every OnShow; null when shown without data.
    /// </summary>
    public UIDataBase thisUIData;

    protected int showSound; // 显示音效id，0不播放
    protected int showEffect; // 显示动画，0无动画
    protected int hideEffect; // 隐藏动画，0立即隐藏
    public bool isShow;

    /// <summary>
    /// Subclasses set thisUIType and thisUICanvasType before calling this, and change the defaults
    /// after it.
    /// </summary>
    public virtual void InitUI()
    {
        showSound = 2; // ui_open
        showEffect = 1; // 打开动画
        hideEffect = 2; // 关闭动画，完成后回调
        transform.SetParent(UICenter.instance.GetCanvasRoot(thisUICanvasType), false);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public virtual void OnShow()
    {
        gameObject.SetActive(true);
        isShow = true;
        transform.SetAsLastSibling();
        if (showSound != 0)
        {
            SoundManager.GetInstance().PlaySound(showSound);
        }
        if (showEffect != 0)
        {
            SingleInstance<UIAni>.GetInstance().InvokeShowEffect(showEffect, transform, null);
        }
    }

    public virtual void OnHide()
    {
        isShow = false;
        if (hideEffect == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // The panel may be shown again, or destroyed, before the animation ends; it is then left
        // as it is.
        SingleInstance<UIAni>.GetInstance().InvokeShowEffect(hideEffect, transform, () =>
        {
            if (this != null && !isShow)
            {
                gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Unregisters the panel, so the next ShowUI creates it anew, and destroys it.
    /// </summary>
    public void DestoryUI()
    {
        isShow = false;
        UICenter.instance.RemoveUI(thisUIType);
        Destroy(gameObject);
    }
}
