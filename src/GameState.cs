/*
 * Tracks the current game state and the home UI type paired with it, and holds at most one
 * callback for each state. OnInstance fills the callback table with a null entry for every state
 * below Max, and SetGameStateEvent replaces those entries. InvokeCurrStateEvent runs the entry for
 * whichever state SetGameState last set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameState : SingleInstance<GameState>
{
	public delegate void GameStateEvent();

	private GameStateType currState = GameStateType.Ready;

	private UICtrlType currHomeUI;

	private Dictionary<GameStateType, GameStateEvent> eventDic = new Dictionary<GameStateType, GameStateEvent>();

	public GameStateType CurrState
	{
		get
		{
			return currState;
		}
	}

	public UICtrlType CurrHomeUI
	{
		get
		{
			return currHomeUI;
		}
	}

	/// <summary>
	/// 重写覆盖父类的方法，添加初始化
	/// </summary>
	public override void OnInstance()
	{
		base.OnInstance();
		eventDic.Clear();
		// Pre-fills every state value below Max so InvokeCurrStateEvent can index eventDic without
		// a missing-key exception.
		for (int i = 0; i < (int)GameStateType.Max; i++)
		{
			eventDic.Add((GameStateType)i, null);
		}
	}

	public void SetGameStateEvent(GameStateType type,GameStateEvent action)
	{
		// Plain assignment replaces any callback already registered for this state instead of
		// combining with it.
		eventDic[type] = action;
	}

	/// <summary>
	/// 设置当前游戏状态
	/// </summary>
	/// <param name="state">游戏状态</param>
	public void SetGameState(GameStateType state)
	{
		currState = state;
		ChangeHomeUI();
	}

	/// <summary>
	/// 执行当前状态对应的事件
	/// </summary>
	public void InvokeCurrStateEvent()
	{
		if (eventDic[currState] != null)
		{
			eventDic[currState]();
		}
	}

	private void ChangeHomeUI()
	{
		// A state with no case here leaves currHomeUI at its previous value.
		switch (currState)
		{
			case GameStateType.Ready:
				currHomeUI = UICtrlType.AppInit;
				break;
			case GameStateType.MainMenu:
				currHomeUI = UICtrlType.MainMenu;
				break;
			case GameStateType.Battle:
				currHomeUI = UICtrlType.Battle;
				break;
			default:
				break;
		}
	}

}
