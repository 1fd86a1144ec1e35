/*
 * Loads the level table from the Resources JSON asset into Level records, keyed by id or listed in
 * file order. Integer columns go through int.Parse, decimal columns through GetFloat with
 * invariant culture, and list columns through GetIntArray. The dictionary and list loaders repeat
 * the same field mapping and must be kept in step.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Level : StaticDataBase{

	public int id;
	public string name;
	public string icon;
	public string desc;
	public int consume;
	public int time;
	public int score;
	/// <summary>
	/// cfgCond, passCond and reward are comma-separated integer lists; each element must parse or
	/// the whole load throws FormatException.
	/// </summary>
	public int[] cfgCond;
	public int[] passCond;
	public int[] reward;
	public int customerCount;
	/// <summary>
	/// Read through GetFloat with invariant culture, so "1.5" is read as one and a half whatever
	/// the device locale.
	/// </summary>
	public float checkCustomerTime;
	public int tableCount;
	public int dishCount;
	public float waitTime;

	public Level(){}

	public static Dictionary<int, Level> GetJsonDic(){
		Dictionary<int, Level> dic = new Dictionary<int, Level>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Level");
		// If the text does not deserialize to a list, the as cast yields null and objs.Count
		// throws.
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Level level = new Level();
			// One record with a missing key or a value that fails to parse aborts the whole load;
			// no partial table is returned.
			level.id = int.Parse(jsonDic["id"].ToString());
			level.name = jsonDic["name"].ToString();
			level.icon = jsonDic["icon"].ToString();
			level.desc = jsonDic["desc"].ToString();
			level.consume = int.Parse(jsonDic["consume"].ToString());
			level.time = int.Parse(jsonDic["time"].ToString());
			level.score = int.Parse(jsonDic["score"].ToString());
			level.cfgCond = StaticDataBase.GetIntArray(jsonDic["cfgCond"].ToString());
			level.passCond = StaticDataBase.GetIntArray(jsonDic["passCond"].ToString());
			level.reward = StaticDataBase.GetIntArray(jsonDic["reward"].ToString());
			level.customerCount = int.Parse(jsonDic["customerCount"].ToString());
			level.checkCustomerTime = StaticDataBase.GetFloat(jsonDic["checkCustomerTime"].ToString());
			level.tableCount = int.Parse(jsonDic["tableCount"].ToString());
			level.dishCount = int.Parse(jsonDic["dishCount"].ToString());
			level.waitTime = StaticDataBase.GetFloat(jsonDic["waitTime"].ToString());
			// Ids must be unique: a second record with the same id makes Add throw
			// ArgumentException.
			dic.Add(level.id, level);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Level> GetJsonList(){
		List<Level> list = new List<Level>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Level");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Level level = new Level();
			level.id = int.Parse(jsonDic["id"].ToString());
			level.name = jsonDic["name"].ToString();
			level.icon = jsonDic["icon"].ToString();
			level.desc = jsonDic["desc"].ToString();
			level.consume = int.Parse(jsonDic["consume"].ToString());
			level.time = int.Parse(jsonDic["time"].ToString());
			level.score = int.Parse(jsonDic["score"].ToString());
			level.cfgCond = StaticDataBase.GetIntArray(jsonDic["cfgCond"].ToString());
			level.passCond = StaticDataBase.GetIntArray(jsonDic["passCond"].ToString());
			level.reward = StaticDataBase.GetIntArray(jsonDic["reward"].ToString());
			level.customerCount = int.Parse(jsonDic["customerCount"].ToString());
			level.checkCustomerTime = StaticDataBase.GetFloat(jsonDic["checkCustomerTime"].ToString());
			level.tableCount = int.Parse(jsonDic["tableCount"].ToString());
			level.dishCount = int.Parse(jsonDic["dishCount"].ToString());
			level.waitTime = StaticDataBase.GetFloat(jsonDic["waitTime"].ToString());
			// Unlike the dictionary, the list holds records with repeated ids, in file order.
			list.Add(level);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
