/*
 * Loads the Prop table from the Resources JSON asset into records of id, name, desc and icon,
 * returned keyed by id or as a list in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Prop : StaticDataBase{

	public int id;
	public string name;
	public string desc;
	public string icon;

	public Prop(){}

	public static Dictionary<int, Prop> GetJsonDic(){
		Dictionary<int, Prop> dic = new Dictionary<int, Prop>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Prop");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Prop prop = new Prop();
			// The id is parsed with int.Parse, so a non-integer id throws FormatException and
			// stops the load.
			prop.id = int.Parse(jsonDic["id"].ToString());
			prop.name = jsonDic["name"].ToString();
			prop.desc = jsonDic["desc"].ToString();
			prop.icon = jsonDic["icon"].ToString();
			// A repeated id makes Add throw ArgumentException.
			dic.Add(prop.id, prop);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Prop> GetJsonList(){
		List<Prop> list = new List<Prop>();
		// Each call loads and parses the asset again, so repeated calls repeat the work and return
		// new objects.
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Prop");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Prop prop = new Prop();
			prop.id = int.Parse(jsonDic["id"].ToString());
			prop.name = jsonDic["name"].ToString();
			prop.desc = jsonDic["desc"].ToString();
			prop.icon = jsonDic["icon"].ToString();
			list.Add(prop);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
