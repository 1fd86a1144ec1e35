/*
 * Holds the player's decoration lists in memory and writes them to local JSON storage through
 * LocalFileManager after each change. LoadData must run before any property or mutator, because
 * all of them read decorateInfo. When no save exists, LoadData seeds default owned and in-use ids
 * and saves them at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DecorateData : SingleInstance<DecorateData>
{
	private DecorateInfo decorateInfo;

	public List<int> OwnDecorate
	{
		get
		{
			return decorateInfo.ownDecorate;
		}
	}

	public List<int> UsingDecorate
	{
		get
		{
			return decorateInfo.usingDecorate;
		}
	}

	public List<int> OwnRewardDecorate
	{
		get
		{
			return decorateInfo.ownRewardDecorate;
		}
	}
    
    /// <summary>
    /// Appends without checking for an existing entry, so calling it again with the same id stores
    /// that id again.
    /// </summary>
    public void AddOwnRewardDecorate(int id)
	{
		decorateInfo.ownRewardDecorate.Add(id);
		SaveData();
	}
	
	public void LoadData()
	{
		decorateInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<DecorateInfo>(JsonDataType.Decorate);
		if (decorateInfo == null)
		{
			decorateInfo = new DecorateInfo();
			decorateInfo.ownDecorate.Add(1);
			decorateInfo.ownDecorate.Add(2);
			decorateInfo.ownDecorate.Add(3);
			decorateInfo.ownDecorate.Add(4);
			decorateInfo.usingDecorate.Add(1);
			decorateInfo.usingDecorate.Add(2);
			// The in-use list is created with six slots, including a 0 entry and a repeated 3, so
			// a slot's position carries meaning and one id can fill several slots.
			decorateInfo.usingDecorate.Add(0);
			decorateInfo.usingDecorate.Add(3);
			decorateInfo.usingDecorate.Add(3);
			decorateInfo.usingDecorate.Add(4);
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(decorateInfo, JsonDataType.Decorate);
	}

	public void AddDecorate(int id)
	{
		if (!decorateInfo.ownDecorate.Contains(id))
		{
			decorateInfo.ownDecorate.Add(id);
			SaveData();
		}
	}

	public void SetUsingDecorate(List<int> ids)
	{
		// Writes by slot index and never resizes the list. A longer ids list makes the indexer
		// throw ArgumentOutOfRangeException, and a shorter one leaves the trailing slots as they
		// were.
		for (int i = 0; i < ids.Count; i++)
		{
			decorateInfo.usingDecorate[i] = ids[i];
		}
		SaveData();
	}
	
}
