/*
 * Persists the time power recovery began as one timestamp in local JSON storage. A first load with
 * no saved data takes CoreData's current network time and saves it. SetRecoveryInfo replaces the
 * timestamp and saves, and LoadData has to run before BeginRecoveryTime is read.
 */
using System;
using UnityEngine;

public class PowerRecoveryData : SingleInstance<PowerRecoveryData>
{
	private PowerRecoveryInfo powerRecoveryInfo;

	public DateTime BeginRecoveryTime
	{
		get
		{
			return powerRecoveryInfo.beginRecoveryTime;
		}
	}

	public void LoadData()
	{
		powerRecoveryInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<PowerRecoveryInfo>(JsonDataType.PowerRecovery);
        if (powerRecoveryInfo == null)
		{
			powerRecoveryInfo = new PowerRecoveryInfo();
			powerRecoveryInfo.beginRecoveryTime = SingleInstance<CoreData>.GetInstance().CurrNetTime;
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(powerRecoveryInfo, JsonDataType.PowerRecovery);
	}

	public void SetRecoveryInfo(DateTime time)
	{
		powerRecoveryInfo.beginRecoveryTime = time;
		SaveData();
	}
}
