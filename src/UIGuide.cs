/*
 * Overlays a tutorial step on the UI, taking its target transforms and buttons from the shown
 * data. Each target in turn is lifted under tranTemp above a mask and marked with a finger, then
 * returned to its own parent when its button is clicked. Setup runs in StartGuide, either
 * immediately or after the data's delay. currClickCount indexes the target, button and
 * saved-parent lists together. GuideEnd ends the guide and reports its index as completed, while
 * GuideClear only tears down and hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class UIGuide : UICtrlBase
{
    private UIDataGuide guideData;
    /// <summary>
    /// 引导层父物体
    /// </summary>
    public Transform tranTemp;
    public RectTransform tranGuideNotice;
    public RectTransform tranFinger;
    public RectTransform tranFingerMove;
    public Image imgMask;
    public Button btnThis;
    /// <summary>
    /// Index of the current target, shared by tarTransform, tarButtons and tranOriginPaList.
    /// </summary>
    private int currClickCount = 0;
    /// <summary>
    /// Last sorting order applied to the canvas, so StartGuide only touches the Canvas when the
    /// data asks for another value.
    /// </summary>
    private int sortingOrder = 19;
    /// <summary>
    /// Original parents of the targets, saved before any reparenting so ResetTarPa can restore
    /// them.
    /// </summary>
    private List<Transform> tranOriginPaList = new List<Transform>();

    public override void InitUI()
    {
        thisUIType = UICtrlType.Guide;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        showEffect = 0;
        hideEffect = 0;
        showSound = 0;
    }

    public override void OnShow()
    {
        base.OnShow();
        guideData = thisUIData as UIDataGuide;
        if (guideData != null)
        {
            if (guideData.delay>0)
            {
                Invoke("StartGuide", guideData.delay);
            }else
            {
                StartGuide();
            }
        }else
        {
            MyDebug.LogWarn("no guide data...");
        }
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private void ChangeCanvasType(int value)
    {
        sortingOrder = value;
        GetComponent<Canvas>().sortingOrder = sortingOrder;
    }

    private void StartGuide()
    {
        InitView();
        UITool.InvokeAction(guideData.onStart);
        if (guideData.sortingOrder != sortingOrder)
        {
            ChangeCanvasType(guideData.sortingOrder);
        }
    }

    /// <summary>
    /// 如果每次都new 列表在进行赋值由于是引用问题会导致无法归还原来的父物体
    /// </summary>
    private void InitView()
    {
        // With no targets the guide finishes at once unless it waits for a message, in which case
        // it stays open with notice and mask hidden by SetFingerPos.
        if (guideData.tarTransform.Count == 0 && guideData.endType != GuideEndType.Wait4Msg)
        {
            GuideEnd();
            return;
        }
        currClickCount = 0;
        SetFingerPos();
        ShowFingerMove();
        // Parents must be saved before SetTarPa moves the first target, otherwise tranTemp would
        // be recorded as its origin.
        GetOrginPa();
        SetTarClick();
        SetTarPa();
    }

    private void GetOrginPa()
    {
        tranOriginPaList.Clear();
        for (int i = 0; i < guideData.tarTransform.Count; i++)
        {
            tranOriginPaList.Add(guideData.tarTransform[i].parent);
        }
    }

    private void SetTarClick()
    {
        if (guideData.tarButtons.Count > currClickCount)
            guideData.tarButtons[currClickCount].onClick.AddListener(OnTarClick);
    }

    private void RemoveTarClick()
    {
        if (guideData.tarButtons.Count > currClickCount)
            guideData.tarButtons[currClickCount].onClick.RemoveListener(OnTarClick);
    }

    private void SetTarPa()
    {
        // Passing true keeps the world position, so the target stays in place on screen while
        // drawing above the mask.
        if (guideData.tarTransform.Count > currClickCount)
            guideData.tarTransform[currClickCount].SetParent(tranTemp, true);
    }

    //回到之前父物体
    private void ResetTarPa()
    {
        if (guideData.tarTransform.Count > currClickCount)
            guideData.tarTransform[currClickCount].SetParent(tranOriginPaList[currClickCount], true);
    }

    private void SetFingerPos()
    {
        if (guideData.tarTransform.Count>0)
        {
            UITool.SetGameObjectActive(tranGuideNotice, true);
            tranGuideNotice.position = guideData.tarTransform[currClickCount].position;
            // By default the finger sits half the target height below its centre, so an 80-high
            // target gives y = -40.
            if (guideData.index==3 || guideData.index == 28)
            {
                tranFinger.anchoredPosition3D = new Vector3(0,-100,0);
            }
            else if(guideData.index == 4 || guideData.index == 18 || guideData.index == 37 || guideData.index == 48)
            {
                tranGuideNotice.position = guideData.tarButtons[currClickCount].transform.position;
                tranFinger.anchoredPosition3D = new Vector3(0, 0 - (guideData.tarButtons[currClickCount].transform as RectTransform).sizeDelta.y * 0.5f,0);
            }
            else if((guideData.index == 16 || guideData.index == 47)&&currClickCount == 0){
                tranFinger.anchoredPosition3D = new Vector3(0,-100,0);
            }else
            {
                tranFinger.anchoredPosition3D = new Vector3(0, 0 - (guideData.tarTransform[currClickCount] as RectTransform).sizeDelta.y * 0.5f, 0);
            }
            UITool.SetGameObjectActive(imgMask, true);
        }
        else
        {
            UITool.SetGameObjectActive(tranGuideNotice, false);
            UITool.SetGameObjectActive(imgMask, false);
        }
    }

    private void ShowFingerMove()
    {
        if (guideData.tranFingerMoveOrgin != null && guideData.tranFingerMoveTar != null)
        {
            UITool.SetGameObjectActive(tranFingerMove,true);
            tranFingerMove.position = guideData.tranFingerMoveOrgin.position;
            StartCoroutine(FingerMove());
        }
        else
        {
            UITool.SetGameObjectActive(tranFingerMove,false);
        }
    }

    IEnumerator FingerMove()
    {
        Vector3 _fingerMovePos = tranFingerMove.position;
        while (true)
        {
            yield return 0;
            // On reaching the target the finger jumps back to the position captured when the
            // coroutine began, looping the swipe at 2 units per second.
            if (tranFingerMove.position == guideData.tranFingerMoveTar.position)
            {
                tranFingerMove.position = _fingerMovePos;
            }
            tranFingerMove.position = Vector3.MoveTowards(tranFingerMove.position, guideData.tranFingerMoveTar.position, Time.deltaTime * 2);
        }
    }

    private void OnTarClick()
    {
        // Restore and unhook the current target before advancing the index, since both use
        // currClickCount.
        ResetTarPa();
        RemoveTarClick();
        currClickCount += 1;
        if (guideData.endType == GuideEndType.ClickAllTar)
        {
            // With two buttons, the first click moves to index 1 and sets up the next target, and
            // the second click makes the count 2 and ends the guide. Other end types never end
            // here.
            if (currClickCount == guideData.tarButtons.Count)
            {
                GuideEnd();
            }else
            {
                SetTarClick();
                SetTarPa();
                SetFingerPos();
            }
        }
    }

    public void GuideEnd()
    {
        UITool.SetGameObjectActive(tranGuideNotice,false);
        ResetTarPa();
        RemoveTarClick();
        tranOriginPaList.Clear();
        UICenter.instance.HideUI(thisUIType);
        // The index is read before guideData is cleared because the completion call needs it.
        int guideIndex = guideData.index;
        guideData = null;
        SingleInstance<GuideDataManager>.GetInstance().CompleteOneNoviceGuide(guideIndex);
    }

    /// <summary>
    /// Same teardown as GuideEnd, without reporting the guide as completed.
    /// </summary>
    public void GuideClear()
    {
        UITool.SetGameObjectActive(tranGuideNotice, false);
        ResetTarPa();
        RemoveTarClick();
        tranOriginPaList.Clear();
        UICenter.instance.HideUI(thisUIType);
        guideData = null;
    }
}
