/*
 * Exposes SoundEffectController to Lua scripts through the ToLua binding layer, so Lua can fetch
 * the shared controller, trigger its sound effects and read or replace its AudioClip and
 * AudioSource fields. Register runs once per LuaState and maps each Lua name to one static
 * callback here. Every callback reads its arguments from the Lua stack behind the IntPtr, calls
 * the matching C# member, pushes any result and returns how many values it pushed. Any exception
 * is caught inside the callback and passed to LuaDLL.toluaL_exception, so a C# failure comes back
 * to the script as a Lua error.
 */
using System;
using LuaInterface;

public class SoundEffectControllerWrap
{
	/// <summary>
	/// Must be called with the LuaState before any Lua script touches SoundEffectController; until
	/// then none of these names exist on the Lua side.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base type links this class to the base class's registration
		// in the same LuaState.
		L.BeginClass(typeof(SoundEffectController), typeof(UnityEngine.MonoBehaviour));
		// RegFunction entries become methods on the Lua class table, and the string is the exact
		// name Lua code has to use.
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("playButtonCLickSound", playButtonCLickSound);
		L.RegFunction("playFlipSoundEffect", playFlipSoundEffect);
		L.RegFunction("playGetCoinSound", playGetCoinSound);
		L.RegFunction("getWinSound", getWinSound);
		L.RegFunction("getLoseSound", getLoseSound);
		L.RegFunction("playUpgradeSound", playUpgradeSound);
		// Binding __eq makes Lua's == operator on two controllers run op_Equality below instead of
		// comparing raw userdata.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar pairs a getter and setter so that reading or assigning the field from Lua calls
		// the matching get_ or set_ callback.
		L.RegVar("openWindow", get_openWindow, set_openWindow);
		L.RegVar("clickSound", get_clickSound, set_clickSound);
		L.RegVar("furySound", get_furySound, set_furySound);
		L.RegVar("getCoinSound", get_getCoinSound, set_getCoinSound);
		L.RegVar("winSound", get_winSound, set_winSound);
		L.RegVar("loseSound", get_loseSound, set_loseSound);
		L.RegVar("flipSound", get_flipSound, set_flipSound);
		L.RegVar("upgradeSound", get_upgradeSound, set_upgradeSound);
		L.RegVar("mouseSound", get_mouseSound, set_mouseSound);
		L.RegVar("audioSource", get_audioSource, set_audioSource);
		// EndClass closes the block opened by BeginClass, so every RegFunction and RegVar has to
		// come before it.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code can call through a
	/// function pointer, which ahead-of-time compiled builds need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance is static, so it expects no arguments; calling it with colon syntax
			// passes an extra self and fails this count.
			ToLua.CheckArgsCount(L, 0);
			var o = SoundEffectController.getInstance();
			ToLua.Push(L, o);
			// The return value is the number of results left on the Lua stack, here the single
			// pushed controller, which may be nil if none exists.
			return 1;
		}
		catch (Exception e)
		{
			// The catch keeps the exception from crossing the native boundary and returns whatever
			// toluaL_exception gives back after reporting it to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playButtonCLickSound(IntPtr L)
	{
		try
		{
			// The one expected argument is the controller itself at stack index 1, as supplied by
			// a colon call such as ctrl:playButtonCLickSound().
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error when index 1 is not a SoundEffectController, so the
			// method is never called on the wrong type.
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			a.playButtonCLickSound();
			// Returning 0 tells Lua that the call produces no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playFlipSoundEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			a.playFlipSoundEffect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playGetCoinSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			a.playGetCoinSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getWinSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			// Unlike the play callbacks, this one hands the controller's return value back to Lua,
			// so it pushes once and returns 1.
			var o = a.getWinSound();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getLoseSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			// Same pattern as getWinSound: one self argument in, one pushed value out.
			var o = a.getLoseSound();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playUpgradeSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			var a = (SoundEffectController)ToLua.CheckObject(L, 1, typeof(SoundEffectController));
			// The upgrade sound plays through the same single-argument self pattern as the other
			// play callbacks.
			a.playUpgradeSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here, so a non-Unity argument fails at this cast and
			// ends in the catch as an error instead of returning false.
			UnityEngine.Object a = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == runs, and a
			// destroyed component compares equal to nil.
			var o = a == b;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_openWindow(IntPtr L)
	{
		// o is declared before the try so the catch can tell a nil self apart from other failures.
		object o = null;
		try
		{
			// Getters skip the argument count check and read only index 1, the object being
			// indexed.
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// If Lua indexed a nil value, o and a are null and this access throws a
			// NullReferenceException.
			var v = a.openWindow;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			// When o is null the generic exception text is replaced by a Lua-style message naming
			// the field; any other failure, such as a wrong object type at the cast, keeps its own
			// message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index openWindow on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_clickSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.clickSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clickSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_furySound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.furySound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index furySound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_getCoinSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// getCoinSound here is the field, separate from the playGetCoinSound method registered
			// above.
			var v = a.getCoinSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index getCoinSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_winSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.winSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index winSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_loseSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.loseSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loseSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_flipSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.flipSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index flipSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_upgradeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			var v = a.upgradeSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mouseSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// The clip is pushed as-is; an unassigned field reaches Lua as nil.
			var v = a.mouseSound;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mouseSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_audioSource(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// audioSource is the only field exposed as an AudioSource component rather than an
			// AudioClip.
			var v = a.audioSource;
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index audioSource on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_openWindow(IntPtr L)
	{
		object o = null;
		try
		{
			// Setters are called with the object at index 1 and the new value at index 2, as in
			// ctrl.openWindow = clip.
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// CheckUnityObject rejects a value of the wrong type with a Lua error before any field
			// is changed.
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.openWindow = v;
			// Nothing is pushed, so 0 is returned.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index openWindow on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_clickSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.clickSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clickSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_furySound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.furySound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index furySound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_getCoinSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.getCoinSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index getCoinSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_winSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// The assignment replaces the stored clip for later calls of getWinSound.
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.winSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index winSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_loseSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.loseSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loseSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_flipSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.flipSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index flipSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_upgradeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.upgradeSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mouseSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			UnityEngine.AudioClip v = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioClip));
			a.mouseSound = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mouseSound on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_audioSource(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			var a = (SoundEffectController)o;
			// The new value is checked as an AudioSource instead of an AudioClip, so passing a
			// clip here raises an error.
			UnityEngine.AudioSource v = (UnityEngine.AudioSource)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioSource));
			a.audioSource = v;
			return 0;
		}
		catch (Exception e)
		{
			// The nil-self message names the field for audioSource too, so the error points at the
			// property the script tried to set.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index audioSource on a nil value" : e.Message);
		}
	}
}
