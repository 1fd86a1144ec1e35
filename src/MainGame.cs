/*
 * Holds the in-memory state of one battle: level id, chosen items and pans, mode, play state,
 * score, crazy meter, crazy reward, elapsed time and the win flag. Nothing here is written to
 * disk. ClearData resets every field and drops all listeners, so handlers registered before it
 * must be added again. Score and crazy changes notify subscribers, and CheckResult sets isWin from
 * the level's static config and a BattleMonitor's counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainGame : SingleInstance<MainGame>
{
	private int battleLevelId;
	private List<int> battleItems = new List<int>();
	private List<int> selectedPan = new List<int>();

	private BattleState battleState;
	private BattleMod battleMod;

	private int score;
	private int crazyNum;
	private int crazyReward;

	private float currBattleTime;

	private bool isWin;

	private IntValueChangeEvent onCrazyNumChange;
	private IntValueChangeEvent onScoreChange;

	public void ClearData()
	{
		battleLevelId = 0;
		battleState = BattleState.Playing;
		battleMod = BattleMod.Normal;
		score = 0;
		crazyNum = 0;
		crazyReward = 0;
		currBattleTime = 0;
		battleItems.Clear();
		selectedPan.Clear();
		isWin = false;
		onCrazyNumChange = null;
		onScoreChange = null;
	}

	public int BattleLevelid
	{
		get
		{
			return battleLevelId;
		}
	}

	public BattleState CurrBattleState
	{
		get
		{
			return battleState;
		}
	}

	public BattleMod CurrBattleMod
	{
		get
		{
			return battleMod;
		}
	}

	public float CurrBattleTime
	{
		get
		{
			return currBattleTime;
		}
	}

	public int Score
	{
		get
		{
			return score;
		}
	}

	public int CrazyNum
	{
		get
		{
			return crazyNum;
		}
	}

	public int CrazyReward
	{
		get
		{
			return crazyReward;
		}
	}

	public List<int> SelectedPan
	{
		get
		{
			return selectedPan;
		}
	}

	public List<int> BattleItems
	{
		get
		{
			return battleItems;
		}
	}

	public bool IsWin
	{
		get
		{
			return isWin;
		}
	}

	public void SetBattleLevelid(int id)
	{
		battleLevelId = id;
	}

	public void SetBattleItems(List<int> items)
	{
		battleItems.Clear();
		battleItems.AddRange(items);
	}

	public void SetBattlePan(List<int> pans)
	{
		selectedPan.Clear();
		selectedPan.AddRange(pans);
	}

	public void SetBattleState(BattleState state)
	{
		battleState = state;
		if(state == BattleState.Pause)
		{
			// Pausing sets Unity's global timeScale to 0, which halts scaled time for the whole
			// game and not only the battle. Any other state puts it back to 1.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1f;
		}
		
	}

	public void SetBattleMod(BattleMod mod)
	{
		battleMod = mod;
	}

	public void SetScore(int value)
	{
		score = value;
		// Clamps at zero but, unlike ChangeScore, does not notify score listeners.
		if (score < 0) score = 0;
	}

	public void ChangeScore(int value)
	{
		score += value;
		if (score < 0) score = 0;
		if (onScoreChange != null)
		{
			onScoreChange(score);
		}
	}

	public void SetCrazyNum(int value)
	{
		crazyNum = value;
		if (crazyNum < 0) crazyNum = 0;
		// The crazy meter is held between 0 and 600. For example, a value of 650 is stored as 600.
		if (crazyNum > 600) crazyNum = 600;
		if (onCrazyNumChange != null)
		{
			onCrazyNumChange(crazyNum);
		}
	}

	public void ChangeCrazyNum(int value)
	{
		// In crazy mode, incremental changes are ignored, while SetCrazyNum still applies.
		if (battleMod == BattleMod.Crazy) return;
		crazyNum += value;
		if (crazyNum < 0) crazyNum = 0;
		if (crazyNum > 600) crazyNum = 600;
		if (onCrazyNumChange != null)
		{
			onCrazyNumChange(crazyNum);
		}
	}

	public void SetCrazyReward(int count)
	{
		crazyReward = count;
	}

	public void ChangeCrazyReward(int value)
	{
		crazyReward += value;
		if (crazyReward < 0) crazyReward = 0;
	}

	public void SetBattleTime(float sec)
	{
		currBattleTime = sec;
		if (currBattleTime < 0) currBattleTime = 0;
	}

	public void ChangeBattleTime(float del)
	{
		currBattleTime += del;
		if (currBattleTime < 0) currBattleTime = 0;
	}

	public void CheckResult(BattleMonitor monitor)
	{
		// The fastLevel switch, and the first two levels while the guide is active, both force a
		// win before any score check.
		if (App.instance.fastLevel)
		{
			isWin = true;
			return;//快速通关
		}

		if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide)
		{
			if (SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevelId) == 0 || SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(battleLevelId) == 1)
			{
				isWin = true;
				return;//新手引导中,第一关,专业课,必定通关
			}
		}

		//看分数是否达到目标
		isWin = score >= SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevelId].score;
		// A score below target ends with isWin false, and the extra conditions are not checked.
		if (!isWin) return;

		//看其他通关条件
		if (SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevelId].passCond[0] != 0)
		{
			bool result = true;
			for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevelId].passCond.Length; i++)
			{
				if (!CheckPassReq(monitor,SingleInstance<CoreStaticData>.GetInstance().LevelDic[battleLevelId].passCond[i]))
				{
					result = false;
				}
			}
			isWin = result;
		}

	}

	private bool CheckPassReq(BattleMonitor monitor,int passReqId)
	{
		bool result = true;
		int type = SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[passReqId].type;
		int para = SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[passReqId].para;
		// A requirement of type 0 passes. A nonzero type not matched below fails, because result
		// was set to false first.
		if (type != 0)
		{
			result = false;
			switch ((LevelPassCond)type)
			{
				case LevelPassCond.ThiefCount:
					// Each counter is an upper limit: with para 2, two thieves still pass and
					// three fail.
					result = monitor.thiefGetCount <= para;
					break;
				case LevelPassCond.TrashCount:
					result = monitor.trashGetCount <= para;
					break;
				case LevelPassCond.CustomerLeave:
					result = monitor.customerLeaveCount <= para;
					break;
			}
		}
		return result;
	}

	/// <summary>
	/// isAdd true subscribes the handler and false unsubscribes it. Removing a handler that was
	/// never added leaves the delegate unchanged.
	/// </summary>
	public void SetOnCrazyNumChange(IntValueChangeEvent action, bool isAdd)
	{
		if (isAdd)
		{
			onCrazyNumChange += action;
		}
		else
		{
			onCrazyNumChange -= action;
		}
	}

	public void SetOnScoreNumChange(IntValueChangeEvent action, bool isAdd)
	{
		if (isAdd)
		{
			onScoreChange += action;
		}
		else
		{
			onScoreChange -= action;
		}
	}

	
}
