/*
 * Runs a seven-day sign-in. Each day's reward ids are held in a fixed table, and progress lives in
 * SignInData as an index and a last sign-in time. SignIn grants the reward for the current index
 * and advances the index. It then shows the reward screen, refreshes the main menu's new-item
 * marks if the menu is visible, and notifies listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignInDataManager : SingleInstance<SignInDataManager> {

    public delegate void OnSignInResult(bool value);
    private OnSignInResult onSignInResult;
    public List<int[]> signReward = new List<int[]>();

    public override void OnInstance() {
        base.OnInstance();
        InitReward();
    }

    /// <summary>
    /// 初始化7日奖励
    /// </summary>
    private void InitReward() {
        // Clearing first stops a repeated init from doubling the table. Entry i holds the reward
        // ids for day i+1, and each id is resolved through RewardDic.
        signReward.Clear();

        signReward.Add(new int[] {
            510,
        });
        signReward.Add(new int[] {
            520,
        });
        signReward.Add(new int[] {
            933,
            934,
        });
        signReward.Add(new int[] {
            932,
        });
        signReward.Add(new int[] {
            530,
        });
        signReward.Add(new int[] {
            930,
        });
        signReward.Add(new int[] {
            931,
        });
    }

    public void SignIn() {
        if (!CanSign) {
            return;
        }
        // The reward is read before the index advances. The index and time are then saved before
        // the grant, so another call on the same day fails CanSign.
        int[] rewardIds = signReward[SingleInstance<SignInData>.GetInstance().CurrSignInIndex];
        SingleInstance<SignInData>.GetInstance().AddCurrSignIndex();
        SingleInstance<SignInData>.GetInstance().SetLastTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);

        SingleInstance<PlayerDataManager>.GetInstance().GetReward(rewardIds, CashFrom.Sign);

        UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(rewardIds));

        UIMainMenu mainMenu = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
        if (mainMenu != null && mainMenu.isShow) {
            mainMenu.CheckNew();
        }

        if (onSignInResult != null) {
            onSignInResult(true);
        }

    }

    public void SetOnSignInResult(OnSignInResult action, bool isAdd) {
        if (isAdd) {
            onSignInResult += action;
        }
        else {
            onSignInResult -= action;
        }
    }

    /// <summary>
    /// 是否可以签到
    /// </summary>
    public bool CanSign {
        get {
            // Seven matches the number of table entries. Reading a higher index would go past
            // signReward, so signing stops after the seventh day.
            if (SingleInstance<SignInData>.GetInstance().CurrSignInIndex >= 7) {
                return false;
            }
            // Compares calendar dates only. Signing at 23:59 and again at 00:01 the next day is
            // allowed.
            if (SingleInstance<SignInData>.GetInstance().LastTime.Date == SingleInstance<CoreData>.GetInstance().CurrNetTime.Date) {
                return false;
            }
            return true;
        }
    }

}
