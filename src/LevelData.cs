/*
 * Stores level progress (current index, per-level best scores and levels whose reward was
 * received) and the last battle setup of pots and menus in local JSON storage. Each setter writes
 * the file right away. A fresh save starts with currLevelIndex -1, one zero score per entry in
 * CoreStaticData's level list, and three zero slots each for pans and menus.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : SingleInstance<LevelData>
{
	private LevelInfo levelInfo;

	public int CurrLevelIndex
	{
		get
		{
			return levelInfo.currLevelIndex;
		}
	}

	public List<int> HistoryScore
	{
		get
		{
			return levelInfo.historyScore;
		}
	}

	public List<int> ReceiveRewardLevel
	{
		get
		{
			return levelInfo.receiveRewardLevel;
		}
	}

	public List<int> Pots
	{
		get
		{
			return levelInfo.pans;
		}
	}

	public List<int> Menus
	{
		get
		{
			return levelInfo.menus;
		}
	}

    public void LoadData()
	{
		levelInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<LevelInfo>(JsonDataType.Level);
		if (levelInfo == null)
		{
			levelInfo = new LevelInfo();
			levelInfo.currLevelIndex = -1;
			levelInfo.historyScore.Clear();
			// historyScore is sized from the static level list only at creation, so SetHistory
			// needs an index below that count.
			for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().LevelList.Count; i++)
			{
				levelInfo.historyScore.Add(0);
			}
			for (int j = 0; j < 3; j++)
			{
				levelInfo.pans.Add(0);
				levelInfo.menus.Add(0);
			}
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(levelInfo, JsonDataType.Level);
	}

	public void SetCurrLevelIndex(int index)
	{
		levelInfo.currLevelIndex = index;
		SaveData();
	}

	public void SetHistory(int index, int score)
	{
		levelInfo.historyScore[index] = score;
		SaveData();
	}

	public void AddReceiveRewardLeves(int id)
	{
		levelInfo.receiveRewardLevel.Add(id);
		SaveData();
	}

	public void SetBattleCfg(List<int> pots,List<int> menus)
	{
		// Both lists are replaced by copies of the arguments, so their lengths follow the caller
		// and not the three default slots.
		levelInfo.pans.Clear();
		levelInfo.menus.Clear();
		for (int i = 0; i < pots.Count; i++)
		{
			levelInfo.pans.Add(pots[i]);
		}
		for (int i = 0; i < menus.Count; i++)
		{
			levelInfo.menus.Add(menus[i]);
		}
		SaveData();
	}
}
