/*
 * Loads the LevelCfgReq table from the Resources JSON asset, giving each record an id, an integer
 * type and a list of integer parameters, either keyed by id or in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class LevelCfgReq : StaticDataBase{

	public int id;
	public int type;
	public int[] para;

	public LevelCfgReq(){}

	public static Dictionary<int, LevelCfgReq> GetJsonDic(){
		Dictionary<int, LevelCfgReq> dic = new Dictionary<int, LevelCfgReq>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/LevelCfgReq");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			LevelCfgReq levelcfgreq = new LevelCfgReq();
			levelcfgreq.id = int.Parse(jsonDic["id"].ToString());
			levelcfgreq.type = int.Parse(jsonDic["type"].ToString());
			// para is comma-separated text, so "2,10" becomes {2, 10}; a single value gives a
			// one-element array.
			levelcfgreq.para = StaticDataBase.GetIntArray(jsonDic["para"].ToString());
			// A repeated id makes Add throw ArgumentException, failing the whole load.
			dic.Add(levelcfgreq.id, levelcfgreq);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<LevelCfgReq> GetJsonList(){
		List<LevelCfgReq> list = new List<LevelCfgReq>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/LevelCfgReq");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			LevelCfgReq levelcfgreq = new LevelCfgReq();
			levelcfgreq.id = int.Parse(jsonDic["id"].ToString());
			levelcfgreq.type = int.Parse(jsonDic["type"].ToString());
			levelcfgreq.para = StaticDataBase.GetIntArray(jsonDic["para"].ToString());
			// Each call reparses the asset, so callers get new objects every time.
			list.Add(levelcfgreq);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
