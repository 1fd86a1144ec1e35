/*
 * Announces a module unlock in a cover panel. The menu's lock item is moved under tranTemp and set
 * to ShowUnlock. Five seconds later it returns to its old parent and the first notice line
 * appears. Each press of btnNext steps through the module's notice lines from config. After the
 * last line, the panel hides and reports the id to ModLockDataManager.ShowModUnlockOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIModUnlock : UICtrlBase
{
    private UIDataModUnlock modUnlockData;

    public Button btnNext;

    public Text txtNotice;
    public Transform tranTemp;
    public Transform tranNotice;

    private Transform orginPa;

    List<string> noticeLabel = new List<string>();
    private int currIndex;

    private bool canNext;

    public override void InitUI()
    {
        thisUIType = UICtrlType.ModUnlock;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        // These three fields are set after base.InitUI, so they replace whatever the base
        // assigned.
        showEffect = 0;
        hideEffect = 0;
        showSound = 0;
        UITool.ResetBtnEvent(btnNext, delegate
        {
            Next();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        modUnlockData = thisUIData as UIDataModUnlock;
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private void Next()
    {
        // With no data there is nothing to step through, so a press closes the panel at once.
        if (modUnlockData == null)
        {
            Close();
            return;
        }
        if (!canNext)
        {
            return;
        }
        // With three lines, the first two presses move currIndex from 0 to 1 and then 2, and the
        // third press closes.
        currIndex++;
        if (currIndex < noticeLabel.Count)
        {
            SetContent();
        }
        else
        {
            Close();
        }
    }

    private void Close()
    {
        UICenter.instance.HideUI(thisUIType);
        // modUnlockData is cleared after reporting, so a later Close or Next cannot report the
        // same id again.
        if (modUnlockData != null)
        {
            SingleInstance<ModLockDataManager>.GetInstance().ShowModUnlockOver(modUnlockData.id);
        }
        modUnlockData = null;
    }

    private void InitView()
    {
        //如果动画在运行中我们继续点击
        canNext = false;
        currIndex = 0;
        UITool.SetGameObjectActive(tranNotice, false);
        if (modUnlockData != null)
        {
            noticeLabel.Clear();
            ModLock  modLockData = SingleInstance<ModLockDataManager>.GetInstance().GetModUnlockData(modUnlockData.id);
            if (modLockData != null)
            {
                // A copy of the config entry's list, so the Clear above leaves the entry intact.
                noticeLabel = new List<string>(modLockData.noticeLable);
            }

            //修改父物体
            orginPa = modUnlockData.item.transform.parent;
            // SetParent with worldPositionStays true keeps the item where it is on screen while it
            // moves under tranTemp. orginPa remembers where to return it.
            modUnlockData.item.transform.SetParent(tranTemp, true);
            modUnlockData.item.ShowUnlockState(ModLockState.ShowUnlock);
            // Invoke calls AnimationOver by its name after 5 seconds, so renaming that method
            // breaks this call without a compile error. canNext stays false until then.
            Invoke("AnimationOver",5);
        }
        else
        {
            canNext = true;
        }
    }

    private void AnimationOver()
    {
        modUnlockData.item.transform.SetParent(orginPa, true);
        UITool.SetGameObjectActive(tranNotice, true);
        SetContent();
    }

    private void SetContent()
    {
        canNext = true;
        // SetContent reads noticeLabel at currIndex. Next checks the count before calling it, and
        // AnimationOver calls it for index 0.
        UITool.SetText(txtNotice, noticeLabel[currIndex]);
    }




}
