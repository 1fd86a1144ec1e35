/*
 * Exposes Singleton<ResourceManager> to Lua through tolua. Register declares the Lua class
 * Singleton_ResourceManager with MonoBehaviour as its base and binds the static callbacks below as
 * its members. Each callback reads its arguments from the Lua stack, calls the C# member, and
 * returns how many values it pushed. An exception becomes a Lua error through toluaL_exception
 * rather than escaping into native code.
 */
using System;
using LuaInterface;

public class Singleton_ResourceManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Singleton<ResourceManager>), typeof(UnityEngine.MonoBehaviour), "Singleton_ResourceManager");
		L.RegFunction("OnDestroy", new LuaInterface.LuaCSFunction(Singleton_ResourceManagerWrap.OnDestroy));
		L.RegFunction("DestorySingleton", new LuaInterface.LuaCSFunction(Singleton_ResourceManagerWrap.DestorySingleton));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(Singleton_ResourceManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// The null setter leaves Instance read-only on the Lua side.
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(Singleton_ResourceManagerWrap.get_Instance), null);
		L.EndClass();
	}

	 [MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		try
		{
			// The one argument is the receiver, so Lua must call this with colon syntax, e.g.
			// obj:OnDestroy().
			ToLua.CheckArgsCount(L, 1);
			Singleton<ResourceManager> manager = (Singleton<ResourceManager>)ToLua.CheckObject(L, 1, typeof(Singleton<ResourceManager>));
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
			ToLua.CheckArgsCount(L, 0);
			Singleton<ResourceManager>.DestorySingleton();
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
			// UnityEngine.Object's == also counts a destroyed object as equal to null, so this is
			// not plain reference equality.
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
			ToLua.Push(L, Singleton<ResourceManager>.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
