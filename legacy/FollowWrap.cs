/// <summary>
/// Exposes Follow's target and offset fields to Lua as properties. Register binds a getter and
/// setter pair to each name, so a Lua read or an assignment such as f.target = t runs the matching
/// wrapper with the Follow in slot 1. Getters push one value and return 1; setters return 0. When
/// no object was read from slot 1, a failure reports "attempt to index ... on a nil value";
/// otherwise it reports the exception message.
/// </summary>
public class FollowWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Follow), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// RegVar takes the getter first and the setter second; swapping them would break both
		// reads and writes of target.
		L.RegVar("target", (LuaInterface.LuaCSFunction)get_target, (LuaInterface.LuaCSFunction)set_target);
		L.RegVar("offset", (LuaInterface.LuaCSFunction)get_offset, (LuaInterface.LuaCSFunction)set_offset);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil receiver from any other failure.
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Follow obj = (Follow)o;
			UnityEngine.Transform ret = obj.target;
			// The cast selects the UnityEngine.Object overload of Push.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Example: on a nil receiver, (Follow)null gives a null obj, and obj.target throws
			// NullReferenceException. Because o is still null, the message becomes "attempt to
			// index target on a nil value".
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target on a nil value" : e.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_offset(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Follow obj = (Follow)o;
			UnityEngine.Vector3 ret = obj.offset;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index offset on a nil value" : e.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Follow obj = (Follow)o;
			// Slot 2 holds the assigned value; CheckUnityObject raises a Lua error if it is not a
			// Transform.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.target = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target on a nil value" : e.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_offset(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Follow obj = (Follow)o;
			// ToVector3 converts the Lua value in slot 2 into a Vector3 struct before it is
			// stored.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.offset = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index offset on a nil value" : e.Message);
		}
	}
}
