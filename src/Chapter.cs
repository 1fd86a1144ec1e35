/*
 * Builds Chapter records from the Resources text asset Json/Chapter, either keyed by id or as a
 * list in file order. Each call loads the asset, parses it with MiniJSON, and converts fields
 * through the base class helpers. It then unloads the asset, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using LocalMiniJSON;
using UnityEngine;

public class Chapter : StaticDataBase
{
	public int id;
	public string name;
	public string desc;
	public int[] content;

    public static Dictionary<int, Chapter> GetJsonDic()
    {
        Dictionary<int, Chapter> instance_dict = new Dictionary<int, Chapter>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Chapter");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Chapter instance = new Chapter();
            // A row missing any of id, name, desc or content throws KeyNotFoundException, which
            // aborts the whole load.
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            instance.desc = GetString(parm["desc"].ToString());
            // The content value is turned into a string first, and GetIntArray does the actual
            // conversion to ints.
            instance.content = GetIntArray(parm["content"].ToString());
            // Dictionary.Add throws on a repeated id, so ids must be unique for this method.
            instance_dict.Add(instance.id, instance);
        }
        Resources.UnloadAsset(asset);
        return instance_dict;
    }

    public static List<Chapter> GetJsonList()
    {
        List<Chapter> instance_list = new List<Chapter>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Chapter");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Chapter instance = new Chapter();
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            instance.desc = GetString(parm["desc"].ToString());
            instance.content = GetIntArray(parm["content"].ToString());
            instance_list.Add(instance);
        }
        Resources.UnloadAsset(asset);
        return instance_list;
    }
}
