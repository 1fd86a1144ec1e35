using UnityEngine;

/// <summary>
/// What a pan shows on top: a dish or an ingredient. The subclass hands itself back to the pool.
/// </summary>
public class BattlePanObjItem : MonoBehaviour
{
    public int id;
    public int ownerPanIndex;
    public RectTransform tranThis;

    public virtual void ReturnToPool()
    {
        UITool.SetGameObjectActive(this, false);
    }
}
