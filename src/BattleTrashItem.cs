using UnityEngine;

/// <summary>
/// The trash can: its collider on layer battleTrash takes dishes; the lid opens while one is over
/// it. A level that allows no trash hides it.
/// </summary>
public class BattleTrashItem : MonoBehaviour
{
    public Transform tranOpen;

    public void SetTrashEnable(bool value)
    {
        SetClose();
        UITool.SetGameObjectActive(this, value);
    }

    public void SetOpen()
    {
        UITool.SetGameObjectActive(tranOpen, true);
    }

    public void SetClose()
    {
        UITool.SetGameObjectActive(tranOpen, false);
    }
}
