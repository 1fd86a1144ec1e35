/*
 * Keeps the novice guide progress index and a list of special guide ids, loads them from local
 * JSON storage and saves after every change. A missing save file gives index 0, which is written
 * out immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideData : SingleInstance<GuideData>
{
	private GuideInfo guideData;
    
	public int NoviceGuideIndex
	{
		get
		{
			return guideData.noviceGuideIndex;
		}
	}
	
	public bool NoviceGuideOver
	{
		get
		{
			// The guide counts as finished once the stored index reaches
			// ConstData.MAX_NOVICEGUIDE_INDEX, and any larger value counts too.
			if (guideData.noviceGuideIndex >= ConstData.MAX_NOVICEGUIDE_INDEX)
			{
				return true;
			}
			
			return false;
		}
	}

	public List<int> SpecialGuide
	{
		get
		{
			return guideData.specialGuide;
		}
	}

	public void LoadData()
	{
		guideData = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<GuideInfo>(JsonDataType.Guide);
		if (guideData == null)
		{
			guideData = new GuideInfo();
			guideData.noviceGuideIndex = 0;
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(guideData, JsonDataType.Guide);
	}

	public void SetNoviceGuide(int index)
	{
		guideData.noviceGuideIndex = index;
		SaveData();
	}

	public void AddSpecialGuideId(int id)
	{
		// The duplicate check means a repeated id neither grows the list nor triggers a save.
		if (!guideData.specialGuide.Contains(id))
		{
			guideData.specialGuide.Add(id);
			SaveData();
		}
	}
}
