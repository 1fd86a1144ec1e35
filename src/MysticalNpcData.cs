/*
 * Persists a single show timestamp for the mystical NPC in local JSON storage. With no save, the
 * timestamp starts at CoreData's current network time and is saved at once.
 * SaveMysticalNpcShowTime overwrites it and writes the file, and LoadData must run before the
 * property is read.
 */
using System;
using UnityEngine;

public class MysticalNpcData : SingleInstance<MysticalNpcData>
{
	private MysticalNpcInfo mysticalNpcInfo;

	public DateTime MysticalNpcShowTime
	{
		get
		{
			return mysticalNpcInfo.mysticalNpcShowTime;
		}
	}

	public void LoadData()
	{
		mysticalNpcInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<MysticalNpcInfo>(JsonDataType.MysticalNpc);
		if (mysticalNpcInfo == null)
		{
			mysticalNpcInfo = new MysticalNpcInfo();
			mysticalNpcInfo.mysticalNpcShowTime = SingleInstance<CoreData>.GetInstance().CurrNetTime;
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(mysticalNpcInfo, JsonDataType.MysticalNpc);
	}

	public void SaveMysticalNpcShowTime(DateTime showTime)
	{
		mysticalNpcInfo.mysticalNpcShowTime = showTime;
		SaveData();
	}
}
