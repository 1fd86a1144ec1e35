/*
 * Exposes the Mouse component to Lua scripts through the ToLua binding layer. Register declares
 * Mouse with MonoBehaviour as its base, then binds a Clear method, an equality metamethod, string
 * conversion and four read/write properties, each backed by a static callback that reads its
 * arguments from the Lua stack. Each callback returns how many values it pushed back to Lua, and
 * any exception is turned into a Lua error by toluaL_exception.
 */
using System;
using UnityEngine;
using LuaInterface;

public class MouseWrap
{
	public static void Register(LuaState L)
	{
		// Functions and variables registered between BeginClass and EndClass attach to this class,
		// so new bindings must go before EndClass.
		L.BeginClass(typeof(Mouse), typeof(MonoBehaviour), null);
		L.RegFunction("Clear", new LuaCSFunction(MouseWrap.Clear));
		// Lua's equality operator is routed here so two Mouse values compare by Unity's object
		// rules rather than by Lua userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(MouseWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("autoRemove", new LuaCSFunction(MouseWrap.get_autoRemove), new LuaCSFunction(MouseWrap.set_autoRemove));
		L.RegVar("audio", new LuaCSFunction(MouseWrap.get_audio), new LuaCSFunction(MouseWrap.set_audio));
		L.RegVar("board", new LuaCSFunction(MouseWrap.get_board), new LuaCSFunction(MouseWrap.set_board));
		L.RegVar("cdbar", new LuaCSFunction(MouseWrap.get_cdbar), new LuaCSFunction(MouseWrap.set_cdbar));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the Mouse itself, is allowed, and CheckObject raises an error
			// if it is not a Mouse.
			ToLua.CheckArgsCount(L, 1);
			Mouse mouse = (Mouse)ToLua.CheckObject(L, 1, typeof(Mouse));
			mouse.Clear();
			// Zero results, because Clear returns nothing to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// UnityEngine.Object overloads ==, so this follows Unity's comparison rules rather
			// than plain reference equality.
			bool b = obj == obj2;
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
	private static int get_autoRemove(IntPtr L)
	{
		// Left null so the catch can tell a missing self from other failures; for example, if self
		// is nil, the cast yields null, reading autoRemove throws, and the error becomes "attempt
		// to index autoRemove on a nil value".
		object obj = null;
		int result;
		try
		{
			// Unlike Clear, the getters do not type-check self, so a non-Mouse value fails at the
			// cast and its exception message is reported.
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			bool b = mouse.autoRemove;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index autoRemove on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_audio(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			AudioSource audio = mouse.audio;
			// The cast picks the Push overload for Unity objects.
			ToLua.Push(L, (UnityEngine.Object)audio);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index audio on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_board(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			Board board = mouse.board;
			ToLua.Push(L, (UnityEngine.Object)board);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index board on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cdbar(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			GameObject gameObject = mouse.cdbar;
			ToLua.Push(L, (UnityEngine.Object)gameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index cdbar on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_autoRemove(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			// Argument 2 must be a boolean; a wrong type raises an error before the field is
			// touched.
			bool autoRemove = LuaDLL.luaL_checkboolean(L, 2);
			mouse.autoRemove = autoRemove;
			// Setters push nothing, so they return zero.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index autoRemove on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_audio(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			// The new value is type-checked as an AudioSource before assignment, so a mismatched
			// value leaves the field unchanged.
			AudioSource audio = (AudioSource)ToLua.CheckUnityObject(L, 2, typeof(AudioSource));
			mouse.audio = audio;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index audio on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_board(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			// Same check as the audio setter, here requiring a Board.
			Board board = (Board)ToLua.CheckUnityObject(L, 2, typeof(Board));
			mouse.board = board;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index board on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cdbar(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Mouse mouse = (Mouse)obj;
			// A GameObject is required here, not a component, matching the type the cdbar getter
			// pushes.
			GameObject cdbar = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
			mouse.cdbar = cdbar;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index cdbar on a nil value" : e.Message);
		}
		return result;
	}
}
