/*
 * Exposes the AutoFlip component to Lua scripts through ToLua: Register declares the class, its
 * three flip methods, equality, string conversion and seven read-write properties, and each
 * private static callback then serves one Lua call. Every callback reads its arguments from the
 * Lua stack, with the AutoFlip instance in slot 1. It then calls or touches the matching member,
 * pushes any result and returns how many values it pushed. Exceptions do not leave a callback;
 * they go to toluaL_exception, whose return value becomes the result. Register must run against
 * the LuaState before scripts can use these names.
 */
using System;
using LuaInterface;
using UnityEngine;

public class AutoFlipWrap
{
	public static void Register(LuaState L)
	{
		// Names MonoBehaviour as AutoFlip's base type; every registration from here to EndClass
		// attaches to AutoFlip.
		L.BeginClass(typeof(AutoFlip), typeof(MonoBehaviour), null);
		L.RegFunction("StartFlipping", new LuaCSFunction(AutoFlipWrap.StartFlipping));
		L.RegFunction("FlipRightPage", new LuaCSFunction(AutoFlipWrap.FlipRightPage));
		L.RegFunction("FlipLeftPage", new LuaCSFunction(AutoFlipWrap.FlipLeftPage));
		// __eq and __tostring are Lua metamethods, so == and tostring() on an AutoFlip in a script
		// run these C# callbacks; __tostring reuses the shared ToLua helper.
		L.RegFunction("__eq", new LuaCSFunction(AutoFlipWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each property gets both a getter and a setter callback, so scripts can read and assign
		// it under the registered name.
		L.RegVar("Mode", new LuaCSFunction(AutoFlipWrap.get_Mode), new LuaCSFunction(AutoFlipWrap.set_Mode));
		L.RegVar("PageFlipTime", new LuaCSFunction(AutoFlipWrap.get_PageFlipTime), new LuaCSFunction(AutoFlipWrap.set_PageFlipTime));
		L.RegVar("TimeBetweenPages", new LuaCSFunction(AutoFlipWrap.get_TimeBetweenPages), new LuaCSFunction(AutoFlipWrap.set_TimeBetweenPages));
		L.RegVar("DelayBeforeStarting", new LuaCSFunction(AutoFlipWrap.get_DelayBeforeStarting), new LuaCSFunction(AutoFlipWrap.set_DelayBeforeStarting));
		L.RegVar("AutoStartFlip", new LuaCSFunction(AutoFlipWrap.get_AutoStartFlip), new LuaCSFunction(AutoFlipWrap.set_AutoStartFlip));
		L.RegVar("ControledBook", new LuaCSFunction(AutoFlipWrap.get_ControledBook), new LuaCSFunction(AutoFlipWrap.set_ControledBook));
		L.RegVar("AnimationFramesCount", new LuaCSFunction(AutoFlipWrap.get_AnimationFramesCount), new LuaCSFunction(AutoFlipWrap.set_AnimationFramesCount));
		L.EndClass();
	}

	/// <summary>
	/// Lua entry point for StartFlipping; FlipRightPage and FlipLeftPage below follow the same
	/// shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartFlipping(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one stack slot is allowed, the instance itself, as in a colon call such as
			// obj:StartFlipping(); any other count fails the check.
			ToLua.CheckArgsCount(L, 1);
			AutoFlip autoFlip = (AutoFlip)ToLua.CheckObject(L, 1, typeof(AutoFlip));
			autoFlip.StartFlipping();
			// Zero tells Lua that nothing was pushed, so the call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			// The exception is handed to toluaL_exception instead of escaping into the native Lua
			// caller, and its return value is what the callback returns.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FlipRightPage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AutoFlip autoFlip = (AutoFlip)ToLua.CheckObject(L, 1, typeof(AutoFlip));
			autoFlip.FlipRightPage();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FlipLeftPage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AutoFlip autoFlip = (AutoFlip)ToLua.CheckObject(L, 1, typeof(AutoFlip));
			autoFlip.FlipLeftPage();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Backs Lua == between two values; both slots are read with ToObject rather than type-checked,
	/// so a value that is not a UnityEngine.Object fails the cast and lands in the catch.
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
			// Both sides are typed as UnityEngine.Object, so Unity's overloaded == runs and a
			// destroyed component compares equal to null.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so the result count is 1.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Getter for Mode; like every accessor below, it reads slot 1 without an argument-count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Mode(IntPtr L)
	{
		// obj is declared before the try so the catch can tell a nil receiver from a failure
		// inside the property. When ToObject gives null, the cast yields null and reading Mode
		// throws. The catch then reports "attempt to index Mode on a nil value" instead of the raw
		// exception text.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			FlipMode mode = autoFlip.Mode;
			// The enum is boxed as Enum so the enum overload of Push is chosen.
			ToLua.Push(L, (Enum)mode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Mode on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PageFlipTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			float pageFlipTime = autoFlip.PageFlipTime;
			// lua_pushnumber takes a double, and every float widens to double exactly.
			LuaDLL.lua_pushnumber(L, (double)pageFlipTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PageFlipTime on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TimeBetweenPages(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			float timeBetweenPages = autoFlip.TimeBetweenPages;
			LuaDLL.lua_pushnumber(L, (double)timeBetweenPages);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index TimeBetweenPages on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DelayBeforeStarting(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			float delayBeforeStarting = autoFlip.DelayBeforeStarting;
			LuaDLL.lua_pushnumber(L, (double)delayBeforeStarting);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index DelayBeforeStarting on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AutoStartFlip(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			bool autoStartFlip = autoFlip.AutoStartFlip;
			LuaDLL.lua_pushboolean(L, autoStartFlip);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AutoStartFlip on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ControledBook(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			Book controledBook = autoFlip.ControledBook;
			// The Book is pushed through the UnityEngine.Object overload of Push.
			ToLua.Push(L, (UnityEngine.Object)controledBook);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ControledBook on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AnimationFramesCount(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			int animationFramesCount = autoFlip.AnimationFramesCount;
			// AnimationFramesCount goes out as a Lua integer, unlike the float timings above.
			LuaDLL.lua_pushinteger(L, animationFramesCount);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AnimationFramesCount on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Mode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			// Slot 2 is checked as a FlipMode before the assignment, so a rejected value never
			// reaches Mode.
			FlipMode mode = (FlipMode)ToLua.CheckObject(L, 2, typeof(FlipMode));
			autoFlip.Mode = mode;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Mode on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_PageFlipTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			// The Lua number is narrowed to float, dropping any precision beyond float; 0.1, for
			// example, is stored as the nearest float.
			float pageFlipTime = (float)LuaDLL.luaL_checknumber(L, 2);
			autoFlip.PageFlipTime = pageFlipTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PageFlipTime on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TimeBetweenPages(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			float timeBetweenPages = (float)LuaDLL.luaL_checknumber(L, 2);
			autoFlip.TimeBetweenPages = timeBetweenPages;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index TimeBetweenPages on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_DelayBeforeStarting(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			float delayBeforeStarting = (float)LuaDLL.luaL_checknumber(L, 2);
			autoFlip.DelayBeforeStarting = delayBeforeStarting;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index DelayBeforeStarting on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AutoStartFlip(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			bool autoStartFlip = LuaDLL.luaL_checkboolean(L, 2);
			autoFlip.AutoStartFlip = autoStartFlip;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AutoStartFlip on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ControledBook(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			// Slot 2 is read as a Book through CheckUnityObject before it is assigned.
			Book controledBook = (Book)ToLua.CheckUnityObject(L, 2, typeof(Book));
			autoFlip.ControledBook = controledBook;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ControledBook on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AnimationFramesCount(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AutoFlip autoFlip = (AutoFlip)obj;
			// The int cast truncates toward zero, so assigning 3.9 stores 3 and -1.5 stores -1.
			int animationFramesCount = (int)LuaDLL.luaL_checknumber(L, 2);
			autoFlip.AnimationFramesCount = animationFramesCount;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AnimationFramesCount on a nil value" : e.Message);
		}
		return result;
	}
}
