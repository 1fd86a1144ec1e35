/*
 * Loads the recharge table from the Resources JSON asset into Recharge records, keyed by id or
 * listed in file order. Amount columns are parsed as integers, price as a float with invariant
 * culture, and goodsId and goodsImg are kept as text.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Recharge : StaticDataBase{

	public int id;
	public string name;
	public string desc;
	public int cash;
	public int coin;
	public int power;
	/// <summary>
	/// Kept as a string, so it is not parsed and may hold any text.
	/// </summary>
	public string goodsId;
	/// <summary>
	/// Parsed by GetFloat with invariant culture, so "1.99" reads as 1.99 whatever the device
	/// locale.
	/// </summary>
	public float price;
	public int goodsType;
	public int eventId;
	public string goodsImg;

	public Recharge(){}

	public static Dictionary<int, Recharge> GetJsonDic(){
		Dictionary<int, Recharge> dic = new Dictionary<int, Recharge>();
		// Resources.Load returns null if the asset is absent, making the next line throw.
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Recharge");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Recharge recharge = new Recharge();
			recharge.id = int.Parse(jsonDic["id"].ToString());
			recharge.name = jsonDic["name"].ToString();
			recharge.desc = jsonDic["desc"].ToString();
			// cash, coin and power must each be integer text; a decimal such as "1.5" makes
			// int.Parse throw FormatException.
			recharge.cash = int.Parse(jsonDic["cash"].ToString());
			recharge.coin = int.Parse(jsonDic["coin"].ToString());
			recharge.power = int.Parse(jsonDic["power"].ToString());
			recharge.goodsId = jsonDic["goodsId"].ToString();
			recharge.price = StaticDataBase.GetFloat(jsonDic["price"].ToString());
			recharge.goodsType = int.Parse(jsonDic["goodsType"].ToString());
			recharge.eventId = int.Parse(jsonDic["eventId"].ToString());
			recharge.goodsImg = jsonDic["goodsImg"].ToString();
			// A duplicate id throws ArgumentException and no table is returned.
			dic.Add(recharge.id, recharge);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Recharge> GetJsonList(){
		List<Recharge> list = new List<Recharge>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Recharge");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Recharge recharge = new Recharge();
			recharge.id = int.Parse(jsonDic["id"].ToString());
			recharge.name = jsonDic["name"].ToString();
			recharge.desc = jsonDic["desc"].ToString();
			recharge.cash = int.Parse(jsonDic["cash"].ToString());
			recharge.coin = int.Parse(jsonDic["coin"].ToString());
			recharge.power = int.Parse(jsonDic["power"].ToString());
			recharge.goodsId = jsonDic["goodsId"].ToString();
			recharge.price = StaticDataBase.GetFloat(jsonDic["price"].ToString());
			recharge.goodsType = int.Parse(jsonDic["goodsType"].ToString());
			recharge.eventId = int.Parse(jsonDic["eventId"].ToString());
			recharge.goodsImg = jsonDic["goodsImg"].ToString();
			// The list keeps repeated ids and file order.
			list.Add(recharge);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
