/*
 * Lets the player swap decoration pieces part by part. Each slot shows a piece from a working copy
 * of DecorateData.UsingDecorate, and tapping a slot opens a scrolling list of pieces of that
 * slot's type, with owned pieces first. A row chosen there reaches the working copy only when the
 * change is confirmed. The whole copy goes to DecorateDataManager.CheckAndChangeDecorate when Sure
 * is pressed, while Back hides the view without passing it on. Slots 3 and 4 are both the table
 * and get the same piece, and OnShow reloads the copy, so edits that were not passed on are
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDecorate : UICtrlBase
{
    /// <summary>
    /// One image per slot, indexed like currDecorateData and GetTypeByIndex; slots 3 and 4 hold the
    /// table.
    /// </summary>
    public List<Image> imgPart = new List<Image>();
    /// <summary>
    /// Slot buttons; button i opens the change list for slot i.
    /// </summary>
    public List<Button> btnPart = new List<Button>();
    public Button btnBack;
    public Button btnSure;
    public Transform tranBtns;
    /// <summary>
    /// Slot whose change list is open; set by ShowChangeView and read by the list binding and
    /// OnChangePartOver.
    /// </summary>
    private int currPart;

    public Transform tranChangePart;
    public UIWarpContent warpContent;
    public Button btnCloseChange;
    public Button btnSureChange;
    /// <summary>
    /// Working copy of the in-use piece id for each slot, with 0 meaning empty; edits stay here
    /// until Sure hands it over.
    /// </summary>
    private List<int> currDecorateData = new List<int>();
    /// <summary>
    /// Piece ids shown in the open change list, indexed by the list's dataIndex.
    /// </summary>
    private List<int> partData = new List<int>();
    /// <summary>
    /// Row currently drawn in the in-use state, so Use can switch it back to the owned state.
    /// </summary>
    private DecorateItem currDecorateItem;
    /// <summary>
    /// Index into partData of the row marked in use, or -1 when no row has been marked since the
    /// part opened.
    /// </summary>
    private int currUseIndex;

    public override void InitUI()
    {
        thisUIType = UICtrlType.Decorate;
        thisUICanvasType = UICanvasType.Bottom;
        base.InitUI();

        for (int i = 0; i < btnPart.Count; ++i)
        {
            // Copied on each iteration so each closure keeps its own slot index instead of the
            // shared loop variable's final value.
            int _index = i;
            UITool.ResetBtnEvent(btnPart[_index], delegate ()
            {
                ShowChangeView(_index);
            });
        }
        UITool.ResetBtnEvent(btnSureChange, SureChange);
        UITool.ResetBtnEvent(btnCloseChange, CloseChange);
        UITool.ResetBtnEvent(btnSure, Sure);
        UITool.ResetBtnEvent(btnBack, Back);
    }

    public override void OnShow()
    {
        base.OnShow();
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private void InitView()
    {
        // Starts on the slot view with the change list closed, whatever state the view was hidden
        // in.
        UITool.SetGameObjectActive(tranChangePart, false);
        UITool.SetGameObjectActive(tranBtns, true);
        InitPart();
    }

    // 初始化装修部件
    private void InitPart()
    {
        // Filled element by element, so edits here leave DecorateData unchanged until Sure.
        currDecorateData.Clear();
        // UsingDecorate needs at least as many entries as imgPart, since the loop below reads
        // currDecorateData[k] for every slot.
        for (int i = 0; i < SingleInstance<DecorateData>.GetInstance().UsingDecorate.Count; ++i)
        {
            currDecorateData.Add(SingleInstance<DecorateData>.GetInstance().UsingDecorate[i]);
        }

        // 设置格子和桌子
        for (int k = 0; k < imgPart.Count; ++k)
        {
            // 根据下标索引出物品
            int myId = currDecorateData[k];
            // 0表示没有，
            if (myId == 0)
            {
                // An empty slot hides its image and skips the sprite lookup, so id 0 never needs
                // an entry in DecorationDic.
                UITool.SetGameObjectActive(imgPart[k], false);
                continue;
            }
            UITool.SetGameObjectActive(imgPart[k], true);
            // Table slots pass true as SetImg's last argument and the other slots pass false; both
            // take the sprite from the piece's icon field.
            if (GetTypeByIndex(k) == DecorateType.Table)
            {
                UITool.SetImg(imgPart[k], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[myId].icon, SpriteType.Decorate), true);
            }
            else
            {
                UITool.SetImg(imgPart[k], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[myId].icon, SpriteType.Decorate), false);
            }
        }
    }

    private void ShowChangeView(int index)
    {
        currPart = index;
        // -1 makes the list binding mark the row that holds the slot's saved piece until the
        // player picks one.
        currUseIndex = -1;
        UITool.SetGameObjectActive(tranChangePart, true);
        UITool.SetGameObjectActive(tranBtns, false);
        InitChangePart();
    }

    private void OnChangePartOver(int id)
    {
        // 如果是桌子
        if (GetTypeByIndex(currPart) == DecorateType.Table)
        {
            // Both table slots get the same piece, whichever of the two was tapped.
            currDecorateData[3] = id;
            currDecorateData[4] = id;
            // Both tables may have been hidden as empty (id 0), so they are shown with their sprite.
            UITool.SetGameObjectActive(imgPart[3], true);
            UITool.SetGameObjectActive(imgPart[4], true);
            UITool.SetImg(imgPart[3], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].icon, SpriteType.Decorate), true);
            UITool.SetImg(imgPart[4], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].icon, SpriteType.Decorate), true);
        }
        else
        {

            UITool.SetGameObjectActive(imgPart[currPart], true);
            currDecorateData[currPart] = id;
            UITool.SetImg(imgPart[currPart], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[id].icon, SpriteType.Decorate), false);
        }
    }

    // 返回UI
    private void Back()
    {
        // Leaves without handing currDecorateData over; the next OnShow rebuilds it from
        // UsingDecorate.
        UICenter.instance.HideUI(thisUIType);
    }

    // 检测是否是修改过的，保存数据
    private void Sure()
    {
        UICenter.instance.HideUI(thisUIType);
        // Passes the whole working copy, including slots left unchanged.
        SingleInstance<DecorateDataManager>.GetInstance().CheckAndChangeDecorate(currDecorateData);
    }

    private void InitChangePart()
    {
        GetChangePartData();
        warpContent.goItemPrefabName = "DecorateItem";
        warpContent.onInitializeItem = OnDecorateItem;
        warpContent.Init(partData.Count);
        // Scrolls back to the start, since the same list object is reused for every part.
        warpContent.content.anchoredPosition3D = Vector3.zero;
    }

    /// <summary>
    /// Builds partData for the open slot's type: owned pieces first, then the rest, each group in
    /// DecorationList order. E.g. pieces A (owned), B and C (owned) of that type give A, C, B.
    /// </summary>
    private void GetChangePartData()
    {
        partData.Clear();
        int currType = (int)GetTypeByIndex(currPart);
        //  放置已拥有的部分
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count; ++i)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].part == currType && 
                SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id))
            {
                partData.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id);
            }
        }
        for (int j = 0; j < SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count; ++j)
        {
            // The Contains check skips pieces already added as owned, and also any id repeated in
            // DecorationList.
            if (SingleInstance<CoreStaticData>.GetInstance().DecorationList[j].part == currType &&
                !partData.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationList[j].id))
            {
                partData.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationList[j].id);
            }
        }
    }

    private void OnDecorateItem(GameObject go, int dataIndex)
    {
        DecorateItem _item = go.GetComponent<DecorateItem>();
        if (_item != null)
        {
            _item.SetIcon(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[partData[dataIndex]].icon2);
            _item.SetDesc(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[partData[dataIndex]].name);
            // A row bound again may now show another piece, so it stays the marked row only if it
            // matches below.
            if (currDecorateItem == _item) currDecorateItem = null;
            // Owned rows get state 3 when in use, state 2 otherwise, and a Use handler; other rows
            // get state 1 and a Buy handler.
            if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(partData[dataIndex]))   // 已经拥有
            {
                if (currUseIndex >= 0 ? currUseIndex == dataIndex : currDecorateData[currPart] == partData[dataIndex])   // 当前正在使用
                {
                    // Remembers the in-use row so SureChange confirms it even if the player never
                    // taps Use; once a row is picked, binding again marks that row, not the saved one.
                    currUseIndex = dataIndex;
                    currDecorateItem = _item;
                    _item.SetState(3);
                }
                else
                {
                    _item.SetState(2);
                }
                UITool.ResetBtnEvent(_item.btnUse, delegate
                {
                    // Captures this binding's dataIndex and row object.
                    Use(dataIndex, _item);
                });
            }
            else
            {
                _item.SetState(1);
                UITool.ResetBtnEvent(_item.btnBuy, delegate
                {
                    Buy(dataIndex);
                });
            }
        }
    }

    private void Use(int index, DecorateItem item)
    {
        // The earlier in-use row drops back to the owned state before the new row is marked.
        if (currDecorateItem != null)
        {
            currDecorateItem.SetState(2);
        }
        // Only records the choice; currDecorateData changes only in SureChange.
        currUseIndex = index;
        currDecorateItem = item;
        currDecorateItem.SetState(3);
    }

    private void Buy(int index)
    {
    }

    /// <summary>
    /// On success the list is rebuilt, so the bought piece moves into the owned group with a Use
    /// button.
    /// </summary>
    private void OnBuyResult(bool result, int id)
    {
        if (result)
        {
            InitChangePart();
        }
    }

    /// <summary>
    /// Maps a slot index to its part type: 0..2 become types 1..3 (e.g. slot 1 gives type 2), 3 and
    /// 4 both give Table, and higher indexes are cast unchanged.
    /// </summary>
    private DecorateType GetTypeByIndex(int index)
    {
        if (index <= 2)
        {
            return (DecorateType)(index + 1);
        }
        else if (index >= 3 && index <= 4)
        {
            return DecorateType.Table;
        }
        return (DecorateType)index;
    }

    private void CloseChange()
    {
        // Closes the list without applying a pick; ShowChangeView resets currUseIndex when a part
        // is next opened.
        UITool.SetGameObjectActive(tranChangePart, false);
        UITool.SetGameObjectActive(tranBtns, true);
    }

    /// <summary>
    /// Applies partData[currUseIndex], which is the last row marked in use, whether from Use or
    /// from binding; with no row marked since the part opened, the part stays as it is.
    /// </summary>
    private void SureChange()
    {
        UITool.SetGameObjectActive(tranChangePart, false);
        UITool.SetGameObjectActive(tranBtns, true);
        if (currUseIndex >= 0) OnChangePartOver(partData[currUseIndex]);
    }
}
