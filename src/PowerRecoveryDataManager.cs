/*
 * Runs the power regeneration timer. It works out how many full recovery periods have passed since
 * the saved start time, grants that much power, and moves the saved start time forward. It then
 * starts an IEManager countdown for the rest of the current period, forwarding each tick to
 * registered UI listeners. When the countdown finishes it recalculates and starts again. Losing
 * app focus stops the countdown; regaining focus runs a fresh check from the current network time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerRecoveryDataManager : SingleInstance<PowerRecoveryDataManager> {
    private int currRecoveryTime;
    private IntValueChangeEvent powerRecoveryUIEvent;
    private IEnumerator currTimeDownIE;

    public override void OnInstance() {
        base.OnInstance();
        SingleInstance<AppManager>.GetInstance().SetOnFocus(OnFocusCheck, true);
    }

    public void CheckPowerRecovery() {
        // Stops any running countdown first, so two timers never run at once.
        if (currTimeDownIE != null) {
            Singleton<IEManager>.Instance.StopIE(currTimeDownIE);
            currTimeDownIE = null;
        }
        CheckRecoveryInfo();
    }

    /// <summary>
    /// 设置体力回复倒计时时的 界面更新事件
    /// </summary>
    public void SetPowerRecoveryEvent(IntValueChangeEvent action, bool isAdd) {
        if (isAdd) {
            powerRecoveryUIEvent += action;
        }
        else {
            powerRecoveryUIEvent -= action;
        }
    }

    /// <summary>
    /// 当前剩余回复时间 180s - 0 s
    /// </summary>
    public int CurrRecoveryTime {
        get {
            return currRecoveryTime;
        }
    }

    /// <summary>
    /// 检查 当前时间 和 上次计时的时间偏移量
    /// </summary>
    private void CheckRecoveryInfo() {
        // Example, taking the documented 180 s period: 400 s elapsed gives powerNum 2 and
        // currRecoveryTime 180 - 40 = 140. The new start time is now + (140 - 180), that is, 40 s
        // ago. The next check then counts those 40 s as already elapsed.
        int currDelSec = (int)TimeTool.TimeDelSec(SingleInstance<PowerRecoveryData>.GetInstance().BeginRecoveryTime, SingleInstance<CoreData>.GetInstance().CurrNetTime);
        if (currDelSec >= ConstData.POWER_RECOVERY_TIME) {
            // 这里是重新开始倒计时
            // 再一次检查恢复体力
            int powerNum = currDelSec / ConstData.POWER_RECOVERY_TIME;

            SingleInstance<PlayerDataManager>.GetInstance().GetPower(powerNum, PowerFrom.Recovery);
            currRecoveryTime = ConstData.POWER_RECOVERY_TIME - currDelSec % ConstData.POWER_RECOVERY_TIME;
            if (currRecoveryTime <= 0) {
                currRecoveryTime = 1;
            }
            if(currRecoveryTime > ConstData.POWER_RECOVERY_TIME) {
                currRecoveryTime = ConstData.POWER_RECOVERY_TIME;
            }

            // 保存：countTime + currDelSec - 180；
            SingleInstance<PowerRecoveryData>.GetInstance().SetRecoveryInfo(TimeTool.GetTimeByDelSec(SingleInstance<CoreData>.GetInstance().CurrNetTime, currRecoveryTime - ConstData.POWER_RECOVERY_TIME));
            BeginPowerRecovery();
        }
        else {
            // Less than one period has passed, so no power is granted and the saved start time
            // stays as it is.
            currRecoveryTime = ConstData.POWER_RECOVERY_TIME - currDelSec;
            BeginPowerRecovery();
        }
    }

    private void BeginPowerRecovery() {
        // The out parameter keeps the countdown handle so that CheckPowerRecovery and loss of
        // focus can stop it.
        Singleton<IEManager>.Instance.StartTimeDown(currRecoveryTime, OnPowerRecovery, out currTimeDownIE, () => {
            PowerRecoveryOver();
        });
    }

    private void PowerRecoveryOver() {
        // 再一次开始倒计时
        CheckRecoveryInfo();
    }

    private void OnPowerRecovery(int seconds) {
        // Stores the ticking value so CurrRecoveryTime stays current between checks.
        currRecoveryTime = seconds;
        if (powerRecoveryUIEvent != null) {
            powerRecoveryUIEvent(seconds);
        }
    }

    private void OnFocusCheck(bool focus) {
        if (focus) {
            CheckPowerRecovery();
        }
        else {
            if (currTimeDownIE != null) {
                Singleton<IEManager>.Instance.StopIE(currTimeDownIE);
                currTimeDownIE = null;
            }
        }
    }
}
