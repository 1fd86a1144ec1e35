using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// An ingredient jar. A drag that starts on it asks for a new ingredient, which then follows the
/// finger by itself. The guide taps the Button carried by imgIcon.
/// </summary>
public class BattlePropItem : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public int id;
    public Image imgIcon;
    public delegate void DragProp(BattlePropItem prop);
    public DragProp onDragProp;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onDragProp != null)
        {
            onDragProp(this);
        }
    }

    // The event system starts a drag only on an object that handles it.
    public void OnDrag(PointerEventData eventData)
    {
    }
}
