/*
 * Shows a customer's seat, need, own and timer texts, and BattleCustomerState decides what is
 * visible and what can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerItem : MonoBehaviour
{
    public int index;
    public Transform tranSit;
    public Text txtNeed;
    public Text txtOwn;
    public Text txtTime;
    public BoxCollider2D colliderThis;

    public void SetSitState(BattleCustomerState state)
    {
        // The collider is enabled only in Wait, so only a waiting customer can be hit; every other
        // state disables it.
        colliderThis.enabled = state == BattleCustomerState.Wait;

        // The seat shows in Wait and Eat and hides in any other state. The timer text hides only
        // while eating.
        if(state == BattleCustomerState.Wait || state == BattleCustomerState.Eat) UITool.SetGameObjectActive(tranSit, true);
        else UITool.SetGameObjectActive(tranSit, false);

        if(state == BattleCustomerState.Eat) UITool.SetGameObjectActive(txtTime, false);
        else UITool.SetGameObjectActive(txtTime, true);
    }

    public void SetNeed(string content)
    {
        UITool.SetText(txtNeed, content);
    }

    public void SetOwn(string content)
    {
        UITool.SetText(txtOwn, content);
    }

    public void SetTime(int second)
    {
        UITool.SetText(txtTime, second.ToString());
    }
}
