/*
 * Keeps the top bar's cash, coin and energy texts and the energy countdown in step with player
 * data, and opens the shop from each button. It also plays a fly-in effect of pieces moving to a
 * currency button. OnShow subscribes the display methods to data events and then pulls the current
 * values once, and OnHide unsubscribes the same delegates. FlyEffect allows one flight per
 * currency at a time: a flag blocks repeats, a coroutine staggers the pieces and then clears the
 * flag, and the shared effect root stays active while any flight runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 顶部。
/// </summary>
public class UITop : UICtrlBase
{
    #region 引用物体

    /// <summary>
    /// 现金按钮。
    /// </summary>
    public Button btnCash;

    /// <summary>
    /// 金币按钮。
    /// </summary>
    public Button btnCoin;

    /// <summary>
    /// 体力按钮。
    /// </summary>
    public Button btnPower;

    /// <summary>
    /// 现金。
    /// </summary>
    public Text txtCash;

    /// <summary>
    /// 金币。
    /// </summary>
    public Text txtCoin;

    /// <summary>
    /// 体力。
    /// </summary>
    public Text txtPower;

    /// <summary>
    /// 体力恢复。
    /// </summary>
    public Text txtPowerRecovery;

    #endregion

    /// <summary>
    /// 特效父亲。
    /// </summary>
    public Transform tranFlyEffect;

    /// <summary>
    /// 金币判断是否正在飞。
    /// </summary>
    bool coinFlying;

    /// <summary>
    /// 现金判断是否正在飞。
    /// </summary>
    bool cashFlying;

    /// <summary>
    /// 体力判断是否正在飞。
    /// </summary>
    bool powerFlying;

    /// <summary>
    /// 金币动画物体集合。
    /// </summary>
    public List<Transform> coinList = new List<Transform>();

    /// <summary>
    /// 现金动画物体集合。
    /// </summary>
    public List<Transform> cashList = new List<Transform>();

    /// <summary>
    /// 体力动画物体集合。
    /// </summary>
    public List<Transform> powerList = new List<Transform>();

    public override void InitUI()
    {
        thisUIType = UICtrlType.Top;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();

        showEffect = 0;
        hideEffect = 0;
        showSound = 0;

        UITool.ResetBtnEvent(btnCash, () =>
        {
            Cash();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnCoin, () =>
        {
            Coin();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPower, () =>
        {
            Power();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        SingleInstance<PlayerData>.GetInstance().SetOnCashChange(ShowCash, true);
        SingleInstance<PlayerData>.GetInstance().SetOnCoinChange(ShowCoin, true);
        SingleInstance<PlayerData>.GetInstance().SetOnPowerChange(ShowPower, true);
        SingleInstance<PowerRecoveryDataManager>.GetInstance().SetPowerRecoveryEvent(ShowPowerRecovery, true);
        // Pulls current values after subscribing, so the bar is correct at once even if no change
        // event fires.
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<PlayerData>.GetInstance().SetOnCashChange(ShowCash, false);
        SingleInstance<PlayerData>.GetInstance().SetOnCoinChange(ShowCoin, false);
        SingleInstance<PlayerData>.GetInstance().SetOnPowerChange(ShowPower, false);
        SingleInstance<PowerRecoveryDataManager>.GetInstance().SetPowerRecoveryEvent(ShowPowerRecovery, false);
    }

    /// <summary>
    /// 初始化视图。
    /// </summary>
    private void InitView()
    {
        ShowCash(SingleInstance<PlayerData>.GetInstance().Cash);
        ShowCoin(SingleInstance<PlayerData>.GetInstance().Coin);
        ShowPower(SingleInstance<PlayerData>.GetInstance().Power);
        ShowPowerRecovery(SingleInstance<PowerRecoveryDataManager>.GetInstance().CurrRecoveryTime);
        InitFlyEffect();
    }

    /// <summary>
    /// 现金按钮点击事件。
    /// </summary>
    private void Cash()
    {
        // Cash and Coin pass the same shop data, 1, while Power passes 2.
        UICenter.instance.ShowUIWithData(UICtrlType.Shop, new UIDataGoods(1));
    }

    /// <summary>
    /// 金币按钮点击事件。
    /// </summary>
    private void Coin()
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Shop, new UIDataGoods(1));
    }

    /// <summary>
    /// 体力按钮点击事件。
    /// </summary>
    private void Power()
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Shop, new UIDataGoods(2));
    }

    /// <summary>
    /// 现金显示。
    /// </summary>
    /// <param name="value">现金数。</param>
    private void ShowCash(int value)
    {
        UITool.SetText(txtCash, value.ToString());
    }

    /// <summary>
    /// 金币显示。
    /// </summary>
    /// <param name="value">金币数。</param>
    private void ShowCoin(int value)
    {
        UITool.SetText(txtCoin, value.ToString());
    }

    /// <summary>
    /// 体力显示。
    /// </summary>
    /// <param name="value">体力值。</param>
    private void ShowPower(int value)
    {
        // Energy is shown out of MAX_POWER, and ShowPowerRecovery uses the same cap.
        UITool.SetText(txtPower, value + "/" + ConstData.MAX_POWER);
    }

    /// <summary>
    /// 体力恢复。
    /// </summary>
    /// <param name="sec">秒数。</param>
    private void ShowPowerRecovery(int sec)
    {
        // Visibility depends on the player's current energy, not on sec. ShowPower does not toggle
        // it, so it updates on the next recovery event or show.
        if (SingleInstance<PlayerData>.GetInstance().Power >= ConstData.MAX_POWER)
        {
            UITool.SetGameObjectActive(txtPowerRecovery, false);
        }
        else
        {
            UITool.SetGameObjectActive(txtPowerRecovery, true);
            UITool.SetText(txtPowerRecovery, UITool.GetMinTimeToString(sec));
        }
    }

    private void OpenShopUI(int IsShowGiftOrProp)
    {
        UICenter.instance.ShowUIWithData(UICtrlType.Shop, new UIDataGoods(IsShowGiftOrProp));
    }

    /// <summary>
    /// 初始化飞行特效。
    /// </summary>
    private void InitFlyEffect()
    {
        // Reset on every show, so a flag left set by a flight that never finished cannot block
        // later flights.
        coinFlying = false;
        cashFlying = false;
        powerFlying = false;
        UITool.SetGameObjectActive(tranFlyEffect, false);
    }

    /// <summary>
    /// 飞行效果。
    /// </summary>
    /// <param name="type">类型。</param>
    /// <param name="orgin">原始位置。</param>
    public void FlyEffect(RewardType type, Vector3 orgin)
    {
        // Each currency has its own flag, so coin, cash and energy flights can overlap. Any other
        // reward type does nothing.
        switch (type)
        {
            case RewardType.Coin:
                if (coinFlying)
                {
                    return;
                }
                coinFlying = true;
                UITool.SetGameObjectActive(tranFlyEffect, true);
                // The pieces' shared parent is reached through the first item, so each list must
                // be non-empty.
                UITool.SetGameObjectActive(coinList[0].parent, true);
                // orgin is a world position, and all pieces start stacked on it.
                ResetPos(coinList, orgin);
                // The target is the button's world position when the flight starts. The pieces do
                // not follow the button if it moves afterwards.
                StartCoroutine(FlyEffect(RewardType.Coin, coinList, btnCoin.transform.position));
                break;
            case RewardType.Cash:
                if (cashFlying)
                {
                    return;
                }
                cashFlying = true;
                UITool.SetGameObjectActive(tranFlyEffect, true);
                UITool.SetGameObjectActive(cashList[0].parent, true);
                ResetPos(cashList, orgin);
                StartCoroutine(FlyEffect(RewardType.Cash, cashList, btnCash.transform.position));
                break;
            case RewardType.Power:
                if (powerFlying)
                {
                    return;
                }
                powerFlying = true;
                UITool.SetGameObjectActive(tranFlyEffect, true);
                UITool.SetGameObjectActive(powerList[0].parent, true);
                ResetPos(powerList, orgin);
                StartCoroutine(FlyEffect(RewardType.Power, powerList, btnPower.transform.position));
                break;
        }
    }

    /// <summary>
    /// 检验飞行。
    /// </summary>
    private void CheckFlying()
    {
        // Hides the root only when no currency is still flying, so one flight ending does not cut
        // off another.
        UITool.SetGameObjectActive(tranFlyEffect, coinFlying || cashFlying || powerFlying);
    }

    /// <summary>
    /// 飞行动画。
    /// </summary>
    /// <param name="type">类型。</param>
    /// <param name="objs">物体集合。</param>
    /// <param name="tar">目标位置。</param>
    /// <returns>协程。</returns>
    private IEnumerator FlyEffect(RewardType type, List<Transform> objs, Vector3 tar)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            // Pieces launch 0.02 s apart and each takes 0.8 s, so with 10 pieces the last one
            // starts at 0.2 s.
            yield return new WaitForSeconds(0.02F);
            objs[i].DOMove(tar, 0.8F);
        }
        // Waiting 0.8 s after the last launch lets that piece arrive before the group is hidden.
        // With 10 pieces, this finishes at about 1.0 s.
        yield return new WaitForSeconds(0.8F);
        UITool.SetGameObjectActive(objs[0].parent, false);
        switch (type)
        {
            case RewardType.Coin:
                coinFlying = false;
                break;
            case RewardType.Cash:
                cashFlying = false;
                break;
            case RewardType.Power:
                powerFlying = false;
                break;
        }
        // The flag is cleared first, so this flight no longer keeps the root visible.
        CheckFlying();
    }

    /// <summary>
    /// 重置位置。
    /// </summary>
    /// <param name="objs">物体集合。</param>
    /// <param name="pos">位置。</param>
    private void ResetPos(List<Transform> objs, Vector3 pos)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            // Sets world positions, to match the world-space target used by DOMove.
            objs[i].position = pos;
        }
    }
}
