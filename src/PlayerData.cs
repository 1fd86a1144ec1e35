/*
 * Keeps the player profile (id, creation and last login times, head icon, coin, cash, power and
 * shared-recipe keys) in local JSON storage, and lets listeners subscribe to coin, cash and power
 * changes. Each change method adds the delta, clamps at zero, saves, and then notifies, so
 * listeners receive the clamped value after the save call. LoadData must run before any other
 * member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : SingleInstance<PlayerData>
{
	private PlayerInfo playerInfo;


	private IntValueChangeEvent OnCoinChange;
	private IntValueChangeEvent OnCashChange;
	private IntValueChangeEvent OnPowerChange;

	public DateTime CreateTime
	{
		get
		{
			return playerInfo.createTime;
		}
	}

	public DateTime LastLoginTime
	{
		get
		{
			return playerInfo.lastLoginTime;
		}
	}

	public int HeadIcon
	{
		get
		{
			return playerInfo.headIcon;
		}
	}

	public int Coin
	{
		get
		{
			return playerInfo.coin;
		}
	}

	public int Cash
	{
		get
		{
			return playerInfo.cash;
		}
	}

	public int Power
	{
		get
		{
			return playerInfo.power;
		}
	}

	public void LoadData()
	{
		playerInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<PlayerInfo>(JsonDataType.Player);
		if (playerInfo == null)
		{
			playerInfo = new PlayerInfo();
			// A new profile uses Unity's device unique identifier as playerId, and CoreData's
			// network time for both creation and last login.
			playerInfo.playerId = SystemInfo.deviceUniqueIdentifier;
			playerInfo.createTime = SingleInstance<CoreData>.GetInstance().CurrNetTime;
			playerInfo.lastLoginTime = SingleInstance<CoreData>.GetInstance().CurrNetTime;
			// A new player starts with no cash and full stamina.
			playerInfo.coin = 999999999;
			playerInfo.cash = 0;
			playerInfo.power = ConstData.MAX_POWER;
			playerInfo.headIcon = 1;
			playerInfo.sharedRecipe = new List<string>();
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(playerInfo, JsonDataType.Player);
	}

	public void ChangeCoin(int value)
	{
		// For example, coin 50 with value -80 becomes -30 and is raised to 0 before saving and
		// notifying. No upper bound is applied.
		playerInfo.coin += value;
		if (playerInfo.coin < 0) playerInfo.coin = 0;
		SaveData();
		if (OnCoinChange != null)
		{
			OnCoinChange(playerInfo.coin);
		}
	}

	public void ChangeCash(int value)
	{
		playerInfo.cash += value;
		if (playerInfo.cash < 0) playerInfo.cash = 0;
		SaveData();
		if (OnCashChange != null)
		{
			OnCashChange(playerInfo.cash);
		}
	}

	public void ChangePower(int value)
	{
		playerInfo.power += value;
		if (playerInfo.power < 0) playerInfo.power = 0;
		SaveData();
		if (OnPowerChange != null)
		{
			OnPowerChange(playerInfo.power);
		}
	}

	public void SetLastLoginTime(DateTime time)
	{
		playerInfo.lastLoginTime = time;
		SaveData();
	}

	/// <summary>
	/// isAdd true subscribes and false unsubscribes, and the cash and power setters follow the same
	/// pattern.
	/// </summary>
	public void SetOnCoinChange(IntValueChangeEvent action, bool isAdd)
	{
		if (isAdd)
		{
			OnCoinChange += action;
		}
		else
		{
			OnCoinChange -= action;
		}
	}

	public void SetOnCashChange(IntValueChangeEvent action, bool isAdd)
	{
		if (isAdd)
		{
			OnCashChange += action;
		}
		else
		{
			OnCashChange -= action;
		}
	}

	public void SetOnPowerChange(IntValueChangeEvent action, bool isAdd)
	{
		if (isAdd)
		{
			OnPowerChange += action;
		}
		else
		{
			OnPowerChange -= action;
		}
	}

	public bool HadRecipeShared(int id,int level)
	{
		// Shared recipes are tracked as text keys of id and level joined by an underscore, so id
		// 12 at level 3 is stored as "12_3".
		string tempKey = id + "_" + level;
		return playerInfo.sharedRecipe.Contains(tempKey);
	}

	public void AddToShareRecipe(int id,int level)
	{
		string tempKey = id + "_" + level;
		if (!playerInfo.sharedRecipe.Contains(tempKey))
		{
			playerInfo.sharedRecipe.Add(tempKey);
			SaveData();
		}
	}
}
