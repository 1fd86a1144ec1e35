/*
 * Shows a paged grid of customers, nine per page with unlocked customers first, and a detail view
 * for one customer. OnShow rebuilds roleList from the static customer list, copies the current
 * page into currentRoleList and binds one IllustrationsItem per slot. Clicking an unlocked slot
 * opens that customer's details. Page buttons and horizontal mouse swipes turn grid pages or step
 * between customers in the detail view, chosen by currPanelType. Opening a customer's details
 * clears its new markers in InspectData, and hiding the view asks the main menu to CheckNew.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class UIRole : UICtrlBase
{
    public enum ViewType
    {
        Recipes = 1,
        Customer = 2,
        Decoration = 3,
        Decoration2 = 4,
        DecorationSuit = 5,
    }
    /// <summary>
    /// Decides what a swipe does in CurrViewLeft and CurrViewReight; only Customer and CustomerInfo
    /// lead to an action.
    /// </summary>
    public enum PanelType
    {
        Recipes = 1,
        RecipesInfo = 2,
        Customer = 3,
        CustomerInfo = 4,
        Decoration = 5,
        DecorationSuit = 6,
    }
    #region members
    public Button btnClose;
    public Text texPageNum;
    public Button btnNextPage;
    public Button btnPreviousPage;
    private int totalPage;
    private int currentPageNum;
    public Transform roleBtnParent;
    public Button btnBack;
    public Transform roleInfoParent;
    public IllustartionsRoleInfo roleInfo;
    #endregion

    /// <summary>
    /// Index into the whole roleList, not into the current page.
    /// </summary>
    public int currentRole;
    public ViewType currViewType = ViewType.Customer;
    /// <summary>
    /// Allows one page turn per drag: it is set false when a swipe fires and true again on mouse
    /// up.
    /// </summary>
    private bool checkIsOver = true;
    /// <summary>
    /// first is where the drag began; second is the latest drag position.
    /// </summary>
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;
    /// <summary>
    /// All customer ids, unlocked ones first, each group in CustomerList order.
    /// </summary>
    public List<int> roleList = new List<int>();
    /// <summary>
    /// The slice of roleList shown on the current page, at most nine ids.
    /// </summary>
    public List<int> currentRoleList = new List<int>();
    public List<IllustrationsItem> roleBtnList = new List<IllustrationsItem>();
    /// <summary>
    /// Slots per page; roleBtnList needs at least this many items, as InitRolePanel indexes it for
    /// every slot.
    /// </summary>
    private int singlePageRoleNum = 9;

    public PanelType currPanelType = PanelType.Customer;
    void ColosePanel()
    {
        UICenter.instance.HideUI(UICtrlType.Role);
    }
    /// <summary>
    /// Runs when the drag moves left: in the grid it goes to the next page, in the detail view to
    /// the next customer.
    /// </summary>
    void CurrViewLeft()
    {
        switch (currPanelType)
        {
            case PanelType.Recipes:
                break;
            case PanelType.RecipesInfo:
                break;
            case PanelType.Customer:
                RolePaging(true);
                break;
            case PanelType.CustomerInfo:
                RoleInfoPaging(true);
                break;
            case PanelType.Decoration:
                break;
            case PanelType.DecorationSuit:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Mirror of CurrViewLeft for a drag to the right: previous page or previous customer.
    /// </summary>
    void CurrViewReight()
    {
        switch (currPanelType)
        {
            // 菜品
            case PanelType.Recipes:
                break;
            case PanelType.RecipesInfo:
                break;
            case PanelType.Customer:
                RolePaging(false);
                break;
            case PanelType.CustomerInfo:
                RoleInfoPaging(false);
                break;
            case PanelType.Decoration:
                break;
            case PanelType.DecorationSuit:
                break;
            default:
                break;
        }
    }
    public override void InitUI()
    {
        thisUIType = UICtrlType.Role;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();

        UITool.ResetBtnEvent(btnClose, () =>
        {
            ColosePanel();
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnBack, () =>
        {
            ColoseRoleInfoPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });

        // The detail view's paging buttons are bound once here, while the grid's buttons are
        // rebound each time InitRolePanel runs.
        SetRoleInfoBtn();
    }
    public override void OnShow()
    {
        base.OnShow();
        // Rebuilt on every showing, so unlocks made since the last showing appear and the grid
        // opens on its first page.
        InitRoleView();
    }
    public override void OnHide()
    {
        base.OnHide();
        // Entries removed from the InspectData new lists while this view was open are followed by
        // CheckNew on the main menu, if it exists.
        UIMainMenu mainMenu = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
        if (mainMenu != null)
        {
            mainMenu.CheckNew();
        }
    }

    #region 左右滑动切换界面 
    void OnGUI()
    {
        // OnGUI can run several times per frame, once per event, so CheckInput looks at
        // Event.current on each call.
        CheckInput();
    }
    private void CheckInput()
    {
        if (Event.current.type == EventType.mouseDown)
        {
            first = Event.current.mousePosition;    //鼠标点击位置
        }
        if (Event.current.type == EventType.mouseDrag)   //拖动鼠标
        {
            second = Event.current.mousePosition; //鼠标拖拽处的位置
            if (checkIsOver)
            {
                // A drag must move more than 400 units sideways from the press point; first.x -
                // second.x is positive when the pointer moves left. Pressing at x 900 and dragging
                // to x 450 gives 450, which turns forward.
                int swapDistance = 400;
                if (first.x - second.x > swapDistance)//往左边翻 
                {
                    SoundManager.GetInstance().PlaySound(5);
                    CurrViewLeft();
                    checkIsOver = false;
                }
                if (first.x - second.x < -swapDistance)//往右边翻 
                {
                    SoundManager.GetInstance().PlaySound(5);
                    CurrViewReight();
                    checkIsOver = false;
                }
            }
        }
        if (Event.current.type == EventType.mouseUp)
        {
            checkIsOver = true;
        }
    }
    #endregion

    #region logic--customer
    private void InitRoleView()
    {
        // Data is built before the panel, which reads currentRoleList; closing the detail view
        // last puts currPanelType back to Customer.
        InitRoleData();
        InitRolePanel();
        ColoseRoleInfoPanel();
    }
    private void InitRoleData()
    {
        // Ceiling division by 9: 20 customers give 20 / 9 = 2 with remainder 2, so 3 pages, while
        // 18 give exactly 2.
        totalPage = SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count % singlePageRoleNum == 0 ?
            SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count / singlePageRoleNum : SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count / singlePageRoleNum + 1;
        currentPageNum = 0;
        GetTotalRoleData();
        GetCurrentRoleData();
    }

    private void GetTotalRoleData()
    {
        // Two passes over CustomerList: the first adds unlocked ids and the second the rest, so
        // locked customers fill the last slots of the last pages.
        roleList.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count; i++)
        {
            if (SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains(SingleInstance<CoreStaticData>.GetInstance().CustomerList[i].id))
            {
                roleList.Add(SingleInstance<CoreStaticData>.GetInstance().CustomerList[i].id);
            }
        }
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count; i++)
        {
            if (!SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains(SingleInstance<CoreStaticData>.GetInstance().CustomerList[i].id))
            {
                roleList.Add(SingleInstance<CoreStaticData>.GetInstance().CustomerList[i].id);
            }
        }
    }
    private void GetCurrentRoleData()
    {
        currentRoleList.Clear();
        // Page p covers indexes p*9 through p*9+8, and the last page takes only what exists; with
        // 20 customers, page index 2 holds indexes 18 and 19.
        int startIndex = currentPageNum * singlePageRoleNum;
        int endIndex = (currentPageNum + 1) * singlePageRoleNum;
        for (int i = startIndex; i < endIndex; i++)
        {
            if (roleList.Count > i)
            {
                currentRoleList.Add(roleList[i]);
            }
        }
    }
    private void InitRolePanel()
    {
        for (int i = 0; i < singlePageRoleNum; i++)
        {
            // The button lambdas capture _index, a fresh copy per iteration; the loop variable i
            // is a single variable, and every handler would see its final value.
            int _index = i;
            if (_index < currentRoleList.Count)
            {
                UITool.SetGameObjectActive(roleBtnList[_index], true);
                // Unlocked slot: the click opens its details and clears the slot's new mark, which
                // shows when the id is in NewCustomer or NewChapterReward.
                if (SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains((currentRoleList[_index])))
                {
                    roleBtnList[_index].SettxtName(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[currentRoleList[_index]].name);
                    UITool.ResetBtnEvent(roleBtnList[i].thisBtn, () =>
                    {
                        OpenRoleInfoPanel(_index);
                        roleBtnList[_index].SetNew(false);
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    roleBtnList[_index].SetImaMenubg("customer" + currentRoleList[_index] + "s", 2);
                    roleBtnList[_index].SetBtnState(true);
                    roleBtnList[_index].SetNew(SingleInstance<InspectData>.GetInstance().
                                        NewCustomer.Contains(currentRoleList[_index])
                                        || SingleInstance<InspectData>.GetInstance().NewChapterReward.Contains(currentRoleList[_index]));

                }
                else
                {
                    // Locked slot: the name is hidden, the click only plays a sound and the button
                    // state is false.
                    roleBtnList[i].SettxtName("?????");
                    UITool.ResetBtnEvent(roleBtnList[i].thisBtn, () =>
                    {
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    roleBtnList[_index].SetImaMenubg("customer" + currentRoleList[_index] + "s", 2);
                    roleBtnList[_index].SetBtnState(false);
                    roleBtnList[_index].SetNew(false);
                }
            }
            else
            {
                // Slots past the end of the page are hidden and get a sound-only handler,
                // replacing one left from an earlier page.
                UITool.SetGameObjectActive(roleBtnList[_index], false);
                UITool.ResetBtnEvent(roleBtnList[_index].thisBtn, () =>
                {
                    SoundManager.GetInstance().PlayBtnSound();
                });
            }
        }
        UpedatePageNum();
        // The page buttons are rebound on each call; next moves forward and previous moves back.
        UITool.ResetBtnEvent(btnNextPage, () =>
        {

            RolePaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPreviousPage, () =>
        {
            RolePaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
    }
    private void UpedatePageNum()
    {
        // Shows the page count starting at 1, so page index 0 of 3 reads "1/3 页".
        string pageNum = (currentPageNum + 1).ToString() + "/" + totalPage.ToString() + " 页";
        UITool.SetText(texPageNum, pageNum);
    }
    private void RolePaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
            // Turning past the last page or before the first returns without rebuilding the grid.
            if (currentPageNum < totalPage - 1)
            {
                currentPageNum++;
            }
            else { return; }
        }
        else
        {
            if (currentPageNum > 0)
            {
                currentPageNum--;
            }
            else { return; }
        }
        GetCurrentRoleData();
        InitRolePanel();
    }
    #endregion

    #region logic-customerinfo

    public int CurrCustomerId
    {
        get { return roleList[currentRole]; }
    }

    //隐藏NPC详情界面 
    private void ColoseRoleInfoPanel()
    {
        // Back to grid mode: the detail view is hidden, the page text and buttons are shown, and
        // swipes turn pages.
        UITool.SetGameObjectActive(roleInfoParent, false);
        UITool.SetGameObjectActive(texPageNum.transform, true);
        UITool.SetGameObjectActive(roleBtnParent, true);
        currPanelType = PanelType.Customer;
    }
    //点击Npc图标打开npc详情界面
    private void OpenRoleInfoPanel(int index)
    {
        // Turns a slot into a roleList index: slot 2 on page index 1 gives 2 + 1 * 9 = 11. Only
        // unlocked slots call this.
        currentRole = index + currentPageNum * singlePageRoleNum;
        InitRoleInfoPanel();  //初始化NPC详情界面 
        InitRoleInfoData();
        currPanelType = PanelType.CustomerInfo;
    }
    private void InitRoleInfoPanel()
    {
        UITool.SetGameObjectActive(texPageNum.transform, false);         //隐藏翻页 
        UITool.SetGameObjectActive(roleBtnParent, false);
        UITool.SetGameObjectActive(roleInfoParent, true);
    }
    private void InitRoleInfoData()
    {
        roleInfo.SetName(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].name);
        roleInfo.SetRoleInfo(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].desc);
        roleInfo.SetRoleIcon("customer" + roleList[currentRole] + "s", "customer" + roleList[currentRole] + "head");
        roleInfo.SetChapter2(SingleInstance<CustomerData>.GetInstance().GetCustomerState(roleList[currentRole]).currShowChapter + 1);
        // Chapter names are revealed up to currShowChapter + 1, as in the reward popup; later
        // chapters show a placeholder.
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].chapter.Length; i++)
        {
            if (i < SingleInstance<CustomerData>.GetInstance().GetCustomerState(roleList[currentRole]).currShowChapter + 1)
            {
                roleInfo.SetChapterName(i, SingleInstance<CoreStaticData>.GetInstance().ChapterDic[SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].chapter[i]].name);
            }
            else
            {
                roleInfo.SetChapterName(i, "？？？？？？");
            }
        }
        roleInfo.SetChapterReard(true, roleList[currentRole]);
        roleInfo.SetStartLevel(SingleInstance<CustomerData>.GetInstance().GetCustomerState(roleList[currentRole]).relation / 900f);
        // The new flag is read before the customer is removed from NewCustomer, so it shows on
        // this opening only.
        roleInfo.SetNew(SingleInstance<InspectData>.GetInstance().NewCustomer.Contains(roleList[currentRole]));
        if (SingleInstance<InspectData>.GetInstance().NewCustomer.Count > 0)
        {
            SingleInstance<InspectData>.GetInstance().RemoveCustomer(roleList[currentRole]);
        }
        if (SingleInstance<InspectData>.GetInstance().NewChapterReward.Count > 0)
        {
            SingleInstance<InspectData>.GetInstance().RemoveNewChapterReward(roleList[currentRole]);
        }
    }
    private void SetRoleInfoBtn()
    {
        UITool.ResetBtnEvent(roleInfo.btnNextPage, () =>
        {
            RoleInfoPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(roleInfo.btnPrevious, () =>
        {
            RoleInfoPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });

        roleInfo.SetBackBtn();
    }
    private void RoleInfoPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
            // Forward steps only onto an unlocked customer. Because unlocked ids lead roleList, it
            // stops at the last unlocked one and the view stays put.
            if (currentRole < roleList.Count - 1)
            {
                if (SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains(roleList[currentRole + 1]))
                {
                    currentRole++;
                }
            }
            else { return; }
        }
        else
        {
            // Backward always steps; every entry before an unlocked customer in roleList is also
            // unlocked.
            if (currentRole > 0)
            {

                currentRole--;
            }
            else { return; }
        }
        // Redraws the detail view even when the forward step was refused, which also reads the new
        // flags again.
        InitRoleInfoData();
    }
    #endregion
}
