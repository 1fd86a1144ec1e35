/*
 * Records the pointer position when a drag begins and, when it ends, passes the drag's
 * screen-space displacement to the Lua callback set through AddLuaCallback, but only if one is set
 * and still alive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaInterface;


/// <summary>
/// 滑动监听
/// </summary>
[RequireComponent(typeof(Image))]
public class Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private LuaFunction luafunc = null;
	
	public void AddLuaCallback(LuaFunction callback)
	{
		luafunc = callback;
	}
	
	public void RemoveLuaCallback()
	{
		luafunc = null;
	}
    private Vector2 posBegin = Vector2.zero;

	void Start () {
		
	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		posBegin = eventData.position;
	}
	public void OnDrag(PointerEventData eventData)
	{
		
	}
	public void OnEndDrag(PointerEventData eventData)
	{
        Vector2 posEnd = eventData.position;
        // End minus start in screen pixels: a drag from (100,200) to (40,210) gives (-60,10).
        Vector2 offset = posEnd - posBegin;
        Debug.LogFormat("offset ({0},{1})",offset.x,offset.y);
        if (luafunc != null && luafunc.IsAlive)
        {
            luafunc.Call(offset);
        }
    }
}
