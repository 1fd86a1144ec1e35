using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An ingredient: dragged out of a jar it follows the finger and drops into the pan under it;
/// shown in a pan it has belongPan set and its collider off.
/// </summary>
public class BattlePanPropItem : BattlePanObjItem
{
    public delegate void PropTriggerPan(int pan, BattlePanPropItem item);
    public PropTriggerPan onTriggerPan;
    public bool belongPan;
    public Collider2D myCollider;
    public Image imgIcon;
    BattlePanItem pan;
    Vector3 _pos = Vector3.zero;

    public void SetIcon(string name)
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name), false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        BattlePanItem item = collider.GetComponent<BattlePanItem>();
        if (item != null)
        {
            pan = item;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (pan != null && collider.gameObject == pan.gameObject)
        {
            pan = null;
        }
    }

    void Update()
    {
        if (belongPan)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            _pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            _pos.z = 0;
            tranThis.position = _pos;
            if (Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled)
            {
                return;
            }
        }
        // The finger is up: into the pan under it, else back to the pool.
        if (pan != null && onTriggerPan != null)
        {
            onTriggerPan(pan.index, this);
        }
        else
        {
            ReturnToPool();
        }
    }

    public override void ReturnToPool()
    {
        base.ReturnToPool();
        pan = null;
        onTriggerPan = null;
        SingleInstance<Battle>.GetInstance().battleCtrl.battlePool.ReturnObj("BattlePanPropItem", gameObject);
    }
}
