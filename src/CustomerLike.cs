/*
 * Builds CustomerLike rows from the Resources text asset Json/CustomerLike, either keyed by id or
 * as a list. Each row holds an id and nine int arrays, customer1 to customer9. Both methods load
 * the asset, parse it with MiniJSON, and convert each column through the base class's GetInt and
 * GetIntArray. They then unload the asset, so repeated calls parse the file again instead of
 * sharing results.
 */
using System;
using System.Collections.Generic;
using LocalMiniJSON;
using UnityEngine;

public class CustomerLike : StaticDataBase
{
	public int id;
	public int[] customer1;
	public int[] customer2;
	public int[] customer3;
	public int[] customer4;
	public int[] customer5;
	public int[] customer6;
	public int[] customer7;
	public int[] customer8;
	public int[] customer9;

    public static Dictionary<int, CustomerLike> GetJsonDic()
    {
        Dictionary<int, CustomerLike> instance_dict = new Dictionary<int, CustomerLike>();
        // Resources.Load returns null for a missing asset, and the next line then fails on
        // asset.text.
        TextAsset asset = Resources.Load<TextAsset>("Json/CustomerLike");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            CustomerLike instance = new CustomerLike();
            instance.id = GetInt(parm["id"].ToString());
            // Each of the nine columns is converted separately. A row missing any of customer1 to
            // customer9 throws KeyNotFoundException and aborts the whole load.
            instance.customer1 = GetIntArray(parm["customer1"].ToString());
            instance.customer2 = GetIntArray(parm["customer2"].ToString());
            instance.customer3 = GetIntArray(parm["customer3"].ToString());
            instance.customer4 = GetIntArray(parm["customer4"].ToString());
            instance.customer5 = GetIntArray(parm["customer5"].ToString());
            instance.customer6 = GetIntArray(parm["customer6"].ToString());
            instance.customer7 = GetIntArray(parm["customer7"].ToString());
            instance.customer8 = GetIntArray(parm["customer8"].ToString());
            instance.customer9 = GetIntArray(parm["customer9"].ToString());
            // Dictionary.Add throws on a repeated id, so each id may appear only once in the JSON.
            instance_dict.Add(instance.id, instance);
        }
        Resources.UnloadAsset(asset);
        return instance_dict;
    }

    public static List<CustomerLike> GetJsonList()
    {
        List<CustomerLike> instance_list = new List<CustomerLike>();
        TextAsset asset = Resources.Load<TextAsset>("Json/CustomerLike");
        List<object> list = Json.Deserialize(asset.text) as List<object>;
        for (int index = 0; index < list.Count; index++)
        {
            Dictionary<string, System.Object> parm = list[index] as Dictionary<string, System.Object>;
            CustomerLike instance = new CustomerLike();
            // Rows are appended in file order, so list position follows the JSON array, not the
            // id.
            instance.id = GetInt(parm["id"].ToString());
            instance.customer1 = GetIntArray(parm["customer1"].ToString());
            instance.customer2 = GetIntArray(parm["customer2"].ToString());
            instance.customer3 = GetIntArray(parm["customer3"].ToString());
            instance.customer4 = GetIntArray(parm["customer4"].ToString());
            instance.customer5 = GetIntArray(parm["customer5"].ToString());
            instance.customer6 = GetIntArray(parm["customer6"].ToString());
            instance.customer7 = GetIntArray(parm["customer7"].ToString());
            instance.customer8 = GetIntArray(parm["customer8"].ToString());
            instance.customer9 = GetIntArray(parm["customer9"].ToString());
            instance_list.Add(instance);
        }
        Resources.UnloadAsset(asset);
        return instance_list;
    }
}
