/*
 * Builds BattleItem records from the JSON text asset Json/BattleItem under Resources, either keyed
 * by id or as a list. Both methods load the asset, parse it with MiniJSON, and convert each
 * object's fields with the base class's GetInt and GetString. They then unload the asset, so every
 * call reparses the file.
 */
using System;
using System.Collections.Generic;
using LocalMiniJSON;
using UnityEngine;

public class BattleItem : StaticDataBase
{
	public int id;
	public string name;

    public static Dictionary<int, BattleItem> GetJsonDic()
    {
        Dictionary<int, BattleItem> instance_dict = new Dictionary<int, BattleItem>();
        // A missing asset gives null here, and the next line then fails on asset.text.
        TextAsset asset = Resources.Load<TextAsset>("Json/BattleItem");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            BattleItem instance = new BattleItem();
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            // Dictionary.Add throws on a repeated id, so ids in the JSON must be unique for this
            // method. The list version keeps duplicates.
            instance_dict.Add(instance.id, instance);
        }
        Resources.UnloadAsset(asset);
        return instance_dict;
    }

    public static List<BattleItem> GetJsonList()
    {
        List<BattleItem> instance_list = new List<BattleItem>();
        TextAsset asset = Resources.Load<TextAsset>("Json/BattleItem");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            BattleItem instance = new BattleItem();
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            instance_list.Add(instance);
        }
        Resources.UnloadAsset(asset);
        return instance_list;
    }
}
