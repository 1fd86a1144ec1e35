/*
 * Minimal screen controller that registers as UICtrlType.Min on the Cover canvas and only calls
 * the base show and hide.
 */
using UnityEngine;

public class UISample : UICtrlBase
{
    public override void InitUI()
    {
        this.thisUIType = UICtrlType.Min;
        this.thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
    }
    public override void OnShow()
    {
        base.OnShow();
    }
    public override void OnHide()
    {
        base.OnHide();
    }
}
