/*
 * Binds Singleton<SDKManager> into a Lua state as the class Singleton_SDKManager, a MonoBehaviour
 * subclass on the Lua side. Lua then reaches OnDestroy, DestorySingleton, equality, tostring and
 * the read-only Instance property through the callbacks here. Each callback returns the count of
 * results left on the Lua stack and reports any exception to Lua as an error.
 */
using System;
using LuaInterface;

public class Singleton_SDKManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Singleton<SDKManager>), typeof(UnityEngine.MonoBehaviour), "Singleton_SDKManager");
		L.RegFunction("OnDestroy", new LuaInterface.LuaCSFunction(Singleton_SDKManagerWrap.OnDestroy));
		L.RegFunction("DestorySingleton", new LuaInterface.LuaCSFunction(Singleton_SDKManagerWrap.DestorySingleton));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(Singleton_SDKManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(Singleton_SDKManagerWrap.get_Instance), null);
		L.EndClass();
	}

	 /// <summary>
	 /// Marks the method as a callback from native code, which ahead-of-time compiled Unity builds
	 /// need for delegates handed to Lua.
	 /// </summary>
	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Singleton<SDKManager> manager = (Singleton<SDKManager>)ToLua.CheckObject(L, 1, typeof(Singleton<SDKManager>));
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
			// Zero arguments: this is static, so Lua calls it with a dot, e.g.
			// Singleton_SDKManager.DestorySingleton().
			ToLua.CheckArgsCount(L, 0);
			Singleton<SDKManager>.DestorySingleton();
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
			// ToObject does no type check; a non-Unity value makes the cast throw, which the catch
			// turns into a Lua error.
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
			ToLua.Push(L, Singleton<SDKManager>.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
