using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

/// <summary>
/// A regular guest from Json/Customer. chapter, chapterNeed and chapterReward are parallel arrays:
/// entry i is a Chapter id, the relation needed to open it, and its Reward id (0 for none).
/// </summary>
public class Customer : StaticDataBase{

	public int id;
	public string name;
	public string desc;
	public int[] chapter;
	public int[] chapterNeed;
	public int[] chapterReward;
	public int[] chatOnShow;
	public int SameFood;
	public int[] ChatOnEat;

	public Customer(){}

	/// <summary>
	/// Keyed by id; a missing key, an empty array string or a repeated id throws. SameFood is a
	/// single Chat id, ChatOnEat needs three Chat ids (small, medium and large relation gain).
	/// </summary>
	public static Dictionary<int, Customer> GetJsonDic(){
		Dictionary<int, Customer> dic = new Dictionary<int, Customer>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Customer");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Customer customer = new Customer();
			customer.id = int.Parse(jsonDic["id"].ToString());
			customer.name = jsonDic["name"].ToString();
			customer.desc = jsonDic["desc"].ToString();
			customer.chapter = StaticDataBase.GetIntArray(jsonDic["chapter"].ToString());
			customer.chapterNeed = StaticDataBase.GetIntArray(jsonDic["chapterNeed"].ToString());
			customer.chapterReward = StaticDataBase.GetIntArray(jsonDic["chapterReward"].ToString());
			customer.chatOnShow = StaticDataBase.GetIntArray(jsonDic["chatOnShow"].ToString());
			customer.SameFood = int.Parse(jsonDic["SameFood"].ToString());
			customer.ChatOnEat = StaticDataBase.GetIntArray(jsonDic["ChatOnEat"].ToString());
			dic.Add(customer.id, customer);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	/// <summary>
	/// List form, in file order; repeated ids are kept.
	/// </summary>
	public static List<Customer> GetJsonList(){
		List<Customer> list = new List<Customer>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Customer");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Customer customer = new Customer();
			customer.id = int.Parse(jsonDic["id"].ToString());
			customer.name = jsonDic["name"].ToString();
			customer.desc = jsonDic["desc"].ToString();
			customer.chapter = StaticDataBase.GetIntArray(jsonDic["chapter"].ToString());
			customer.chapterNeed = StaticDataBase.GetIntArray(jsonDic["chapterNeed"].ToString());
			customer.chapterReward = StaticDataBase.GetIntArray(jsonDic["chapterReward"].ToString());
			customer.chatOnShow = StaticDataBase.GetIntArray(jsonDic["chatOnShow"].ToString());
			customer.SameFood = int.Parse(jsonDic["SameFood"].ToString());
			customer.ChatOnEat = StaticDataBase.GetIntArray(jsonDic["ChatOnEat"].ToString());
			list.Add(customer);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
