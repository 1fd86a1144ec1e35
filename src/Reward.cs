/*
 * Loads the reward table from the Resources JSON asset into records of id, rewardType and
 * rewardNum, all integers, keyed by id or listed in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalMiniJSON;

public class Reward : StaticDataBase{

	public int id;
	public int rewardType;
	public int rewardNum;

	public Reward(){}

	public static Dictionary<int, Reward> GetJsonDic(){
		Dictionary<int, Reward> dic = new Dictionary<int, Reward>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Reward");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Reward reward = new Reward();
			reward.id = int.Parse(jsonDic["id"].ToString());
			// Each column is parsed with int.Parse, so a missing key throws KeyNotFoundException
			// and non-integer text throws FormatException.
			reward.rewardType = int.Parse(jsonDic["rewardType"].ToString());
			reward.rewardNum = int.Parse(jsonDic["rewardNum"].ToString());
			// A second record with the same id makes Add throw ArgumentException.
			dic.Add(reward.id, reward);
		}
		Resources.UnloadAsset(txtasset);
		return dic;
	}

	public static List<Reward> GetJsonList(){
		List<Reward> list = new List<Reward>();
		TextAsset txtasset =  Resources.Load<TextAsset>("Json/Reward");
		List<object> objs = Json.Deserialize(txtasset.text) as List<object>;
		for(int i=0; i<objs.Count; i++)
		{
			Dictionary<string,object> jsonDic = objs[i] as Dictionary<string,object>;
			Reward reward = new Reward();
			reward.id = int.Parse(jsonDic["id"].ToString());
			reward.rewardType = int.Parse(jsonDic["rewardType"].ToString());
			reward.rewardNum = int.Parse(jsonDic["rewardNum"].ToString());
			// The list form keeps repeated ids, in file order.
			list.Add(reward);
		}
		Resources.UnloadAsset(txtasset);
		return list;
	}
}
