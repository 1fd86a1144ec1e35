/*
 * Uses a stored check record as a one-time marker. On a load with no record, it writes one with
 * checkVersion 1 and then resets sign-in, first-recharge reward and chapter reward data through
 * their own singletons. Later loads find the record and skip the resets.
 */
using UnityEngine;

public class LocalDataCheck : SingleInstance<LocalDataCheck>
{
	private LocalDataCheckInfo localDataCheckInfo;

	public void LoadData()
	{
		localDataCheckInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<LocalDataCheckInfo>(JsonDataType.LocalDataCtrl);
		if (localDataCheckInfo == null)
		{
			localDataCheckInfo = new LocalDataCheckInfo();
			localDataCheckInfo.checkVersion = 1;
			SaveData();
			FiexdLocalData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(localDataCheckInfo, JsonDataType.LocalDataCtrl);
	}

	private void FiexdLocalData()
	{
		SingleInstance<SignInData>.GetInstance().ResetCurrSignIndex();
		SingleInstance<BuyGoodInfoData>.GetInstance().ResetFirstRechargeReward();
		SingleInstance<CustomerData>.GetInstance().ResetChapterReward();
	}
}
