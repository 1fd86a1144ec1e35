/*
 * Loads the recipe table from the Resources JSON asset into Recipes records, keyed by id or listed
 * in file order. Most columns are comma-separated lists parsed element by element: integers
 * through GetIntArray, decimals through GetFloatArray and text through GetStringArray, while pan
 * and prop2 are single integers. Each list's length comes from its own cell, and nothing here
 * requires the lists of one record to have the same length.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Recipes : StaticDataBase{

	public int id;
	public string name;
	/// <summary>
	/// desc is an integer list, not text: "4,7" becomes {4, 7}.
	/// </summary>
	public int[] desc;
	public int[] quality;
	/// <summary>
	/// Split on commas with no trimming, so "a, b" yields "a" and " b" with its leading space.
	/// </summary>
	public string[] icon;
	/// <summary>
	/// Floats parsed with invariant culture, e.g. "1.5,2" becomes {1.5, 2}.
	/// </summary>
	public float[] needTime;
	public float[] needTime2;
	public int[] price;
	public int[] updateCoin;
	public int[] updateCash;
	public int[] updateTime;
	/// <summary>
	/// pan and prop2 are single integers; a comma in either cell makes int.Parse throw, whereas
	/// prop1 takes a list.
	/// </summary>
	public int pan;
	public int[] prop1;
	public int prop2;

	public Recipes(){}

	public static Dictionary<int, Recipes> GetJsonDic(){
		Dictionary<int, Recipes> dic = new Dictionary<int, Recipes>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Recipes");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Recipes recipes = new Recipes();
			recipes.id = int.Parse(jsonDic["id"].ToString());
			recipes.name = jsonDic["name"].ToString();
			// Any element that fails to parse in any list aborts the whole load with an exception.
			recipes.desc = StaticDataBase.GetIntArray(jsonDic["desc"].ToString());
			recipes.quality = StaticDataBase.GetIntArray(jsonDic["quality"].ToString());
			recipes.icon = StaticDataBase.GetStringArray(jsonDic["icon"].ToString());
			recipes.needTime = StaticDataBase.GetFloatArray(jsonDic["needTime"].ToString());
			recipes.needTime2 = StaticDataBase.GetFloatArray(jsonDic["needTime2"].ToString());
			recipes.price = StaticDataBase.GetIntArray(jsonDic["price"].ToString());
			recipes.updateCoin = StaticDataBase.GetIntArray(jsonDic["updateCoin"].ToString());
			recipes.updateCash = StaticDataBase.GetIntArray(jsonDic["updateCash"].ToString());
			recipes.updateTime = StaticDataBase.GetIntArray(jsonDic["updateTime"].ToString());
			recipes.pan = int.Parse(jsonDic["pan"].ToString());
			recipes.prop1 = StaticDataBase.GetIntArray(jsonDic["prop1"].ToString());
			recipes.prop2 = int.Parse(jsonDic["prop2"].ToString());
			// Ids must be unique, or Add throws ArgumentException.
			dic.Add(recipes.id, recipes);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Recipes> GetJsonList(){
		List<Recipes> list = new List<Recipes>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Recipes");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Recipes recipes = new Recipes();
			recipes.id = int.Parse(jsonDic["id"].ToString());
			recipes.name = jsonDic["name"].ToString();
			recipes.desc = StaticDataBase.GetIntArray(jsonDic["desc"].ToString());
			recipes.quality = StaticDataBase.GetIntArray(jsonDic["quality"].ToString());
			recipes.icon = StaticDataBase.GetStringArray(jsonDic["icon"].ToString());
			recipes.needTime = StaticDataBase.GetFloatArray(jsonDic["needTime"].ToString());
			recipes.needTime2 = StaticDataBase.GetFloatArray(jsonDic["needTime2"].ToString());
			recipes.price = StaticDataBase.GetIntArray(jsonDic["price"].ToString());
			recipes.updateCoin = StaticDataBase.GetIntArray(jsonDic["updateCoin"].ToString());
			recipes.updateCash = StaticDataBase.GetIntArray(jsonDic["updateCash"].ToString());
			recipes.updateTime = StaticDataBase.GetIntArray(jsonDic["updateTime"].ToString());
			recipes.pan = int.Parse(jsonDic["pan"].ToString());
			recipes.prop1 = StaticDataBase.GetIntArray(jsonDic["prop1"].ToString());
			recipes.prop2 = int.Parse(jsonDic["prop2"].ToString());
			// Keeps repeated ids and file order.
			list.Add(recipes);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
