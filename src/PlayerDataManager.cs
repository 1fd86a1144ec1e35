/*
 * Single entry point for changing coin, cash and power in PlayerData, and for granting configured
 * rewards. GetReward looks each id up in CoreStaticData.RewardDic. It then passes the amount by
 * reward type to the bag, customer or decoration managers, or to the currency methods here.
 */
using UnityEngine;

public class PlayerDataManager : SingleInstance<PlayerDataManager> {

    public void GetCoin(int value) {
        SingleInstance<PlayerData>.GetInstance().ChangeCoin(value);
    }

    public void UseCoin(int value) {
        // Spending goes through the same ChangeCoin call with a negated amount. No balance check
        // is made here.
        SingleInstance<PlayerData>.GetInstance().ChangeCoin(-value);
    }

    public void GetCash(int value, CashFrom cashFrom) {
        // Returns early on zero, so no cash change and no analytics event happen for empty grants.
        if (value == 0) {
            return;
        }
        SingleInstance<PlayerData>.GetInstance().ChangeCash(value);
        // Cash that comes from the System source is credited but not reported to Umeng.
        if (cashFrom != CashFrom.System) {
            SingleInstance<UmengSDKManager>.GetInstance().OnGetCash(value, cashFrom);
        }
    }

    public void UseCash(int value) {
        SingleInstance<PlayerData>.GetInstance().ChangeCash(-value);
    }

    public void GetPower(int value, PowerFrom powerFrom) {
        if (powerFrom == PowerFrom.Recovery) {
            // Only Recovery is capped at MAX_POWER; Reward and Buy sources can push power above
            // it. For example, with power 28, a cap of 30 and value 5, 33 > 30, so only 2 is
            // added. At or above the cap, recovery adds nothing.
            if (SingleInstance<PlayerData>.GetInstance().Power < ConstData.MAX_POWER) {
                value = value + SingleInstance<PlayerData>.GetInstance().Power > ConstData.MAX_POWER ? ConstData.MAX_POWER - SingleInstance<PlayerData>.GetInstance().Power : value;
                SingleInstance<PlayerData>.GetInstance().ChangePower(value);
            }
        }
        else {
            SingleInstance<PlayerData>.GetInstance().ChangePower(value);
        }
    }

    public void UsePower(int value) {
        SingleInstance<PlayerData>.GetInstance().ChangePower(-value);
    }

    public void Login() {
        SingleInstance<PlayerData>.GetInstance().SetLastLoginTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
    }

    /// <summary>
    /// 获得奖励，多个id
    /// </summary>
    /// <param name="rewardId"></param>
    public void GetReward(int[] rewardId, CashFrom cashFrom) {
        // Grants each id in order. Each id passes through the single-id overload, so any missing
        // ids are skipped individually.
        for (int i = 0; i < rewardId.Length; i++) {
            GetReward(rewardId[i], cashFrom);
        }
    }

    /// <summary>
    /// 获得奖励，单个id
    /// </summary>
    /// <param name="rewardId"></param>
    public void GetReward(int rewardId, CashFrom cashFrom) {
        // Unknown reward ids are ignored without any message.
        if (!SingleInstance<CoreStaticData>.GetInstance().RewardDic.ContainsKey(rewardId)) {
            return;
        }
        int rewardType = SingleInstance<CoreStaticData>.GetInstance().RewardDic[rewardId].rewardType;
        int rewardNum = SingleInstance<CoreStaticData>.GetInstance().RewardDic[rewardId].rewardNum;
        switch ((RewardType)rewardType) {
            case RewardType.Pan:
                SingleInstance<PlayerBagDataManager>.GetInstance().GetPan(rewardNum);
                break;
            case RewardType.Recipe:
                SingleInstance<PlayerBagDataManager>.GetInstance().GetRecipe(rewardNum);
                break;
            case RewardType.Customer:
                SingleInstance<CustomerDataManager>.GetInstance().UnlockCustomer(rewardNum);
                break;
            case RewardType.BattleItem:
                SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(rewardNum);
                break;
            case RewardType.Coin:
                GetCoin(rewardNum);
                break;
            case RewardType.Cash:
                GetCash(rewardNum, cashFrom);
                break;
            case RewardType.Power:
                GetPower(rewardNum, PowerFrom.Reward);
                break;
            // Chapter rewards grant nothing here. Type values that no case matches also do
            // nothing.
            case RewardType.Chapter:
                break;
            case RewardType.Decoration:
                SingleInstance<DecorateDataManager>.GetInstance().GetDecoration(rewardNum);
                break;
        }
    }
}
