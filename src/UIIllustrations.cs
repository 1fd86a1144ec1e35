/*
 * Runs a paged collection screen with sections for recipe levels, customers, furniture pieces and
 * furniture suits. Each section is built from static game tables and lists owned or unlocked
 * entries first, then locked ones. InitUI binds the buttons once. OnShow rebuilds every list
 * through InitEveryData and then draws the recipe view, and BtnEvent hides the current grid before
 * drawing the chosen one. All sections share totalPage, currentPageNum, the page counter and the
 * next/previous buttons, so each Init*Data call resets the page state and each Init*Panel call
 * rebinds the arrows to its own pager. Horizontal drags read in OnGUI go through currPanelType,
 * which decides whether a step pages a grid or moves within an open detail view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the state for every section in one component; the regions below read fields declared in
/// other regions, such as totalPage and currentPageNum, so changing one section's paging affects
/// what the others see.
/// </summary>
public class UIIllustrations : UICtrlBase
{
    /// <summary>
    /// Selects which grid is visible; Decoration and Decoration2 draw the same furniture grid, but
    /// Decoration2 also swaps in the furniture sub-buttons and records the view that DecorationBack
    /// returns to.
    /// </summary>
    public enum ViewType
    {
        Recipes = 1,
        Decoration = 2,
        Decoration2 = 3,
        DecorationSuit = 4,
    }

    /// <summary>
    /// Set to true by InitDecorationView and back to false by DecorationBack; OnHide reads it to
    /// choose which set of panels to reset.
    /// </summary>
    private bool decoretionsIsOpen = false;
    public Button btnClose;
    public Transform decoretionsButtonParent;
    /// <summary>
    /// The main row of tab buttons, hidden while a detail view or the furniture sub-buttons are
    /// shown.
    /// </summary>
    public Transform buttonParent;
    public Sprite sprUnchecked;
    public Sprite sprSelect;
    /// <summary>
    /// The tab button that ChangeBtnChosen last highlighted; null until its first call.
    /// </summary>
    private IllustartionsBtn lastTopBtn;
    public Button btnMenu;
    public Button btnRole;
    public List<IllustartionsBtn> topBtnList = new List<IllustartionsBtn>();//放四个按钮，用索引方式访问页面上的按钮

    /// <summary>
    /// Sets the UI type and canvas type before base.InitUI, then binds each button; btnMenu opens
    /// Recipes, btnDecoration opens Decoration2 and btndecoration opens Decoration.
    /// </summary>
    public override void InitUI()
    {
        thisUIType = UICtrlType.Illustrations;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnClose, delegate
        {
            ColosePanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnDecorationBack, delegate
        {
            DecorationBack();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnMenu, delegate
        {
            BtnEvent(ViewType.Recipes);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnDecoration, delegate
        {
            BtnEvent(ViewType.Decoration2);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btndecoration, delegate
        {
            BtnEvent(ViewType.Decoration);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnDecorationSuit, delegate
        {
            BtnEvent(ViewType.DecorationSuit);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnStudy, delegate
        {
            Study();
            SoundManager.GetInstance().PlayBtnSound();
        });
        // The detail-view arrows are bound once here, while the grid arrows are rebound by each
        // panel whenever it draws.
        SetMenuDetailDisplayBtn();
        SetRoleInfoBtn();
    }

    /// <summary>
    /// Every opening starts on the recipe view. InitEveryData rebuilds all lists and the tab
    /// percentages, and ShowCurrView then redraws the recipe grid, recomputing totalPage for
    /// recipes because the last Init*Data call left it set for suits.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        UICenter.instance.ShowUI(UICtrlType.Top);
        currViewType = ViewType.Recipes;
        InitEveryData();
        ShowCurrView();
    }
    public override void OnHide()
    {
        base.OnHide();
        // Restores panel visibility according to whether the furniture sub-buttons were left open,
        // so the main button row is visible again for the next opening.
        if (decoretionsIsOpen)
        {
            InitUIDecorationIsOpen();
        }
        else
        {
            InitUIDecorationIsClose();
        }

        // Lets the main menu refresh its new-item markers, since viewing a recipe here removes it
        // from NewRecipe; skipped when the main menu is not loaded.
        UIMainMenu ui = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
        if (ui != null)
        {
            ui.CheckNew();
        }
    }

    public ViewType currViewType = ViewType.Recipes;
    private ViewType currViewType2 = ViewType.Recipes;//存储btnDecoration的状态，用于返回按钮的返回；因为只有btnDecoration两个状态
    /// <summary>
    /// Decides what CurrViewLeft and CurrViewReight page: a section's grid, or the recipe or
    /// customer detail shown on top of it.
    /// </summary>
    public PanelType currPanelType = PanelType.Recipes;
    /// <summary>
    /// Unity can call OnGUI several times per frame, once per event, so CheckInput reads
    /// Event.current instead of polling input.
    /// </summary>
    private void OnGUI()
    {
        CheckInput();
    }


    private void ColosePanel()
    {
        UICenter.instance.HideUI(UICtrlType.Illustrations);
    }
    /// <summary>
    /// The order matters: InitTopBtnName reads totalFoodData, roleList and decorationList, which
    /// the calls before it fill; each call also overwrites totalPage and currentPageNum, so they
    /// end with the suit values.
    /// </summary>
    private void InitEveryData()
    {
        InitMenuData();
        InitRoleData();
        InitDecorationData();
        InitDecorationSuitData();
        InitTopBtnName();
    }
    private void InitTopBtnName()
    {
        // The counts are floats so the divisions below give fractions; 5 owned of 20 entries gives
        // 5 / 20 * 100 = 25, shown as 25%. totalFoodData has one entry per recipe level, so the
        // recipe figure measures levels rather than recipes.
        float totalMenu = 0;
        for (int i = 0; i < totalFoodData.Count; i++)
        {
            if (totalFoodData[i].own)
            {
                totalMenu++;
            }
        }
        float totalRole = 0;
        for (int i = 0; i < roleList.Count; i++)
        {
            if (SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains(roleList[i]))
            {
                totalRole++;
            }
        }
        float totalDecoration = 0;
        for (int i = 0; i < decorationList.Count; i++)
        {
            if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(decorationList[i]))
            {
                totalDecoration++;
            }
        }

        string strMenu = "菜谱  " + (int)(totalMenu / totalFoodData.Count * 100) + "%";
        string strRole = "角色  " + (int)(totalRole / roleList.Count * 100) + "%";
        string strDecoration = "家具  " + (int)(totalDecoration / decorationList.Count * 100) + "%";
        // Only tab buttons 0 to 2 get a label here.
        topBtnList[0].SetTextName(strMenu);
        topBtnList[1].SetTextName(strRole);
        topBtnList[2].SetTextName(strDecoration);
    }
    /// <summary>
    /// Highlights topBtnList[index] with the selected sprite and white text, and returns the
    /// previously highlighted button to the unchecked sprite and black text; choosing the button
    /// that is already highlighted changes nothing.
    /// </summary>
    private void ChangeBtnChosen(int index)
    {
        if (lastTopBtn == null)
        {
            topBtnList[index].SetBgImage(sprSelect);
            topBtnList[index].SetTextColor(Color.white);
            lastTopBtn = topBtnList[index];
        }
        else if (lastTopBtn != topBtnList[index])
        {
            topBtnList[index].SetBgImage(sprSelect);
            topBtnList[index].SetTextColor(Color.white);

            lastTopBtn.SetBgImage(sprUnchecked);
            lastTopBtn.SetTextColor(Color.black);

            lastTopBtn = topBtnList[index];

        }
    }
    /// <summary>
    /// Pressing the active view's button again skips HideCurrView but still calls ShowCurrView,
    /// which rebuilds that view's data and returns it to its first page.
    /// </summary>
    private void BtnEvent(ViewType type)
    {
        if (type == ViewType.Decoration2)//如果按下的是家具按钮
        {
            currViewType2 = currViewType;//把当前的panle值赋给currViewType2，用于点击返回按钮执行
        }
        if (type != currViewType)
        {
            HideCurrView();
        }
        currViewType = type;
        ShowCurrView();
    }
    /// <summary>
    /// Decoration and Decoration2 share decorationBtnParent, so hiding either one hides the same
    /// grid.
    /// </summary>
    private void HideCurrView()
    {
        switch (currViewType)
        {
            case ViewType.Recipes:
                UITool.SetGameObjectActive(menuBtnParent, false);
                break;
            case ViewType.Decoration:
                UITool.SetGameObjectActive(decorationBtnParent, false);
                break;
            case ViewType.Decoration2:
                UITool.SetGameObjectActive(decorationBtnParent, false);
                break;
            case ViewType.DecorationSuit:
                UITool.SetGameObjectActive(decorationSuitBtnParent, false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each case rebuilds its data, highlights the matching tab button, sets currPanelType so
    /// swipes page this grid, and shows the grid; the tab index is 0 for recipes, 3 for both
    /// furniture views and 4 for suits.
    /// </summary>
    private void ShowCurrView()
    {
        switch (currViewType)
        {
            case ViewType.Recipes:
                InitMenuView();
                ChangeBtnChosen(0);
                currPanelType = PanelType.Recipes;
                UITool.SetGameObjectActive(menuBtnParent, true);
                break;
            case ViewType.Decoration:
                InitDecorationView();
                ChangeBtnChosen(3);
                currPanelType = PanelType.Decoration;
                UITool.SetGameObjectActive(decorationBtnParent, true);
                break;
            case ViewType.Decoration2:
                InitDecorationView();
                ChangeBtnChosen(3);
                currPanelType = PanelType.Decoration;
                UITool.SetGameObjectActive(decorationBtnParent, true);
                // Decoration2 swaps the main button row for the furniture sub-buttons;
                // DecorationBack swaps them back.
                UITool.SetGameObjectActive(decoretionsButtonParent, true);
                UITool.SetGameObjectActive(buttonParent, false);
                break;
            case ViewType.DecorationSuit:
                InitDecorationSuitView();
                ChangeBtnChosen(4);
                currPanelType = PanelType.DecorationSuit;
                UITool.SetGameObjectActive(decorationSuitBtnParent, true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Used on hide when the furniture sub-buttons were open: brings back the main row and hides
    /// the furniture grid, the suit grid and the recipe detail.
    /// </summary>
    private void InitUIDecorationIsOpen()
    {
        UITool.SetGameObjectActive(buttonParent, true);
        UITool.SetGameObjectActive(decoretionsButtonParent, false);
        UITool.SetGameObjectActive(decorationBtnParent, false);
        UITool.SetGameObjectActive(decorationSuitBtnParent, false);
        UITool.SetGameObjectActive(menuInfoParent, false);
    }
    /// <summary>
    /// Used on hide otherwise: shows again the page counter and main row that ShowDetailView or
    /// InitRoleInfoPanel hid, and closes the customer and recipe detail panels.
    /// </summary>
    private void InitUIDecorationIsClose()
    {
        UITool.SetGameObjectActive(texPageNum.transform, true);
        UITool.SetGameObjectActive(buttonParent, true);
        UITool.SetGameObjectActive(roleBtnParent, false);
        UITool.SetGameObjectActive(roleInfoParent, false);
        UITool.SetGameObjectActive(menuInfoParent, false);
    }

    /// <summary>
    /// Reached from a leftward drag. It passes true to the matching pager, which moves grids to the
    /// next page and detail views to the next entry.
    /// </summary>
    private void CurrViewLeft()
    {
        switch (currPanelType)
        {
            case PanelType.Recipes:
                MenuPaging(true);
                break;
            case PanelType.RecipesInfo:
                MenuDetailPaging(true);
                break;
            case PanelType.Customer:
                RolePaging(true);
                break;
            case PanelType.CustomerInfo:
                RoleInfoPaging(true);
                break;
            case PanelType.Decoration:
                DecorationPaging(true);
                break;
            case PanelType.DecorationSuit:
                DecorationSuitPaging(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Mirrors CurrViewLeft with false for a rightward drag, stepping back a page or an entry.
    /// </summary>
    private void CurrViewReight()
    {
        switch (currPanelType)
        {
            case PanelType.Recipes:
                MenuPaging(false);
                break;
            case PanelType.RecipesInfo:
                MenuDetailPaging(false);
                break;
            case PanelType.Customer:
                RolePaging(false);
                break;
            case PanelType.CustomerInfo:
                RoleInfoPaging(false);
                break;
            case PanelType.Decoration:
                DecorationPaging(false);
                break;
            case PanelType.DecorationSuit:
                DecorationSuitPaging(false);
                break;
            default:
                break;
        }
    }

    #region 菜单页面
    /// <summary>
    /// The entries of totalFoodData on the current page, rebuilt by GetCurrFoodData.
    /// </summary>
    public List<MenuItemData> menulist = new List<MenuItemData>();
    public List<IllustrationsItem> menuBtns = new List<IllustrationsItem>();//图鉴里的按钮
    private int eachCountPage = 15;//每个页面最多放15个菜谱
    private List<MenuItemData> totalFoodData = new List<MenuItemData>();//存放所有的菜谱原始数据
    /// <summary>
    /// One recipe at one level, so a recipe with several levels gives several entries; own is true
    /// when the player's level for that recipe is at least this level.
    /// </summary>
    public class MenuItemData
    {
        public int id;
        public int level;
        public bool own;
        public MenuItemData(int id, int level, bool own)
        {
            this.id = id;
            this.level = level;
            this.own = own;
        }
    }
    /// <summary>
    /// Allows one page turn per drag: cleared when a swipe pages and set again on mouse up. first
    /// and second hold the press position and the latest drag position in GUI coordinates.
    /// </summary>
    private bool checkIsOver = true;
    Vector2 first = Vector2.zero;
    Vector2 second = Vector2.zero;
    private void InitMenuView()
    {
        InitMenuData();
        InitMenuPanel();
    }
    private void InitMenuData()
    {
        GetTotalFoodData();
        // Ceiling division: 31 entries at 15 per page gives 31 % 15 = 1, so 31 / 15 + 1 = 3 pages;
        // 30 entries give exactly 2.
        totalPage = (totalFoodData.Count % eachCountPage == 0) ? totalFoodData.Count / eachCountPage : totalFoodData.Count / eachCountPage + 1;
        currentPageNum = 0;
        GetCurrFoodData();
    }
    /// <summary>
    /// Builds the list with every owned recipe level first, then every locked level, each group in
    /// RecipesList order. With MAX_RECIPE_LEVEL taken as 3, recipe A owned at level 2 and recipe B
    /// not owned give A1, A2 (owned), then A3, B1, B2, B3 (locked). Because owned entries form a
    /// prefix, MenuDetailPaging can stop at the first locked entry.
    /// </summary>
    private void GetTotalFoodData()
    {
        totalFoodData.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; i++)
        {
            int id = SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id;
            if (SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(id))
            {
                int level = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level;
                // Only levels up to the player's current level are added here; the higher levels
                // are added as locked by the second loop.
                for (int j = 1; j <= ConstData.MAX_RECIPE_LEVEL; j++)
                {
                    if (j <= level)
                    {
                        totalFoodData.Add(new MenuItemData(id, j, true));
                    }
                }
            }
        }
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; i++)
        {
            int id = SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id;
            if (!SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(id))
            {
                for (int j = 1; j <= ConstData.MAX_RECIPE_LEVEL; j++)
                {
                    totalFoodData.Add(new MenuItemData(id, j, false));
                }
            }
            else
            {
                int level = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level;
                for (int j = 1; j <= ConstData.MAX_RECIPE_LEVEL; j++)
                {
                    if (j > level)
                    {
                        totalFoodData.Add(new MenuItemData(id, j, false));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Copies the slice for currentPageNum; with 31 entries and currentPageNum 2 it reads indexes
    /// 30 to 44 and keeps only index 30, the only one that exists.
    /// </summary>
    private void GetCurrFoodData()
    {
        menulist.Clear();
        int index = currentPageNum * eachCountPage;
        int count = (currentPageNum + 1) * eachCountPage;
        for (int i = index; i < count; i++)
        {
            if (totalFoodData.Count > i)
            {
                menulist.Add(totalFoodData[i]);
            }
        }
    }
    /// <summary>
    /// Resets every slot, then fills the first menulist.Count slots and hides the rest; slots are
    /// indexed up to eachCountPage - 1, so menuBtns needs at least 15 items.
    /// </summary>
    private void InitMenuPanel()
    {
        UpedatePageNum();
        UpdateMenuBtns();
        for (int i = 0; i < eachCountPage; i++)
        {
            // Copying i into index gives each click handler its own slot number instead of the
            // loop variable's final value.
            int index = i;
            if (index < menulist.Count)
            {
                UITool.SetGameObjectActive(menuBtns[index], true);
                if (menulist[index].own)
                {
                    string levelStr = string.Empty;
                    // Levels 1 to 3 map to the three level words; any other level gets no suffix.
                    if (menulist[index].level == 1)
                    {
                        levelStr = "初级";
                    }
                    else if (menulist[index].level == 2)
                    {
                        levelStr = "中级";
                    }
                    else if (menulist[index].level == 3)
                    {
                        levelStr = "高级";
                    }
                    menuBtns[index].SettxtName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[menulist[index].id].name + levelStr);
                    // The icon array is indexed by level - 1, so level 1 uses icon[0].
                    menuBtns[index].SetImaMenubg(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[menulist[index].id].icon[menulist[index].level - 1], 1);
                    menuBtns[index].SetBtnState(true);
                    UITool.ResetBtnEvent(menuBtns[index].thisBtn, delegate
                    {
                        // Clearing the marker here only changes the button; the id leaves
                        // NewRecipe when UpdateDetailView runs for it.
                        menuBtns[index].SetNew(false);
                        MenuDetailDisplay(index);
                        SoundManager.GetInstance().PlayBtnSound();
                    });

                    // The marker is keyed by recipe id, so every owned level of a new recipe shows
                    // it.
                    menuBtns[index].SetNew(SingleInstance<InspectData>.GetInstance().NewRecipe.Contains(menulist[index].id));
                }
                else
                {
                    // Locked levels still show their level's icon, but with a disabled state,
                    // "???" as the name, and a click that only plays the sound.
                    menuBtns[index].SetBtnState(false);
                    menuBtns[index].SettxtName("???");
                    menuBtns[index].SetImaMenubg(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[menulist[index].id].icon[menulist[index].level-1], 1);
                    menuBtns[index].SetNew(false);
                    UITool.ResetBtnEvent(menuBtns[index].thisBtn, delegate
                    {
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    SoundManager.GetInstance().PlayBtnSound();
                }
            }
            else
            {
                // Slots past the end of the page are reset and then hidden.
                menuBtns[index].SettxtName("???");
                menuBtns[index].SetBtnState(false);
                menuBtns[index].SetImaMenubg(string.Empty, 1);
                UITool.ResetBtnEvent(menuBtns[index].thisBtn, delegate
                {
                    SoundManager.GetInstance().PlayBtnSound();
                });
                UITool.SetGameObjectActive(menuBtns[index], false);
            }
        }
        // The shared page arrows are rebound to the recipe pager on every redraw, replacing
        // whichever section bound them last.
        UITool.ResetBtnEvent(btnNextPage, delegate
        {
            MenuPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPreviousPage, delegate
        {
            MenuPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
    }
    /// <summary>
    /// true steps forward and false steps back; at either end it returns without redrawing.
    /// </summary>
    private void MenuPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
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
        GetCurrFoodData();
        InitMenuPanel();
    }
    /// <summary>
    /// Resets every slot's name, image and click to a neutral state before InitMenuPanel fills the
    /// current page.
    /// </summary>
    private void UpdateMenuBtns()
    {
        for (int i = 0; i < menuBtns.Count; i++)
        {
            menuBtns[i].SettxtName("?????");
            menuBtns[i].SetImaMenubg(string.Empty, 1);
            UITool.ResetBtnEvent(menuBtns[i].thisBtn, delegate
            {
                SoundManager.GetInstance().PlayBtnSound();
            });
        }
    }
    private void UpedatePageNum()
    {
        // Shows a one-based page number: currentPageNum 1 with totalPage 3 gives "2/3 页". The
        // counter is shared by every section.
        string txt = (currentPageNum + 1).ToString() + "/" + totalPage.ToString() + " 页";
        UITool.SetText(texPageNum, txt);
    }
    private void CheckPagingBtnIson(int pageNum)
    {
        if (pageNum >= 2)//页的总数超过一页
        {
            UITool.SetGameObjectActive(btnNextPage, true);
            UITool.SetGameObjectActive(btnPreviousPage, true);
        }
    }

    #endregion

    #region 菜谱详情页
    public Transform menuBtnParent;//放页面按钮的区块
    public Button btnNextPage;
    public Button btnPreviousPage;
    public Text texPageNum;//页数信息
    private int totalPage;//菜谱页面总页数
    private int currentPageNum;//当前菜谱页
    private int detailIndex;//菜谱详情页，当前的菜谱
    public Button btnStudy;

    public Transform menuInfoParent;
    public IllustartionsMenuInfo menuInfo;//菜谱详细介绍

    /// <summary>
    /// Closes this panel and opens the upgrade screen for the recipe id of the entry in the detail
    /// view, using detailIndex as last set by MenuDetailDisplay or MenuDetailPaging.
    /// </summary>
    private void Study()
    {
        ColosePanel();
        UIDataUpdateRecipe data = new UIDataUpdateRecipe(totalFoodData[detailIndex].id);
        UICenter.instance.ShowUIWithData(UICtrlType.UpdateRecipe, data);
    }
    /// <summary>
    /// Turns a slot number into an index into totalFoodData: slot 3 on currentPageNum 1 gives 3 +
    /// 15 * 1 = 18. Setting currPanelType to RecipesInfo afterwards makes swipes step through
    /// entries instead of pages.
    /// </summary>
    private void MenuDetailDisplay(int index)
    {
        detailIndex = index + eachCountPage * currentPageNum;
        ShowDetailView();
        UpdateDetailView();
        currPanelType = PanelType.RecipesInfo;
    }


    /// <summary>
    /// Fills the detail view from totalFoodData[detailIndex]; the per-level arrays icon, price,
    /// quality, desc, needTime and needTime2 are all indexed by level - 1.
    /// </summary>
    private void UpdateDetailView()
    {
        string levelStr = string.Empty;
        if (totalFoodData[detailIndex].level == 1)
        {
            levelStr = "初级";
        }
        else if (totalFoodData[detailIndex].level == 2)
        {
            levelStr = "中级";
        }
        else if (totalFoodData[detailIndex].level == 3)
        {
            levelStr = "高级";
        }

        // The share button appears only for a recipe level not yet shared; a click hides it at
        // once and opens the Share UI with that id and level.
        if (SingleInstance<PlayerData>.GetInstance().HadRecipeShared(totalFoodData[detailIndex].id, totalFoodData[detailIndex].level))
        {
            UITool.SetGameObjectActive(menuInfo.btnShare, false);
        }
        else
        {
            UITool.SetGameObjectActive(menuInfo.btnShare, true);
            UITool.ResetBtnEvent(menuInfo.btnShare, delegate
            {
                UITool.SetGameObjectActive(menuInfo.btnShare, false);
                UIDataShare data = new UIDataShare(totalFoodData[detailIndex].id, totalFoodData[detailIndex].level);
                UICenter.instance.ShowUIWithData(UICtrlType.Share, data);
            });
        }
        menuInfo.SetMenuName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].name + levelStr);
        menuInfo.SetIma(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].icon[totalFoodData[detailIndex].level - 1]);
        menuInfo.SetPrice(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].price[totalFoodData[detailIndex].level - 1].ToString());
        menuInfo.SetStarLevel(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].quality[totalFoodData[detailIndex].level - 1]);
        // Each desc entry is a key into DescDic; a missing key falls back to a fixed placeholder
        // line.
        if (SingleInstance<CoreStaticData>.GetInstance().DescDic.ContainsKey(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].desc[totalFoodData[detailIndex].level - 1]))
        {
            menuInfo.SetMenuInfo(SingleInstance<CoreStaticData>.GetInstance().DescDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].desc[totalFoodData[detailIndex].level - 1]].desc);
        }
        else
        {
            menuInfo.SetMenuInfo("该菜品暂无简介，敬请期待！");
        }

        string strPanIcon = SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].pan].icon;
        // prop1 must hold at least two ids, since indexes 0 and 1 are both read.
        string strAuxIcon1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].prop1[0]].icon;
        string strAuxIcon2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].prop1[1]].icon;
        string strAuxIcon3 = string.Empty;
        // A prop2 of 0 means there is no third tool: the third icon stays empty and the second
        // make time is passed as 0.
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].prop2 != 0)
        {
            strAuxIcon3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].prop2].icon;
            menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].needTime[totalFoodData[detailIndex].level - 1], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].needTime2[totalFoodData[detailIndex].level - 1]);

        }
        else
        {
            menuInfo.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[totalFoodData[detailIndex].id].needTime[totalFoodData[detailIndex].level - 1], 0f);
        }

        menuInfo.SetPropImage(strPanIcon, strAuxIcon1, strAuxIcon2, strAuxIcon3);

        // The marker reflects the state before removal; the id is then taken out of NewRecipe so
        // later views show the recipe as seen.
        UITool.SetGameObjectActive(menuInfo.tranNew, SingleInstance<InspectData>.GetInstance().NewRecipe.Contains(totalFoodData[detailIndex].id));
        if (SingleInstance<InspectData>.GetInstance().NewRecipe.Count > 0)
        {
            SingleInstance<InspectData>.GetInstance().RemoveRecipe(totalFoodData[detailIndex].id);
        }

    }
    /// <summary>
    /// Hides the page counter, the recipe grid and the main button row and shows the detail view;
    /// InitUIDecorationIsClose shows them again when the panel hides.
    /// </summary>
    private void ShowDetailView()
    {
        UITool.SetGameObjectActive(texPageNum.transform, false);
        UITool.SetGameObjectActive(menuBtnParent, false);
        UITool.SetGameObjectActive(buttonParent, false);
        UITool.SetGameObjectActive(menuInfo.transform, true);
    }
    private void SetMenuDetailDisplayBtn()
    {
        UITool.ResetBtnEvent(menuInfo.btnNext, delegate
        {
            MenuDetailPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(menuInfo.btnPrevious, delegate
        {
            MenuDetailPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
        menuInfo.SetBackBtn();
    }

    /// <summary>
    /// Moving forward goes only onto an owned entry, so it stops at the end of the owned prefix.
    /// Moving back needs no check because every entry before an owned one is also owned. At either
    /// end nothing is redrawn.
    /// </summary>
    private void MenuDetailPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
            if (detailIndex < totalFoodData.Count - 1)
            {
                if (totalFoodData[detailIndex + 1].own)
                {
                    detailIndex++;
                }
                else
                {
                    return;
                }
            }
            else { return; }
        }
        else
        {
            if (detailIndex > 0)
            {
                detailIndex--;
            }
            else { return; }
        }
        UpdateDetailView();
    }
    #endregion
    /// <summary>
    /// A drag counts as a swipe once the pointer is more than 400 GUI pixels left or right of where
    /// it was pressed: pressed at x 900 and dragged to x 450 gives 450 &gt; 400, a leftward swipe.
    /// Each swipe plays a sound and pages once; checkIsOver blocks further swipes until mouse up.
    /// </summary>
    private void CheckInput()
    {
        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;
            if (checkIsOver)
            {
                int range = 400;
                if (first.x - second.x > range)
                {
                    SoundManager.GetInstance().PlaySound(5);
                    CurrViewLeft();
                    checkIsOver = false;
                }
                if (first.x - second.x < -range)
                {
                    SoundManager.GetInstance().PlaySound(5);
                    CurrViewReight();
                    checkIsOver = false;
                }
            }
        }
        if (Event.current.type == EventType.MouseUp)
        {
            checkIsOver = true;
        }
    }
    #region 角色里的页面
    /// <summary>
    /// The id of the customer in the detail view; it needs roleList filled and currentRole inside
    /// its range.
    /// </summary>
    public int CurrCustomerId
    {
        get
        {
            return roleList[currentRole];
        }
    }
    public Transform roleBtnParent;
    public Transform roleInfoParent;
    /// <summary>
    /// Every customer id, unlocked ones first, then locked ones, filled by GetTotalRoleData;
    /// currentRoleList holds the slice for the current page.
    /// </summary>
    public List<int> roleList = new List<int>();
    public List<int> currentRoleList = new List<int>();
    public List<IllustrationsItem> roleBtnList = new List<IllustrationsItem>();
    public IllustartionsRoleInfo roleInfo;
    /// <summary>
    /// Customers shown on one page.
    /// </summary>
    private int singlePageRoleNum = 9;
    private int currentRole;//保存当前的角色详情是第几个
    private void InitRoleView()
    {
        InitRoleData();
        InitRolePanel();
    }
    private void InitRoleData()
    {
        // Ceiling division of the customer count by the customers on one page.
        totalPage = (SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count % singlePageRoleNum == 0) ? SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count / singlePageRoleNum : SingleInstance<CoreStaticData>.GetInstance().CustomerList.Count / singlePageRoleNum + 1;
        // The page count here comes from the static customer list before roleList is rebuilt; both
        // have the same length, since roleList takes each entry once.
        currentPageNum = 0;
        GetTotalRoleData();
        GetCurrentRoleData();
    }
    /// <summary>
    /// Two passes over CustomerList put unlocked customers first and then locked ones, keeping
    /// table order within each group.
    /// </summary>
    private void GetTotalRoleData()
    {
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
    /// <summary>
    /// Takes the nine ids for currentPageNum; currentPageNum 1 reads indexes 9 to 17.
    /// </summary>
    private void GetCurrentRoleData()
    {
        currentRoleList.Clear();
        int index = currentPageNum * singlePageRoleNum;
        int count = (currentPageNum + 1) * singlePageRoleNum;
        for (int i = index; i < count; i++)
        {
            if (roleList.Count > i)
            {
                currentRoleList.Add(roleList[i]);
            }
        }
    }
    /// <summary>
    /// Fills up to nine slots. Unlocked customers get their name and a click that opens the detail
    /// view, locked ones show "?????" and a disabled state, and empty slots are hidden. Both states
    /// build the image name as "customer" + id + "s", so id 12 gives "customer12s".
    /// </summary>
    private void InitRolePanel()
    {
        for (int i = 0; i < singlePageRoleNum; i++)
        {
            int index = i;
            if (index < currentRoleList.Count)
            {
                UITool.SetGameObjectActive(roleBtnList[index], true);
                if (SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Contains(currentRoleList[index]))
                {
                    roleBtnList[index].SettxtName(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[currentRoleList[index]].name);
                    UITool.ResetBtnEvent(roleBtnList[i].thisBtn, delegate
                    {
                        OpenRoleInfoPanel(index);
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    roleBtnList[index].SetImaMenubg("customer" + currentRoleList[index] + "s", 2);
                    roleBtnList[index].SetBtnState(true);
                }
                else
                {
                    roleBtnList[i].SettxtName("?????");
                    UITool.ResetBtnEvent(roleBtnList[i].thisBtn, delegate
                    {
                        SoundManager.GetInstance().PlayBtnSound();
                    });
                    roleBtnList[index].SetImaMenubg("customer" + currentRoleList[index] + "s", 2);
                    roleBtnList[index].SetBtnState(false);
                }
            }
            else
            {
                UITool.SetGameObjectActive(roleBtnList[index], false);
                UITool.ResetBtnEvent(roleBtnList[index].thisBtn, delegate
                {
                    SoundManager.GetInstance().PlayBtnSound();
                });
            }
        }
        UpedatePageNum();
        UITool.ResetBtnEvent(btnNextPage, delegate
        {
            RolePaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPreviousPage, delegate
        {
            RolePaging(false);
            SoundManager.GetInstance().PlayBtnSound();

        });
    }
    /// <summary>
    /// Same bounds as MenuPaging, but redraws the customer page.
    /// </summary>
    private void RolePaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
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
    #region 角色详细介绍
    /// <summary>
    /// Converts the slot to an index into roleList: slot 2 on currentPageNum 1 gives 2 + 1 * 9 =
    /// 11. currPanelType then switches swipes to customer stepping.
    /// </summary>
    private void OpenRoleInfoPanel(int index)
    {
        currentRole = index + currentPageNum * singlePageRoleNum;
        InitRoleInfoPanel();
        InitRoleInfoData();
        currPanelType = PanelType.CustomerInfo;
    }
    /// <summary>
    /// Hides the page counter, customer grid and main row and shows the customer detail;
    /// InitUIDecorationIsClose undoes this on hide.
    /// </summary>
    private void InitRoleInfoPanel()
    {
        UITool.SetGameObjectActive(texPageNum.transform, false);
        UITool.SetGameObjectActive(roleBtnParent, false);
        UITool.SetGameObjectActive(buttonParent, false);
        UITool.SetGameObjectActive(roleInfoParent, true);
    }
    /// <summary>
    /// Reads the customer at roleList[currentRole] from CustomerDic and CustomerData; the head
    /// image name follows the same pattern with "head", so id 12 gives "customer12head".
    /// </summary>
    private void InitRoleInfoData()
    {
        roleInfo.SetName(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].name);
        roleInfo.SetRoleInfo(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].desc);
        roleInfo.SetRoleIcon("customer" + roleList[currentRole] + "s", "customer" + roleList[currentRole] + "head");

        // One is added to currShowChapter before it is passed on, so a stored 0 is passed as 1.
        roleInfo.SetChapter(SingleInstance<CustomerData>.GetInstance().GetCustomerState(roleList[currentRole]).currShowChapter + 1, true);
        // Sets one label for each entry in the customer's chapter array, looking up each chapter
        // id in ChapterDic.
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].chapter.Length; i++)
        {
            roleInfo.SetChapterName(i, SingleInstance<CoreStaticData>.GetInstance().ChapterDic[SingleInstance<CoreStaticData>.GetInstance().CustomerDic[roleList[currentRole]].chapter[i]].name);
        }
        roleInfo.SetChapterReard(false, roleList[currentRole]);
        // relation is divided by 900 as a float, so a relation of 450 is passed as 0.5.
        roleInfo.SetStartLevel(SingleInstance<CustomerData>.GetInstance().GetCustomerState(roleList[currentRole]).relation / 900f);

    }
    private void SetRoleInfoBtn()
    {
        UITool.ResetBtnEvent(roleInfo.btnNextPage, delegate
        {
            RoleInfoPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(roleInfo.btnPrevious, delegate
        {
            RoleInfoPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
        roleInfo.SetBackBtn();
    }
    /// <summary>
    /// Moving forward goes only onto an unlocked customer; if the next one is locked, currentRole
    /// stays and the same customer is redrawn. Moving back is unchecked because unlocked customers
    /// come first in roleList.
    /// </summary>
    private void RoleInfoPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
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
            if (currentRole > 0)
            {
                currentRole--;
            }
            else { return; }
        }
        InitRoleInfoData();
    }
    #endregion

    #endregion
    #region 家具页面

    public Button btnDecoration;
    public Button btndecoration;
    public Button btnDecorationSuit;
    public Button btnDecorationBack;
    public Transform decorationBtnParent;
    public Transform decorationSuitBtnParent;
    public List<IllustrationsItem> decorationBtnList = new List<IllustrationsItem>();
    /// <summary>
    /// Furniture pieces shown on one page.
    /// </summary>
    private int singlePageCurrentNum = 12;
    private List<int> decorationList = new List<int>();
    private List<int> currentDecorationList = new List<int>();
    public List<IllustrationsItem> decorationSuitBtnList = new List<IllustrationsItem>();
    /// <summary>
    /// Ids of suits whose every part is owned, filled by GetUnilockedDecorationSuit.
    /// </summary>
    private List<int> unilockedDecorationSuit = new List<int>();
    private List<int> decorationSuitList = new List<int>();
    private List<int> currentDecorationSuitList = new List<int>();
    /// <summary>
    /// Suits shown on one page.
    /// </summary>
    private int singlePageDecorationSuitNum = 4;
    /// <summary>
    /// Marks the furniture sub-buttons as open so OnHide resets them; this runs for both Decoration
    /// and Decoration2.
    /// </summary>
    private void InitDecorationView()
    {
        decoretionsIsOpen = true;
        InitDecorationData();
        InitDecorationPanel();
    }
    /// <summary>
    /// Same ceiling division as the other sections, taken over DecorationList at 12 per page.
    /// </summary>
    private void InitDecorationData()
    {
        totalPage = (SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count % singlePageCurrentNum == 0) ? SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count / singlePageCurrentNum : SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count / singlePageCurrentNum + 1;
        currentPageNum = 0;
        GetTotalDecorationData();
        GetCurrentDecorationData();
    }
    /// <summary>
    /// Two passes over DecorationList put owned pieces first and then unowned ones, keeping table
    /// order within each group.
    /// </summary>
    private void GetTotalDecorationData()
    {
        decorationList.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count; i++)
        {
            if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id))
            {
                decorationList.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id);
            }
        }
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationList.Count; i++)
        {
            if (!SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id))
            {
                decorationList.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].id);
            }
        }
    }
    private void GetCurrentDecorationData()
    {
        currentDecorationList.Clear();
        int index = currentPageNum * singlePageCurrentNum;
        int count = (currentPageNum + 1) * singlePageCurrentNum;
        for (int i = index; i < count; i++)
        {
            if (decorationList.Count > i)
            {
                currentDecorationList.Add(decorationList[i]);
            }
        }
    }
    /// <summary>
    /// Owned pieces show their name in black, unowned ones show their desc text in grey (139, 139,
    /// 139), and no click handlers are set. Slots are indexed up to 11, so decorationBtnList needs
    /// at least 12 items.
    /// </summary>
    private void InitDecorationPanel()
    {
        for (int i = 0; i < singlePageCurrentNum; i++)
        {
            if (i < currentDecorationList.Count)
            {
                decorationBtnList[i].SetImaMenubg(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[currentDecorationList[i]].icon2, 3);
                UITool.SetGameObjectActive(decorationBtnList[i], true);
                if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(currentDecorationList[i]))
                {
                    decorationBtnList[i].SettxtName(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[currentDecorationList[i]].name);
                    UITool.SetTextColor(decorationBtnList[i].txtName, new Color32(0, 0, 0, 255));
                }
                else
                {
                    decorationBtnList[i].SettxtName(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[currentDecorationList[i]].desc);
                    UITool.SetTextColor(decorationBtnList[i].txtName, new Color32(139, 139, 139, 255));
                }
            }
            else
            {
                UITool.SetGameObjectActive(decorationBtnList[i], false);
            }
        }
        UpedatePageNum();
        UITool.ResetBtnEvent(btnNextPage, delegate
        {
            DecorationPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPreviousPage, delegate
        {
            DecorationPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
    }
    /// <summary>
    /// Returns to the view saved in currViewType2 when Decoration2 was opened. The sub-buttons are
    /// hidden after BtnEvent so they stay hidden even when the saved view is Decoration2, whose
    /// ShowCurrView case shows them.
    /// </summary>
    private void DecorationBack()
    {
        decoretionsIsOpen = false;
        BtnEvent(currViewType2);
        UITool.SetGameObjectActive(decoretionsButtonParent, false);
        UITool.SetGameObjectActive(buttonParent, true);
    }
    /// <summary>
    /// Same bounds as MenuPaging, but redraws the furniture page.
    /// </summary>
    private void DecorationPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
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
        GetCurrentDecorationData();
        InitDecorationPanel();
    }
    #region 家具套装界面
    private void InitDecorationSuitView()
    {
        InitDecorationSuitData();
        InitDecorationSuitPanel();
    }
    /// <summary>
    /// The unlocked suits must be computed before GetTotalDecorationSuitData, which orders the list
    /// by them.
    /// </summary>
    private void InitDecorationSuitData()
    {
        totalPage = (SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count % singlePageDecorationSuitNum == 0) ? SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count / singlePageDecorationSuitNum : SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count / singlePageDecorationSuitNum + 1;
        currentPageNum = 0;
        GetUnilockedDecorationSuit();
        GetTotalDecorationSuitData();
        GetCurrentDecorationSuitData();
    }
    /// <summary>
    /// 计算解锁的家具套装有那些
    /// </summary>
    private void GetUnilockedDecorationSuit()
    {
        // hadNum counts owned parts, and suitNum ends equal to part.Length after the inner loop,
        // so a suit is unlocked when every part is owned. A suit of 3 parts with 2 owned gives 2
        // != 3 and stays locked; a suit with no parts leaves both at 0 and is counted as unlocked.
        int hadNum = 0;
        int suitNum = 0;
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count; i++)
        {
            for (int j = 0; j < SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].part.Length; j++)
            {
                if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].part[j]))
                {
                    hadNum++;
                }
                suitNum = j + 1;
            }
            if (hadNum == suitNum)
            {
                unilockedDecorationSuit.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].id);
            }
            hadNum = 0;
            suitNum = 0;
        }
    }
    /// <summary>
    /// Unlocked suits first, then locked ones, each group in DecorationSuitList order.
    /// </summary>
    private void GetTotalDecorationSuitData()
    {
        decorationSuitList.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count; i++)
        {
            if (unilockedDecorationSuit.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].id))
            {
                decorationSuitList.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].id);
            }
        }
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList.Count; i++)
        {
            if (!unilockedDecorationSuit.Contains(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].id))
            {
                decorationSuitList.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitList[i].id);
            }
        }
    }
    /// <summary>
    /// Takes the four ids for currentPageNum; currentPageNum 1 reads indexes 4 to 7.
    /// </summary>
    private void GetCurrentDecorationSuitData()
    {
        currentDecorationSuitList.Clear();
        int index = currentPageNum * singlePageDecorationSuitNum;
        int count = (currentPageNum + 1) * singlePageDecorationSuitNum;
        for (int i = index; i < count; i++)
        {
            if (decorationSuitList.Count > i)
            {
                currentDecorationSuitList.Add(decorationSuitList[i]);
            }
        }
    }
    /// <summary>
    /// An unlocked suit whose reward is not in OwnRewardDecorate gets the new marker and a click
    /// that claims the reward. A suit already claimed gets no handler, and a locked suit shows
    /// "未获得" with no handler.
    /// </summary>
    private void InitDecorationSuitPanel()
    {
        for (int i = 0; i < singlePageDecorationSuitNum; i++)
        {
            int index = i;
            if (index < currentDecorationSuitList.Count)
            {
                UITool.SetGameObjectActive(decorationSuitBtnList[index], true);
                decorationSuitBtnList[index].SetImaMenubg(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitDic[currentDecorationSuitList[index]].icon, 3);

                if (unilockedDecorationSuit.Contains(currentDecorationSuitList[index]))
                {
                    decorationSuitBtnList[index].SettxtName(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitDic[currentDecorationSuitList[index]].name);
                    if (!SingleInstance<DecorateData>.GetInstance().OwnRewardDecorate.Contains(currentDecorationSuitList[index]))
                    {
                        // The handler reads currentDecorationSuitList[index] at click time, so it
                        // uses whatever suit is in that slot when clicked.
                        decorationSuitBtnList[index].SetBtnEvent(delegate
                        {
                            DecorationSuitGetReward(currentDecorationSuitList[index], index);
                        });
                        decorationSuitBtnList[index].SetNew(true);
                    }
                    else
                    {
                        decorationSuitBtnList[index].SetBtnEvent(null);
                        decorationSuitBtnList[index].SetNew(false);
                    }
                }
                else
                {
                    decorationSuitBtnList[i].SettxtName("未获得");
                    decorationSuitBtnList[index].SetNew(false);
                    decorationSuitBtnList[index].SetBtnEvent(null);
                }
            }
            else
            {
                UITool.SetGameObjectActive(decorationSuitBtnList[index], false);
            }
        }
        UpedatePageNum();
        UITool.ResetBtnEvent(btnNextPage, delegate
        {
            DecorationSuitPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnPreviousPage, delegate
        {
            DecorationSuitPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });
    }
    /// <summary>
    /// Grants the suit's reward and records the id as claimed. It then clears this slot's marker
    /// and handler so the slot can't claim again on the current page, and opens the Reward UI with
    /// the same reward.
    /// </summary>
    private void DecorationSuitGetReward(int id, int index)
    {
        SingleInstance<PlayerDataManager>.GetInstance().GetReward(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitDic[id].reward, CashFrom.DecorationSuit);
        SingleInstance<DecorateDataManager>.GetInstance().AddOwnRewardDecorate(id);
        decorationSuitBtnList[index].SetNew(false);
        decorationSuitBtnList[index].SetBtnEvent(null);
        UIDataReward data = new UIDataReward(SingleInstance<CoreStaticData>.GetInstance().DecorationSuitDic[id].reward);
        UICenter.instance.ShowUIWithData(UICtrlType.Reward, data);
    }
    /// <summary>
    /// Moving forward stops at the last page. Moving back at page 0 falls through and redraws page
    /// 0, where the other pagers return.
    /// </summary>
    private void DecorationSuitPaging(bool nextORprevious)
    {
        if (nextORprevious)
        {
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
        }
        GetCurrentDecorationSuitData();
        InitDecorationSuitPanel();
    }
    #endregion
    #endregion
    /// <summary>
    /// Names what the current swipe step applies to; ShowCurrView sets it for grids, and
    /// MenuDetailDisplay and OpenRoleInfoPanel set it for detail views.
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

}
