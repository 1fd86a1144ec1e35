/*
 * Loads the LevelPassReq table from the Resources JSON asset; each record holds an id, an integer
 * type and one integer parameter, returned keyed by id or as a list in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class LevelPassReq : StaticDataBase{

	public int id;
	public int type;
	/// <summary>
	/// Unlike LevelCfgReq.para, a single integer: a comma-separated value here fails int.Parse.
	/// </summary>
	public int para;

	public LevelPassReq(){}

	public static Dictionary<int, LevelPassReq> GetJsonDic(){
		Dictionary<int, LevelPassReq> dic = new Dictionary<int, LevelPassReq>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/LevelPassReq");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			LevelPassReq levelpassreq = new LevelPassReq();
			levelpassreq.id = int.Parse(jsonDic["id"].ToString());
			levelpassreq.type = int.Parse(jsonDic["type"].ToString());
			levelpassreq.para = int.Parse(jsonDic["para"].ToString());
			// Throws ArgumentException if an id repeats, so the file's ids must be unique.
			dic.Add(levelpassreq.id, levelpassreq);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<LevelPassReq> GetJsonList(){
		List<LevelPassReq> list = new List<LevelPassReq>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/LevelPassReq");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			LevelPassReq levelpassreq = new LevelPassReq();
			levelpassreq.id = int.Parse(jsonDic["id"].ToString());
			levelpassreq.type = int.Parse(jsonDic["type"].ToString());
			levelpassreq.para = int.Parse(jsonDic["para"].ToString());
			// Keeps repeated ids and file order, which GetJsonDic cannot.
			list.Add(levelpassreq);
		}
		// The parsed records no longer need the asset, so it is released before returning.
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
