/*
 * Keeps lists of ids flagged as new for recipes, recipe study, furniture, customers and chapter
 * rewards, plus two single new-level values, all in local JSON storage. Each Add method skips ids
 * already present and each Remove skips absent ones, so a save happens only when a list actually
 * changes. LoadData must run first; with no saved file it starts from a fresh InspectInfo and
 * saves it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InspectData : SingleInstance<InspectData>
{
	private InspectInfo inspectInfo;

	public List<int> NewRecipe
	{
		get
		{
			return inspectInfo.newRecipe;
		}
	}

	public List<int> NewRecipeStudy
	{
		get
		{
			return inspectInfo.newRecipeStudy;
		}
	}

	public List<int> NewFurniture
	{
		get
		{
			return inspectInfo.newFurniture;
		}
	}

	public List<int> NewCustomer
	{
		get
		{
			return inspectInfo.newCustomer;
		}
	}

	public List<int> NewChapterReward
	{
		get
		{
			return inspectInfo.newChapterReward;
		}
	}

	public int NewLevelRcipe
	{
		get
		{
			return inspectInfo.newLevelRecipe;
		}
	}

	public int NewLevelId
	{
		get
		{
			return inspectInfo.newLevelId;
		}
	}

    public void LoadData()
	{
		inspectInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<InspectInfo>(JsonDataType.Inspect);
		if (inspectInfo == null)
		{
			inspectInfo = new InspectInfo();
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(inspectInfo, JsonDataType.Inspect);
	}
	
	public void AddNewRecipe(int id)
	{
		// An id of 0 is ignored here, as it is in the recipe-study, furniture and customer adders,
		// so callers can pass 0 without creating an entry.
		if (id != 0 && !inspectInfo.newRecipe.Contains(id))
		{
			inspectInfo.newRecipe.Add(id);
			SaveData();
		}
	}

	public void RemoveRecipe(int id)
	{
		if (inspectInfo.newRecipe.Contains(id))
		{
			// List.Remove deletes only the first match, and the adders never insert a duplicate,
			// so one call clears the id.
			inspectInfo.newRecipe.Remove(id);
			SaveData();
		}
	}

	public void AddNewRecipeStudy(int id)
	{
		if (id != 0 && !inspectInfo.newRecipeStudy.Contains(id))
		{
			inspectInfo.newRecipeStudy.Add(id);
			SaveData();
		}
	}

	public void RemoveRecipeStudy(int id)
	{
		if (inspectInfo.newRecipeStudy.Contains(id))
		{
			inspectInfo.newRecipeStudy.Remove(id);
			SaveData();
		}
	}

	public void AddNewFurniture(int id)
	{
		if (id != 0 && !inspectInfo.newFurniture.Contains(id))
		{
			inspectInfo.newFurniture.Add(id);
			SaveData();
		}
	}

	public void RemoveFurniture(int id)
	{
		if (inspectInfo.newFurniture.Contains(id))
		{
			inspectInfo.newFurniture.Remove(id);
			SaveData();
		}
	}

	public void AddNewCustomer(int id)
	{
		if (id != 0 && !inspectInfo.newCustomer.Contains(id))
		{
			inspectInfo.newCustomer.Add(id);
			SaveData();
		}
	}

	public void RemoveCustomer(int id)
	{
		if (inspectInfo.newCustomer.Contains(id))
		{
			inspectInfo.newCustomer.Remove(id);
			SaveData();
		}
	}

	/// <summary>
	/// Unlike the other adders, this one accepts 0 as an id.
	/// </summary>
	public void AddNewChapterReward(int customerId)
	{
		if (!inspectInfo.newChapterReward.Contains(customerId))
		{
			inspectInfo.newChapterReward.Add(customerId);
			SaveData();
		}
	}
	
	public void RemoveNewChapterReward(int customerId)
	{
		if (inspectInfo.newChapterReward.Contains(customerId))
		{
			inspectInfo.newChapterReward.Remove(customerId);
			SaveData();
		}
	}

	/// <summary>
	/// Both single-value setters save even when the new value equals the stored one.
	/// </summary>
	public void SetNewLevelRecipe(int id)
	{
		inspectInfo.newLevelRecipe = id;
		SaveData();
	}

	public void SetNewLevelId(int id)
	{
		inspectInfo.newLevelId = id;
		SaveData();
	}
}
