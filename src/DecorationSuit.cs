/*
 * Reads the decoration suit table from the Resources JSON asset and builds one DecorationSuit per
 * record, either keyed by id or as a list in file order. Both loaders parse the same fields in the
 * same way, so a new column has to be added to both.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class DecorationSuit : StaticDataBase{

	public int id;
	public string name;
	public string desc;
	/// <summary>
	/// Filled from comma-separated text by GetIntArray, so "3,5,8" becomes {3, 5, 8}.
	/// </summary>
	public int[] part;
	public string icon;
	public int[] reward;

	public DecorationSuit(){}

	public static Dictionary<int, DecorationSuit> GetJsonDic(){
		Dictionary<int, DecorationSuit> dic = new Dictionary<int, DecorationSuit>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/DecorationSuit");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			DecorationSuit decorationsuit = new DecorationSuit();
			decorationsuit.id = int.Parse(jsonDic["id"].ToString());
			decorationsuit.name = jsonDic["name"].ToString();
			decorationsuit.desc = jsonDic["desc"].ToString();
			decorationsuit.part = StaticDataBase.GetIntArray(jsonDic["part"].ToString());
			decorationsuit.icon = jsonDic["icon"].ToString();
			decorationsuit.reward = StaticDataBase.GetIntArray(jsonDic["reward"].ToString());
			// Dictionary.Add throws ArgumentException when two records share an id, so ids must be
			// unique for this loader.
			dic.Add(decorationsuit.id, decorationsuit);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<DecorationSuit> GetJsonList(){
		List<DecorationSuit> list = new List<DecorationSuit>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/DecorationSuit");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			DecorationSuit decorationsuit = new DecorationSuit();
			decorationsuit.id = int.Parse(jsonDic["id"].ToString());
			decorationsuit.name = jsonDic["name"].ToString();
			decorationsuit.desc = jsonDic["desc"].ToString();
			decorationsuit.part = StaticDataBase.GetIntArray(jsonDic["part"].ToString());
			decorationsuit.icon = jsonDic["icon"].ToString();
			decorationsuit.reward = StaticDataBase.GetIntArray(jsonDic["reward"].ToString());
			// The list keeps duplicate ids and file order; each call reloads and reparses the
			// asset.
			list.Add(decorationsuit);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
