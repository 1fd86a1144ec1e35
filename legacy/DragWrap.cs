/// <summary>
/// Exposes the Drag component to Lua through tolua. Register declares Drag as a Lua class deriving
/// from MonoBehaviour, and every RegFunction call has to fall between BeginClass and EndClass. Each
/// wrapper below reads its arguments from the Lua stack, with the Drag receiver in slot 1, and
/// forwards the call to that instance. It returns the number of values it pushed back. Any C#
/// exception is turned into a Lua error by toluaL_exception, so it does not unwind into native
/// code.
/// </summary>
public class DragWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Drag), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("AddLuaCallback", (LuaInterface.LuaCSFunction)AddLuaCallback);
		L.RegFunction("RemoveLuaCallback", (LuaInterface.LuaCSFunction)RemoveLuaCallback);
		L.RegFunction("OnBeginDrag", (LuaInterface.LuaCSFunction)OnBeginDrag);
		L.RegFunction("OnDrag", (LuaInterface.LuaCSFunction)OnDrag);
		L.RegFunction("OnEndDrag", (LuaInterface.LuaCSFunction)OnEndDrag);
		// __eq and __tostring are metamethods, so Lua's == and tostring on a Drag reach
		// op_Equality and the shared ToLua.op_ToString.
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	/// <summary>
	/// The attribute lets AOT builds hand this static method to native Lua as a callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddLuaCallback(System.IntPtr L)
	{
		try
		{
			// The count includes the receiver, so Lua must call drag:AddLuaCallback(fn); a dot
			// call without self fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Drag obj = (Drag)LuaInterface.ToLua.CheckObject(L, 1, typeof(Drag));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.AddLuaCallback(arg0);
			// Returning 0 tells Lua that no results were pushed.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveLuaCallback(System.IntPtr L)
	{
		try
		{
			// Only the receiver is expected, as in drag:RemoveLuaCallback().
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Drag obj = (Drag)LuaInterface.ToLua.CheckObject(L, 1, typeof(Drag));
			obj.RemoveLuaCallback();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Drag obj = (Drag)LuaInterface.ToLua.CheckObject(L, 1, typeof(Drag));
			// Slot 2 must hold a PointerEventData; CheckObject raises a Lua error for any other
			// type.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Drag obj = (Drag)LuaInterface.ToLua.CheckObject(L, 1, typeof(Drag));
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			obj.OnDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Drag obj = (Drag)LuaInterface.ToLua.CheckObject(L, 1, typeof(Drag));
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used here rather than CheckObject, so a nil operand becomes null instead
			// of an error. Unity's == then also treats a destroyed object as equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean result was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
