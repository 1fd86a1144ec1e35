/*
 * Registers Singleton<TutorialManager> with a tolua LuaState under the name
 * Singleton_TutorialManager, declaring MonoBehaviour as its base. Lua scripts can then read
 * Instance, destroy the singleton, call OnDestroy on an instance, compare two instances with ==
 * and print one. Each callback follows the tolua calling convention: arguments come from the Lua
 * stack, and the int returned is the count of results pushed.
 */
using System;
using LuaInterface;

public class Singleton_TutorialManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Singleton<TutorialManager>), typeof(UnityEngine.MonoBehaviour), "Singleton_TutorialManager");
		L.RegFunction("OnDestroy", new LuaInterface.LuaCSFunction(Singleton_TutorialManagerWrap.OnDestroy));
		L.RegFunction("DestorySingleton", new LuaInterface.LuaCSFunction(Singleton_TutorialManagerWrap.DestorySingleton));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(Singleton_TutorialManagerWrap.op_Equality));
		// __tostring reuses the shared ToLua.op_ToString rather than a wrapper of its own.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(Singleton_TutorialManagerWrap.get_Instance), null);
		L.EndClass();
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Singleton<TutorialManager> manager = (Singleton<TutorialManager>)ToLua.CheckObject(L, 1, typeof(Singleton<TutorialManager>));
			manager.OnDestroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DestorySingleton(IntPtr L)
	{
		try
		{
			// The static call expects no arguments; passing any makes CheckArgsCount raise a Lua
			// error.
			ToLua.CheckArgsCount(L, 0);
			Singleton<TutorialManager>.DestorySingleton();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both sides are read as UnityEngine.Object so Unity's overloaded == decides equality,
			// treating destroyed objects as null.
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool equal = left == right;
			LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, Singleton<TutorialManager>.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
