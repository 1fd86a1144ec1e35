/*
 * Loads the id-to-text table from the Resources JSON asset, returning the records either keyed by
 * id or as a list in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Desc : StaticDataBase{

	public int id;
	public string desc;

	public Desc(){}

	public static Dictionary<int, Desc> GetJsonDic(){
		Dictionary<int, Desc> dic = new Dictionary<int, Desc>();
		// Resources.Load returns null when no asset exists at this path, and reading text then
		// throws NullReferenceException.
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Desc");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Desc desc = new Desc();
			desc.id = int.Parse(jsonDic["id"].ToString());
			desc.desc = jsonDic["desc"].ToString();
			// Throws ArgumentException on a repeated id; GetJsonList would keep both records.
			dic.Add(desc.id, desc);
		}
		// The text is already parsed into objs, so the asset can be released.
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Desc> GetJsonList(){
		List<Desc> list = new List<Desc>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Desc");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Desc desc = new Desc();
			desc.id = int.Parse(jsonDic["id"].ToString());
			desc.desc = jsonDic["desc"].ToString();
			list.Add(desc);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
