using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Save-backed list of module ids whose unlock has been shown.
/// </summary>
public class ModLockData : SingleInstance<ModLockData>
{
	private ModlockInfo customerDataInfo;

	public List<int> ShowUnlockMod
	{
		get
		{
			return customerDataInfo.showUnlockModId;
		}
	}

	public void LoadData()
	{
		customerDataInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<ModlockInfo>(JsonDataType.ModLock);
		if (customerDataInfo == null)
		{
			customerDataInfo = new ModlockInfo();
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(customerDataInfo, JsonDataType.ModLock);
	}

	public void AddToShowUnlockMod(int id)
	{
		// No duplicate check; repeated calls add repeated ids.
		customerDataInfo.showUnlockModId.Add(id);
		SaveData();
	}
}
