/*
 * Keeps the saved customer record: unlocked ids, each customer's state, claimed chapter rewards,
 * pending new dishes and the last dish each customer got. It saves through LocalFileManager under
 * the Customer key after each change. Call LoadData first. State entries are matched by linear
 * search on id, so only the first entry for an id is ever read or changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomerData : SingleInstance<CustomerData>{

	private CustomerDataInfo customerDataInfo;

	public void LoadData(){
		customerDataInfo = SingleInstance<LocalFileManager>.GetInstance ().GetJsonData<CustomerDataInfo> (JsonDataType.Customer);
		if (customerDataInfo == null) {
			customerDataInfo = new CustomerDataInfo ();
			SaveData ();
		}
	}

	public void SaveData(){
		SingleInstance<LocalFileManager>.GetInstance ().SaveLocalData (customerDataInfo, JsonDataType.Customer);
	}

	#region 解锁过 List<int>

	/// <summary>
	/// 客人已解锁过
	/// </summary>
	/// <value>The unlock costomer.</value>
	public List<int> UnlockCostomer {
		get {
			return customerDataInfo.unlockCostomer;
		}
	}
	#endregion

	#region 状态

	/// <summary>
	/// 客人（已解锁）的信息集合
	/// </summary>
	/// <value>The customer state.</value>
	public List<CustomerState> CustomerState {
		get {
			return customerDataInfo.customerState;
		}
	}

	/// <summary>
	/// Gets the state of the customer.
	/// </summary>
	/// <returns>The customer state.</returns>
	/// <param name="id">Identifier.</param>
	public CustomerState GetCustomerState(int id) {
		for (int i = 0; i < customerDataInfo.customerState.Count; i++) {
			if (customerDataInfo.customerState [i].id == id) {
				return customerDataInfo.customerState[i];
			}
		}
		// An unknown id gets a new default state that is not added to the list. Changes made to
		// that object are never saved.
		return new CustomerState (id, 0, -1);
	}

	/// <summary>
	/// 添加解锁的客人,通过奖励解锁
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void AddUnlockCustomer(int id){
		// There is no duplicate check. Unlocking an id twice adds two entries to both lists, and
		// lookups then see only the first.
		customerDataInfo.unlockCostomer.Add (id);
		// 添加解锁的顾客状态
		customerDataInfo.customerState.Add(new CustomerState(id, 0, -1));
		// 保存本地
		SaveData ();
	}

	/// <summary>
	/// 设置客人当前最高等级章节
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetCustomerChapter(int id, int chapterIndex) {
		// If the id has no state entry, nothing changes, but the record is still saved.
		for (int i = 0; i < customerDataInfo.customerState.Count; i++) {
			if (customerDataInfo.customerState [i].id == id) {
				customerDataInfo.customerState [i].currShowChapter = chapterIndex;
				break;
			}
		}
		SaveData ();
	}
	#endregion

	#region 客人与宰相的关系

	/// <summary>
	/// 增加关系
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void CustomerAddRelation(int id, int relation) {
		for (int i = 0; i < customerDataInfo.customerState.Count; i++) {
			if (customerDataInfo.customerState [i].id == id) {
				// The relation is added with no bounds, so a negative argument lowers it.
				customerDataInfo.customerState [i].relation +=  relation;
				break;
			}
		}
		SaveData ();
	}
	#endregion

	#region 领取奖励过 int

	public bool IsGetChapterReward(int customerId, int chapterIndex){
		// Packs the pair as customerId*100+chapterIndex; customer 12, chapter 3 gives 1203. This
		// works only while chapterIndex stays within 0–99. Past that range, (12, 103) and (13, 3)
		// both give 1303.
		return customerDataInfo.getChapterReward.Contains (customerId*100+chapterIndex);
	}

	public void AddToGetReward(int customerId, int chapterIndex){
		// Skips both the add and the save when the pair is already recorded, so each key is stored
		// at most once.
		if (!IsGetChapterReward (customerId, chapterIndex)) {
			customerDataInfo.getChapterReward.Add (customerId*100+chapterIndex);
			SaveData ();
		}
	}

	/// <summary>
	/// 重置客人章节奖励
	/// </summary>
	public void ResetChapterReward() {
		customerDataInfo.getChapterReward.Clear ();
		SaveData ();
	}
	#endregion

	#region 新菜

	public List<CustomerNewFood> NewFood {
		get {
			return customerDataInfo.newFood;
		}
	}
	#endregion

	#region 前一次菜品(菜品 int， 数量 int)
	public List<CustomerLastFood> LastFood {
		get {
			return customerDataInfo.lastFood;
		}
	}
	#endregion

	/// <summary>
	/// 添加新菜
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void AddNewFood(int id, int level){
		for (int i = 0; i < customerDataInfo.newFood.Count; i++) {
			// A dish counts as a duplicate only when both id and level match. The same id at
			// another level is added.
			if (customerDataInfo.newFood [i].id == id && customerDataInfo.newFood [i].level == level) {
				return;
			}
		}
		customerDataInfo.newFood.Add (new CustomerNewFood (id, level));
		SaveData ();
	}
	#region 清理 客人喜欢的菜

	public void ClearNewFood(){
		customerDataInfo.newFood.Clear ();
		SaveData ();
	}

	#endregion

	#region 保存上一次出的菜品

	public void SetLastFood(int id, int food, int level) {
		for (int i = 0; i < customerDataInfo.lastFood.Count; ++i) {
			if (customerDataInfo.lastFood[i].id == id) {
				// count holds how many times in a row the same dish was repeated. For example,
				// serving dish A at level 1 three times gives counts 0, 1, 2. Serving dish B next
				// resets it to 0.
				bool same = customerDataInfo.lastFood [i].food == food && customerDataInfo.lastFood [i].level == level;
				customerDataInfo.lastFood [i].food = food;
				customerDataInfo.lastFood [i].level = level;
				customerDataInfo.lastFood [i].count = same ? customerDataInfo.lastFood [i].count + 1 : 0;
				SaveData ();
				return;
			}
		}

		customerDataInfo.lastFood.Add (new CustomerLastFood (id, food, level, 0));
		SaveData ();
	}
	#endregion
}
