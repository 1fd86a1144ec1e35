/*
 * Builds Chat records from the Resources text asset Json/Chat, either keyed by id or as a list in
 * file order. Each row's id, content and owner pass through the base class converters. The asset
 * is unloaded after parsing, so every call reads and parses it again.
 */
using System;
using System.Collections.Generic;
using LocalMiniJSON;
using UnityEngine;

public class Chat : StaticDataBase
{
	public int id;
	public string content;
	public int owner;

    public static Dictionary<int, Chat> GetJsonDic()
    {
        Dictionary<int, Chat> instance_dict = new Dictionary<int, Chat>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Chat");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Chat instance = new Chat();
            // A row lacking the id, content or owner key throws KeyNotFoundException and ends the
            // load.
            instance.id = GetInt(parm["id"].ToString());
            instance.content = GetString(parm["content"].ToString());
            instance.owner = GetInt(parm["owner"].ToString());
            // Dictionary.Add throws on a duplicate id; the list version keeps duplicates.
            instance_dict.Add(instance.id, instance);
        }
        Resources.UnloadAsset(asset);
        return instance_dict;
    }

    public static List<Chat> GetJsonList()
    {
        List<Chat> instance_list = new List<Chat>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Chat");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Chat instance = new Chat();
            instance.id = GetInt(parm["id"].ToString());
            instance.content = GetString(parm["content"].ToString());
            instance.owner = GetInt(parm["owner"].ToString());
            instance_list.Add(instance);
        }
        Resources.UnloadAsset(asset);
        return instance_list;
    }
}
