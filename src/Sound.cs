/*
 * Loads the sound table from the Resources JSON asset into id and name pairs, keyed by id or as a
 * list in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Sound : StaticDataBase{

	public int id;
	public string name;

	public Sound(){}

	public static Dictionary<int, Sound> GetJsonDic(){
		Dictionary<int, Sound> dic = new Dictionary<int, Sound>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Sound");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Sound sound = new Sound();
			sound.id = int.Parse(jsonDic["id"].ToString());
			// The name is kept as the value's ToString text with no parsing.
			sound.name = jsonDic["name"].ToString();
			// Add throws ArgumentException on a repeated id.
			dic.Add(sound.id, sound);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Sound> GetJsonList(){
		List<Sound> list = new List<Sound>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Sound");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Sound sound = new Sound();
			sound.id = int.Parse(jsonDic["id"].ToString());
			sound.name = jsonDic["name"].ToString();
			// Each call reparses the asset and returns new objects, keeping duplicates and order.
			list.Add(sound);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
