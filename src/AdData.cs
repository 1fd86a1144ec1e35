/*
 * Holds the saved ad record in memory and writes it back through LocalFileManager under the Ad key
 * after every change. Call LoadData before any property or setter, because each one reads adInfo.
 * When nothing has been stored yet, LoadData builds a default record and saves it straight away.
 */
using System;

public class AdData : SingleInstance<AdData> {

    private AdInfo adInfo;

    public void LoadData() {
        // GetJsonData gives null when no Ad record exists. The defaults below are then saved at
        // once, so the next load finds a stored record.
        adInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<AdInfo>(JsonDataType.Ad);
        if (adInfo == null) {
            adInfo = new AdInfo();
            adInfo.markRewardAdDay = SingleInstance<CoreData>.GetInstance().CurrNetTime;
            adInfo.rewardAdIndex = 0;
            // The fast-ad mark starts at CoreData's invalidTime sentinel, the same value CoreData
            // uses for a network time that is not set.
            adInfo.markFastAdDay = SingleInstance<CoreData>.GetInstance().invalidTime;
            SaveData();
        }
    }

    public void SaveData() {
        SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(adInfo, JsonDataType.Ad);
    }

    #region 奖励广告次数

    public DateTime MarkRewardAdTime {
        get {
            return adInfo.markRewardAdDay;
        }
    }

    public int RewardAdIndex {
        get {
            return adInfo.rewardAdIndex;
        }
    }

    /// <summary>
    /// Sets both fields before one save, so the stored time and index always change together.
    /// </summary>
    public void SetRwardAdInfo(DateTime time, int index) {
        adInfo.markRewardAdDay = time;
        adInfo.rewardAdIndex = index;
        SaveData();
    }

    public void SetRewardAdIndex(int index) {
        adInfo.rewardAdIndex = index;
        SaveData();
    }

    #endregion

    #region 取消 “快速战斗”的广告次数

    /// <summary>
    /// 标记免广告天数
    /// </summary>
    public DateTime MarkFastAdDay {
        get {
            return adInfo.markFastAdDay;
        }
    }

    public void SetFastAdDay(DateTime time) {
        adInfo.markFastAdDay = time;
        SaveData();
    }

    #endregion
}
