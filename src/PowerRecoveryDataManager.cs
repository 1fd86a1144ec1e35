using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerRecoveryDataManager : SingleInstance<PowerRecoveryDataManager> {
    private int currRecoveryTime;
    private IntValueChangeEvent wishRecoveryUIEvent;
    private IEnumerator currTimeDownIE;

    public override void OnInstance() {
        base.OnInstance();
        SingleInstance<AppManager>.GetInstance().SetOnFocus(OnFocusCheck, true);
    }

    public void CheckBeanRecovery() {
        if (currTimeDownIE != null) {
            Singleton<IEManager>.Instance.StopIE(currTimeDownIE);
            currTimeDownIE = null;
        }
        CheckRecoveryInfo();
    }

    /// <summary>
    /// 设置许愿豆回复倒计时时的 界面更新事件
    /// </summary>
    public void SetWishRecoveryEvent(IntValueChangeEvent action, bool isAdd) {
        if (isAdd) {
            wishRecoveryUIEvent += action;
        }
        else {
            wishRecoveryUIEvent -= action;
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
        int currDelSec = (int)TimeTool.TimeDelSec(SingleInstance<PowerRecoveryData>.GetInstance().BeginRecoveryTime, SingleInstance<CoreData>.GetInstance().CurrNetTime);
        if (currDelSec >= 180) {
            // 这里是重新开始倒计时
            // 再一次检查恢复许愿豆
            int wishBeanNum = (int)(currDelSec / 180);

            SingleInstance<PlayerDataManager>.GetInstance().GetPower(wishBeanNum, PowerFrom.Recovery);
            currRecoveryTime = 180 - currDelSec % 180;
            if (currRecoveryTime <= 0) {
                currRecoveryTime = 1;
            }
            if(currRecoveryTime > 180) {
                currRecoveryTime = 180;
            }

            // 保存：countTime + currDelSec - 180；
            SingleInstance<PowerRecoveryData>.GetInstance().SetRecoveryInfo(TimeTool.GetTimeByDelSec(SingleInstance<CoreData>.GetInstance().CurrNetTime, currRecoveryTime - 180));
            BeginWishBeanRecovery();
        }
        else {
            currRecoveryTime = 180 - currDelSec;
            BeginWishBeanRecovery();
        }
    }

    private void BeginWishBeanRecovery() {
        Singleton<IEManager>.Instance.StartTimeDown(currRecoveryTime, OnPowerRecovery, out currTimeDownIE, () => {
            PowerRecoveryOver();
        });
    }

    private void PowerRecoveryOver() {
        // 再一次开始倒计时
        CheckRecoveryInfo();
    }

    private void OnPowerRecovery(int seconds) {
        currRecoveryTime = seconds;
        if (wishRecoveryUIEvent != null) {
            wishRecoveryUIEvent(seconds);
        }
    }

    private void OnFocusCheck(bool focus) {
        if (focus) {
            CheckBeanRecovery();
        }
        else {
            if (currTimeDownIE != null) {
                Singleton<IEManager>.Instance.StopIE(currTimeDownIE);
                currTimeDownIE = null;
            }
        }
    }
}
