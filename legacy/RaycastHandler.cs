/*
 * Turns each new screen touch into a pick of a 2D collider in the world and passes the picked
 * GameObject to a Lua callback registered through AddLuafunc. Touches that land on any UI element
 * are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using UnityEngine.EventSystems;

public class RaycastHandler:MonoBehaviour
{
    public LayerMask layer;
    /// <summary>
    /// Holds a single callback: AddLuafunc overwrites it and RemoveLuafunc clears it, after which
    /// hits are dropped.
    /// </summary>
    LuaFunction luafunc;
    public void AddLuafunc(LuaFunction func)
    {
        this.luafunc = func;
    }
    public void RemoveLuafunc()
    {
        luafunc = null;
    }
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// True when any UI element lies under the touch, so taps on the interface do not pick world
    /// objects.
    /// </summary>
    bool CheckUIRaycast(Vector3 pos)
    {
        PointerEventData eventPosition = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        eventPosition.pressPosition = pos;
        eventPosition.position = pos;

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventPosition, results);
        return results.Count > 0;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Several fingers can begin in the same frame, so each touch in the Began phase is
            // raycast on its own.
            for (int i = 0;i< Input.touchCount;i++)
            {
                Touch  touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    RayCast(touch.position);
                }
            }           
        }

    }
    void RayCast(Vector3 pos)
    {
        if (CheckUIRaycast(pos))
            return;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);
        // With a zero direction the ray does not travel, so it only finds a collider lying at
        // worldPos itself.
        RaycastHit2D hit = Physics2D.Raycast(worldPos,Vector2.zero);
        if (hit.collider != null)
        {
            if (luafunc != null && luafunc.IsAlive)
            {
                luafunc.Call(hit.collider.gameObject);
            }
        }
    }
}
