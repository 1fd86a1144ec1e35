/*
 * Loads the Pan table from the Resources JSON asset into records of id, name, desc and icon text,
 * keyed by id or listed in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Pan : StaticDataBase{

	public int id;
	public string name;
	public string desc;
	public string icon;

	public Pan(){}

	public static Dictionary<int, Pan> GetJsonDic(){
		Dictionary<int, Pan> dic = new Dictionary<int, Pan>();
		// A missing asset gives null here and the next line throws.
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Pan");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Pan pan = new Pan();
			pan.id = int.Parse(jsonDic["id"].ToString());
			// Text columns are copied as each value's ToString output without any parsing.
			pan.name = jsonDic["name"].ToString();
			pan.desc = jsonDic["desc"].ToString();
			pan.icon = jsonDic["icon"].ToString();
			// Add throws ArgumentException on a duplicate id, aborting the load.
			dic.Add(pan.id, pan);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Pan> GetJsonList(){
		List<Pan> list = new List<Pan>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Pan");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Pan pan = new Pan();
			pan.id = int.Parse(jsonDic["id"].ToString());
			pan.name = jsonDic["name"].ToString();
			pan.desc = jsonDic["desc"].ToString();
			pan.icon = jsonDic["icon"].ToString();
			// The list keeps every record, including repeated ids, in file order.
			list.Add(pan);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
