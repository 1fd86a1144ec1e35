/*
 * Keeps the player's inventory in local JSON storage: owned pans, owned recipes with a per-recipe
 * level and upgrade state, battle items stored one entry per copy, and a good-feel prop count. A
 * new save starts with pan 1 and recipe 1 at level 1. Every mutator writes the file immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBagData : SingleInstance<PlayerBagData>
{
	private PlayerBagInfo playerBagInfo;

	public List<int> OwnPan
	{
		get
		{
			return playerBagInfo.ownPan;
		}
	}
    
    public List<int> OwnRecipes
	{
		get
		{
			return playerBagInfo.ownRecipes;
		}
	}

	public int CurrUpdatingRecipe
	{
		get
		{
			return playerBagInfo.currUpdatingRecipe;
		}
	}

    public List<int> OwnBattleItem
	{
		get
		{
			return playerBagInfo.ownBattleItem;
		}
	}
    
    public int OwnGoodFeelProp 
	{
		get
		{
			return playerBagInfo.ownGoodFeelProp;
		}
	}
    
    public void LoadData()
	{
		playerBagInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<PlayerBagInfo>(JsonDataType.PlayerBag);
		if (playerBagInfo == null)
		{
			playerBagInfo = new PlayerBagInfo();
			playerBagInfo.ownPan.Add(1);
			playerBagInfo.ownRecipes.Add(1);
			playerBagInfo.recipesState.Add(new RecipesState(1, 1));
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(playerBagInfo, JsonDataType.PlayerBag);
	}

	public void AddPan(int id)
	{
		playerBagInfo.ownPan.Add(id);
		SaveData();
	}
	
	public void AddRecipe(int id)
	{
		playerBagInfo.ownRecipes.Add(id);
		// Each new recipe gets a level 1 state entry so that GetRecipesState can find it. No
		// duplicate check is made on either list.
		playerBagInfo.recipesState.Add(new RecipesState(id, 1));
		SaveData();
	}

	public void SetRecipesState(int id,int level,bool updating,int needTime,DateTime time)
	{
		// Clearing the upgrade flag resets currUpdatingRecipe only when it points at this recipe.
		// Setting the flag below makes this recipe the tracked one, and only one id is held at a
		// time.
		if (!updating && playerBagInfo.currUpdatingRecipe == id)
		{
			playerBagInfo.currUpdatingRecipe = 0;
		}
		for (int i = 0; i < playerBagInfo.recipesState.Count; i++)
		{
			if (id == playerBagInfo.recipesState[i].id)
			{
				playerBagInfo.recipesState[i].level = level;
				playerBagInfo.recipesState[i].isUpdating = updating;
				playerBagInfo.recipesState[i].updateNeedTime = needTime;
				playerBagInfo.recipesState[i].updateBeginTime = time;
				if (updating) playerBagInfo.currUpdatingRecipe = id;
			}
		}
		
		SaveData();
	}

	public RecipesState GetRecipesState(int id)
	{
		for (int i = 0; i < playerBagInfo.recipesState.Count; i++)
		{
			if (id == playerBagInfo.recipesState[i].id) return playerBagInfo.recipesState[i];
		}
		// An unknown id returns a fresh level 1 state that is not stored, so changes made to it
		// are not saved.
		return new RecipesState(id,1);
	}

	/// <summary>
	/// Battle items are stored as repeated ids, so the count is the number of matching entries. For
	/// example, [3, 5, 3] gives 2 for id 3.
	/// </summary>
	public int GetOwnItemCount(int id)
	{
		int count = 0;
		for (int i = 0; i < playerBagInfo.ownBattleItem.Count; i++)
		{
			if (playerBagInfo.ownBattleItem[i] == id)
			{
				count++;
			}
		}
		return count;
	}
	
	public void AddBattleItem(int id)
	{
		playerBagInfo.ownBattleItem.Add(id);
		SaveData();
	}

	public void RemoveBattleItem(int id)
	{
		// List.Remove drops only the first matching entry, which lowers that item's count by one.
		playerBagInfo.ownBattleItem.Remove(id);
		SaveData();
	}

	public void AddGoodFeelProp(int num)
	{
		playerBagInfo.ownGoodFeelProp += num;
		SaveData();
	}
    
	public void UseGoodFeelProp(int num)
	{
		playerBagInfo.ownGoodFeelProp -= num;
		SaveData();
	}
}
