/*
 * Persists one list of mode ids in local JSON storage, creating and saving an empty record when
 * none exists. AddToShowUnlockMod appends without a duplicate check and writes the file on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModLockData : SingleInstance<ModLockData>
{
	private ModlockInfo modLockInfo;

	public List<int> ShowUnlockMod
	{
		get
		{
			return modLockInfo.showUnlockModId;
		}
	}

	public void LoadData()
	{
		modLockInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<ModlockInfo>(JsonDataType.ModLock);
		if (modLockInfo == null)
		{
			modLockInfo = new ModlockInfo();
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(modLockInfo, JsonDataType.ModLock);
	}

	public void AddToShowUnlockMod(int id)
	{
		modLockInfo.showUnlockModId.Add(id);
		SaveData();
	}
}
