/*
 * Builds Decoration rows from the Resources text asset Json/Decoration, either keyed by id or as a
 * list in file order. Each row's text fields go through GetString and its numeric fields through
 * GetInt, both from the base class. The asset is unloaded after parsing, so each call loads and
 * parses it afresh.
 */
using System;
using System.Collections.Generic;
using LocalMiniJSON;
using UnityEngine;

public class Decoration : StaticDataBase
{
	public int id;
	public string name;
	public string desc;
	public string icon;
	public string icon2;
	public int part;
	public int getTpye;
	public int price;
	public int priceType;

    public static Dictionary<int, Decoration> GetJsonDic()
    {
        Dictionary<int, Decoration> instance_dict = new Dictionary<int, Decoration>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Decoration");
        // The cast yields null if the JSON root is not an array, and list.Count then throws.
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Decoration instance = new Decoration();
            // A row missing any of the nine keys throws KeyNotFoundException and stops the load.
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            instance.desc = GetString(parm["desc"].ToString());
            instance.icon = GetString(parm["icon"].ToString());
            instance.icon2 = GetString(parm["icon2"].ToString());
            instance.part = GetInt(parm["part"].ToString());
            // The key is read as getTpye, spelled as here, so the JSON column must use the same
            // spelling.
            instance.getTpye = GetInt(parm["getTpye"].ToString());
            instance.price = GetInt(parm["price"].ToString());
            instance.priceType = GetInt(parm["priceType"].ToString());
            // Dictionary.Add throws on a repeated id, so ids must be unique for this method.
            instance_dict.Add(instance.id, instance);
        }
        Resources.UnloadAsset(asset);
        return instance_dict;
    }

    public static List<Decoration> GetJsonList()
    {
        List<Decoration> instance_list = new List<Decoration>();
        TextAsset asset = Resources.Load<TextAsset>("Json/Decoration");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            Decoration instance = new Decoration();
            instance.id = GetInt(parm["id"].ToString());
            instance.name = GetString(parm["name"].ToString());
            instance.desc = GetString(parm["desc"].ToString());
            instance.icon = GetString(parm["icon"].ToString());
            instance.icon2 = GetString(parm["icon2"].ToString());
            instance.part = GetInt(parm["part"].ToString());
            instance.getTpye = GetInt(parm["getTpye"].ToString());
            instance.price = GetInt(parm["price"].ToString());
            instance.priceType = GetInt(parm["priceType"].ToString());
            // The list keeps every row, duplicates included, in JSON array order.
            instance_list.Add(instance);
        }
        Resources.UnloadAsset(asset);
        return instance_list;
    }
}
