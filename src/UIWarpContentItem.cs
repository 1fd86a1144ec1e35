/*
 * Marks one recycled item of a UIWarpContent list. Setting Index moves the item to that slot's
 * position and reports it to the list's initialize callback.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIWarpContentItem : MonoBehaviour
{
    public int index;
    UIWarpContent warpContent;

    void OnDestroy()
    {
        warpContent = null;
    }

    /// <summary>
    /// The list must be assigned before Index is set, because the setter reads warpContent.
    /// </summary>
    public UIWarpContent WarpContent
    {
        set { warpContent = value; }
    }

    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;

            (transform as RectTransform).anchoredPosition3D = warpContent.getLocalPositionByIndex(index);

            // A negative index still moves the item but skips the callback.
            if (warpContent.onInitializeItem != null && index >= 0)
            {
                warpContent.onInitializeItem(gameObject, index);
            }
        }
    }
}
