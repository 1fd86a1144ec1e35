/*
 * Exposes the BattleManager singleton to Lua through ToLua: Register declares the class, five
 * methods, equality, string conversion and three properties, and each private static callback
 * serves one Lua call. Callbacks read the instance from slot 1 and further arguments from later
 * slots. They forward these to the BattleManager member, push any result and return the count of
 * pushed values. Exceptions are routed through toluaL_exception rather than left to escape, and
 * Gate, Foods and Pans get getters only.
 */
using System;
using LuaInterface;

public class BattleManagerWrap
{
	public static void Register(LuaState L)
	{
		// BattleManager is declared with Singleton<BattleManager> as its base type.
		L.BeginClass(typeof(BattleManager), typeof(Singleton<BattleManager>), null);
		L.RegFunction("CallMethod", new LuaCSFunction(BattleManagerWrap.CallMethod));
		L.RegFunction("CustomerGetFood", new LuaCSFunction(BattleManagerWrap.CustomerGetFood));
		L.RegFunction("BattleBalance", new LuaCSFunction(BattleManagerWrap.BattleBalance));
		L.RegFunction("HPChange", new LuaCSFunction(BattleManagerWrap.HPChange));
		L.RegFunction("BattleInit", new LuaCSFunction(BattleManagerWrap.BattleInit));
		L.RegFunction("__eq", new LuaCSFunction(BattleManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// No setter is registered for these three, so from Lua they are read-only.
		L.RegVar("Gate", new LuaCSFunction(BattleManagerWrap.get_Gate), null);
		L.RegVar("Foods", new LuaCSFunction(BattleManagerWrap.get_Foods), null);
		L.RegVar("Pans", new LuaCSFunction(BattleManagerWrap.get_Pans), null);
		L.EndClass();
	}

	/// <summary>
	/// Forwards a method name plus any number of arguments to BattleManager.CallMethod and returns
	/// its object array to Lua as one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CallMethod(IntPtr L)
	{
		int result;
		try
		{
			// The stack height is read first because the argument count varies; it fixes how many
			// trailing values are gathered.
			int count = LuaDLL.lua_gettop(L);
			BattleManager battleManager = (BattleManager)ToLua.CheckObject(L, 1, typeof(BattleManager));
			string funcName = ToLua.CheckString(L, 2);
			// Arguments start at slot 3, after the instance and the name, so count - 2 of them are
			// taken. Instance, name and two extras give count 4 and a two-element array; instance
			// and name alone give an empty array.
			object[] args = ToLua.ToParamsObject(L, 3, count - 2);
			object[] o = battleManager.CallMethod(funcName, args);
			// The whole result array is pushed as a single Lua value, hence a result count of 1.
			ToLua.Push(L, (Array)o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CustomerGetFood(IntPtr L)
	{
		int result;
		try
		{
			// Four slots: the instance plus customer, food and board mode.
			ToLua.CheckArgsCount(L, 4);
			BattleManager battleManager = (BattleManager)ToLua.CheckObject(L, 1, typeof(BattleManager));
			// Customer and food numbers are truncated to int, so 2.9 becomes 2.
			int customer = (int)LuaDLL.luaL_checknumber(L, 2);
			int food = (int)LuaDLL.luaL_checknumber(L, 3);
			// Slot 4 must hold a BoardMode value.
			BoardMode mode = (BoardMode)ToLua.CheckObject(L, 4, typeof(BoardMode));
			battleManager.CustomerGetFood(customer, food, mode);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BattleBalance(IntPtr L)
	{
		int result;
		try
		{
			// Three slots: the instance, the score and a Lua array of numbers.
			ToLua.CheckArgsCount(L, 3);
			BattleManager battleManager = (BattleManager)ToLua.CheckObject(L, 1, typeof(BattleManager));
			int score = (int)LuaDLL.luaL_checknumber(L, 2);
			// CheckNumberArray<int> turns slot 3 into the int array passed as nums.
			int[] nums = ToLua.CheckNumberArray<int>(L, 3);
			battleManager.BattleBalance(score, nums);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HPChange(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			BattleManager battleManager = (BattleManager)ToLua.CheckObject(L, 1, typeof(BattleManager));
			// The value comes before the maximum; swapping them in a script silently swaps
			// the meanings.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			int max = (int)LuaDLL.luaL_checknumber(L, 3);
			battleManager.HPChange(value, max);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BattleInit(IntPtr L)
	{
		int result;
		try
		{
			// Eight slots in this order: the instance, the gate, three food values and three pan
			// values, matching BattleInit's parameter order.
			ToLua.CheckArgsCount(L, 8);
			BattleManager battleManager = (BattleManager)ToLua.CheckObject(L, 1, typeof(BattleManager));
			int gate = (int)LuaDLL.luaL_checknumber(L, 2);
			int food1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int food2 = (int)LuaDLL.luaL_checknumber(L, 4);
			int food3 = (int)LuaDLL.luaL_checknumber(L, 5);
			int pan1 = (int)LuaDLL.luaL_checknumber(L, 6);
			int pan2 = (int)LuaDLL.luaL_checknumber(L, 7);
			int pan3 = (int)LuaDLL.luaL_checknumber(L, 8);
			battleManager.BattleInit(gate, food1, food2, food3, pan1, pan2, pan3);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Both slots are cast to UnityEngine.Object and compared with Unity's overloaded ==; a value
	/// of any other type fails the cast and goes to the catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Gate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// As with the other getters, a nil receiver leaves obj null and the catch reports the
			// nil-index message naming Gate.
			obj = ToLua.ToObject(L, 1);
			BattleManager battleManager = (BattleManager)obj;
			int gate = battleManager.Gate;
			LuaDLL.lua_pushinteger(L, gate);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Gate on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Foods(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			BattleManager battleManager = (BattleManager)obj;
			int[] foods = battleManager.Foods;
			// Foods is pushed as one array value; Pans below works the same way.
			ToLua.Push(L, (Array)foods);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Foods on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Pans(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			BattleManager battleManager = (BattleManager)obj;
			int[] pans = battleManager.Pans;
			ToLua.Push(L, (Array)pans);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Pans on a nil value" : e.Message);
		}
		return result;
	}
}
