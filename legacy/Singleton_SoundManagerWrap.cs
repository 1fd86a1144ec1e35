/*
 * Makes Singleton<SoundManager> usable from Lua: Register opens a tolua class named
 * Singleton_SoundManager over MonoBehaviour, attaches the callbacks in this class, and closes it
 * with EndClass. The callbacks share one shape: they validate the Lua stack, forward to the C#
 * singleton, push any result and return the number of pushed values.
 */
using System;
using LuaInterface;

public class Singleton_SoundManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Singleton<SoundManager>), typeof(UnityEngine.MonoBehaviour), "Singleton_SoundManager");
		L.RegFunction("OnDestroy", new LuaInterface.LuaCSFunction(Singleton_SoundManagerWrap.OnDestroy));
		L.RegFunction("DestorySingleton", new LuaInterface.LuaCSFunction(Singleton_SoundManagerWrap.DestorySingleton));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(Singleton_SoundManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(Singleton_SoundManagerWrap.get_Instance), null);
		L.EndClass();
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if argument 1 is not a Singleton<SoundManager>.
			Singleton<SoundManager> manager = (Singleton<SoundManager>)ToLua.CheckObject(L, 1, typeof(Singleton<SoundManager>));
			manager.OnDestroy();
			return 0;
		}
		catch (Exception e)
		{
			// Returning toluaL_exception's result hands control to Lua's error handling instead of
			// letting the exception unwind through native frames.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DestorySingleton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			Singleton<SoundManager>.DestorySingleton();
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
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool equal = left == right;
			// __eq yields exactly one boolean, hence the return value 1.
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
			// Instance is read on each access from Lua, so Lua sees the current singleton rather
			// than a cached copy.
			ToLua.Push(L, Singleton<SoundManager>.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
