using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The universal dish (item 2): dragged onto a waiting customer it fills one of the orders;
/// dropped elsewhere it goes back. Its own collider and Rigidbody2D find the customer.
/// </summary>
public class UniversalFoodItem : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public delegate void FoodTriggerCustomer(int customer);
    public FoodTriggerCustomer onCustomerTrigger;
    Collider2D tar;
    Vector3 orginPos = Vector3.zero;
    Vector3 _pos = Vector3.zero;

    void Awake()
    {
        orginPos = transform.localPosition;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("battleCustomer"))
        {
            tar = collider;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (tar == collider)
        {
            tar = null;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        _pos.z = 0;
        transform.position = _pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        BattleCustomerItem customer = tar == null ? null : tar.GetComponent<BattleCustomerItem>();
        if (customer != null && onCustomerTrigger != null)
        {
            onCustomerTrigger(customer.index);
        }
        else
        {
            ResetPos();
        }
    }

    public void ResetPos()
    {
        transform.localPosition = orginPos;
    }
}
