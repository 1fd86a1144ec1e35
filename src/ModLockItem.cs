/*
 * Drives a lock overlay that covers a feature control. Lock shows this object and hides the
 * control. ShowUnlock plays a shake and then an Animator before switching to Unlock. Unlock hides
 * this object and reveals the control.
 */
using UnityEngine;
using DG.Tweening;

public class ModLockItem : MonoBehaviour
{
    /// <summary>
    /// 表示的前端控件.
    /// </summary>
    public Transform tranModTar;
    /// <summary>
    /// 锁本身.
    /// </summary>
    public Transform tranLock;
    /// <summary>
    /// 锁的动画.
    /// </summary>
    public Animator anmtLock;


    public void ShowUnlockState(ModLockState state)
    {
        switch (state)
        {
            case ModLockState.Lock:
                UITool.SetGameObjectActive(this, true);
                UITool.SetGameObjectActive(tranModTar, false);
                UITool.SetGameObjectActive(tranLock, false);
                break;
            case ModLockState.ShowUnlock:
                UITool.SetGameObjectActive(this, true);
                UITool.SetGameObjectActive(tranModTar, false);

                UITool.SetGameObjectActive(tranLock, false);
                ShowUnlockEffect();
                break;
            case ModLockState.Unlock:
                UITool.SetGameObjectActive(this, false);
                UITool.SetGameObjectActive(tranModTar, true);
                break;
            default:
                break;
        }
    }


    private void ShowUnlockEffect()
    {
        UITool.SetGameObjectActive(tranLock, true);
        // Shakes for 3 seconds with strength 30, 10 vibrations and randomness 90. When it
        // finishes, the lock is hidden and the Animator enabled. Unlock then runs 2 seconds later,
        // called by name through Invoke, so renaming Unlock breaks it.
        tranLock.DOShakeRotation(3f, 30f, 10, 90f).OnComplete(() => {
            UITool.SetGameObjectActive(tranLock, false);
            anmtLock.enabled = true;

            Invoke("Unlock", 2f);
        });
    }


    private void Unlock()
    {
        // The Animator is switched off again before the final state, so it only plays during the 2
        // seconds after the shake.
        anmtLock.enabled = false;
        ShowUnlockState(ModLockState.Unlock);
    }
}
