/*
 * Shows a guest's menu: the guest's portrait and a random greeting above a scrolling list of
 * recipe levels, led by the good-feel prop when the player holds one, with the first row
 * preselected. GetRecipesData builds the list and OnInitRecipe draws it row by row, while
 * currIndex and currItem track the chosen row through ChangeFood and through rows reused during
 * scrolling. Confirm serves the chosen entry through CustomerDataManager, replaces the guest's
 * line with a reaction, and animates the relation gain on a bar measured within the current
 * chapter. The close button gets its handler only after serving; Back closes the panel at any
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIGuestMenuPanel : UICtrlBase
{

    /// <summary>
    /// Set from thisUIData on each show; guestId selects the customer's static data, sprite and
    /// state.
    /// </summary>
    public UIDataGuest guestData;

    public UIWarpContent warpRecipe;

    public Button btnConfirm;
    public Button btnColse;
    public Button btnBack;
    public Button btnLeft;
    public Button btnRight;

    /// <summary>
    /// Row object currently drawn as chosen, so ChangeFood can clear its mark.
    /// </summary>
    private GuestMenuItem currItem;
    public Text txtTalk;

    public Image imgCustomer;

    public Transform tranMenu;
    public Transform tranRelation;

    public Text txtRelation;

    public Image imgBar;

    /// <summary>
    /// One list entry. foodType 1 is a recipe at a given level and foodType 0 is the good-feel
    /// prop, built with id 0 and level 0. own decides whether the row can be chosen, and isNew
    /// flags it as new.
    /// </summary>
    public class CustomerFoodItem
    {
        public int id;
        public int level;
        public bool own;
        public bool isNew;
        public int foodType;
        public CustomerFoodItem(int id, int level, bool own, bool isNew, int foodType)
        {
            this.id = id;
            this.level = level;
            this.own = own;
            this.isNew = isNew;
            this.foodType = foodType;
        }
    }
    private List<CustomerFoodItem> recipesData = new List<CustomerFoodItem>();

    /// <summary>
    /// Scroll step for LeftBtn and RightBtn, also used in RightBtn's limit.
    /// </summary>
    private int constSpace = -750;
    private int currIndex;

    /// <summary>
    /// Per-entry term in RightBtn's scroll limit.
    /// </summary>
    private float space = -147.35f;

    public override void InitUI()
    {
        thisUICanvasType = UICanvasType.Cover;
        thisUIType = UICtrlType.GuestMenuPanel;
        base.InitUI();
        UITool.ResetBtnEvent(btnConfirm, Confirm);
        // Back plays the button sound; Confirm, Left and Right are bound without it.
        UITool.ResetBtnEvent(btnBack, delegate () {
            Back();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnLeft, LeftBtn);
        UITool.ResetBtnEvent(btnRight, RightBtn);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The as cast yields null when thisUIData is not a UIDataGuest.
        guestData = thisUIData as UIDataGuest;
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private Transform TranContent
    {
        get
        {
            return warpRecipe.content.transform;
        }
    }

    private void InitView()
    {
        UITool.SetGameObjectActive(tranMenu, true);
        UITool.SetGameObjectActive(tranRelation, false);
        // The close button stays without a handler until Confirm sets ClosePanel on it.
        UITool.ResetBtnEvent(btnColse, null);
        InitCustomer();
        InitRecipes();
    }

    private void InitCustomer()
    {
        // Random.Range with ints excludes its upper bound, so any index of chatOnShow can be
        // picked and none past the end.
        int _random = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[guestData.guestId].chatOnShow[Random.Range(0, SingleInstance<CoreStaticData>.GetInstance().CustomerDic[guestData.guestId].chatOnShow.Length)];
        UITool.SetText(txtTalk, UITool.GetChatLabel(_random));
        // Sprite names join a prefix with the id, e.g. guest 5 loads customer5.
        UITool.SetImg(imgCustomer, SingleInstance<ResourceManager>.GetInstance().GetSprite("customer" + guestData.guestId, SpriteType.Npc), true);
    }

    private void InitRecipes()
    {
        GetRecipesData();
        // The first entry starts chosen; rows read currIndex as they are bound.
        currIndex = 0;
        // Stops leftover scroll motion before resetting the position, so the list opens at its
        // start.
        warpRecipe.scrollRect.StopMovement();
        warpRecipe.content.anchoredPosition3D = Vector3.zero;
        warpRecipe.goItemPrefabName = "GuestMenuItem";
        warpRecipe.onInitializeItem = OnInitRecipe;
        warpRecipe.Init(recipesData.Count);
    }

    private void OnInitRecipe(GameObject go, int dataIndex)
    {
        GuestMenuItem _item = go.GetComponent<GuestMenuItem>();
        if (_item != null)
        {
            if (recipesData[dataIndex].foodType == 1)
            {
                int _itemID = recipesData[dataIndex].id;
                // Recipe icons and prices are arrays indexed by level - 1, so level 1 reads
                // element 0.
                _item.SetBg(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex].id].icon[recipesData[dataIndex].level - 1]);
                _item.SetBtnEnableChosen(recipesData[dataIndex].own);
                _item.SetNewFood(recipesData[dataIndex].isNew);

                // Even rows show the background and odd rows hide it, so the rows alternate.
                if ((dataIndex) % 2 == 0)
                {
                    _item.SetBGActive(true);
                }
                else
                {
                    _item.SetBGActive(false);
                }

                // The first two prop1 ids must exist in PropDic; prop2 is optional, and 0 means
                // none and leaves the third icon empty.
                string _prop1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[_itemID].prop1[0]].icon;
                string _prop2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[_itemID].prop1[1]].icon;
                string _prop3 = string.Empty;
                if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[_itemID].prop2 != 0)
                {
                    _prop3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[_itemID].prop2].icon;
                }
                if (_prop1 != string.Empty && _prop2 != string.Empty)
                {
                    _item.SetPropImageActive(true);
                    _item.SetPropImage(_prop1, _prop2, _prop3);
                }

                if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex].id].price[recipesData[dataIndex].level - 1].ToString() == string.Empty)
                {
                    UITool.SetGameObjectActive(_item.txtMenuMoney.transform.parent, false);
                }
                else
                {
                    UITool.SetGameObjectActive(_item.txtMenuMoney.transform.parent, true);
                }

                // Only owned entries show their real name and price and respond to taps; locked
                // entries show ??? and get no handler.
                if (recipesData[dataIndex].own)
                {
                    _item.SetName(UITool.GetRecipeName(recipesData[dataIndex].id, recipesData[dataIndex].level));
                    UITool.ResetBtnEvent(_item.btnThis, delegate ()
                    {
                        ChangeFood(_item, dataIndex);
                    });
                    _item.SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex].id].price[recipesData[dataIndex].level - 1] + " 元");
                }
                else
                {
                    _item.SetName("???");
                    _item.SetMenuMoney("? ? ?");
                    UITool.ResetBtnEvent(_item.btnThis, null);
                }
                _item.SetChosen(currIndex == dataIndex);
                // Rows are reused while scrolling, so currItem is taken from whichever row is
                // bound to currIndex.
                if (dataIndex == currIndex)
                {
                    currItem = _item;
                }
            }
            else if (recipesData[dataIndex].foodType == 0)
            {
                // The prop row uses a fixed background name and price text and hides the prop
                // icons.
                _item.SetBg("GoodfeelItem");
                _item.SetBtnEnableChosen(recipesData[dataIndex].own);
                _item.SetNewFood(recipesData[dataIndex].isNew);
                _item.SetName("好感度道具");
                _item.SetPropImageActive(false);
                _item.SetMenuMoney("3000 元");
                UITool.ResetBtnEvent(_item.btnThis, delegate ()
                {
                    ChangeFood(_item, dataIndex);
                });
                _item.SetChosen(currIndex == dataIndex);
                if (dataIndex == currIndex)
                {
                    currItem = _item;
                }
            }
        }
    }

    /// <summary>
    /// Order: the good-feel prop if any is owned, then new foods as owned new entries, then every
    /// owned level of owned recipes, then locked levels. E.g. with a maximum level of 3, recipe 7
    /// owned at level 2 and new food (7,2): (7,2) new, (7,1), then (7,3) locked.
    /// </summary>
    private void GetRecipesData()
    {
        recipesData.Clear();
        if (SingleInstance<PlayerBagData>.GetInstance().OwnGoodFeelProp > 0)
        {
            recipesData.Add(new CustomerFoodItem(0, 0, true, true, 0));
        }
        for (int i = 0; i < SingleInstance<CustomerData>.GetInstance().NewFood.Count; ++i)
        {
            recipesData.Add(new CustomerFoodItem(SingleInstance<CustomerData>.GetInstance().NewFood[i].id, SingleInstance<CustomerData>.GetInstance().NewFood[i].level, true, true, 1));
        }
        // 放置已经拥有的菜
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; ++i)
        {
            int _id = SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id;
            if (SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id))
            {
                for (int j = 1; j <= SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(_id).level; ++j)
                {
                    // New-food entries were added first, so owned levels already listed as new are
                    // skipped; with no new food the scan is left out.
                    if (SingleInstance<CustomerData>.GetInstance().NewFood.Count > 0)
                    {
                        if (!CantainsFood(_id, j))
                        {
                            recipesData.Add(new CustomerFoodItem(_id, j, true, false, 1));
                        }
                    }
                    else{
                        recipesData.Add(new CustomerFoodItem(_id, j, true, false, 1));
                    }
                }
            }
        }
        // 放置没拥有的菜且还没达到上一等级的菜
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; ++i)
        {
            int _id = SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id;
            if (SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id))
            {
                // Locked levels: those above the current level for owned recipes, and every level
                // up to MAX_RECIPE_LEVEL for recipes not owned.
                for (int j = 1; j <= ConstData.MAX_RECIPE_LEVEL; ++j)
                {
                    if (j > SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(_id).level)
                    {
                        recipesData.Add(new CustomerFoodItem(_id, j, false, false, 1));
                    }
                }
            } 
            else
            {
                for (int j = 1; j <= ConstData.MAX_RECIPE_LEVEL; ++j)
                {
                    recipesData.Add(new CustomerFoodItem(_id, j, false, false, 1));
                }
            }
        }
    }

    /// <summary>
    /// Linear scan for an entry with the same id and level among the entries recipesData holds so
    /// far.
    /// </summary>
    private bool CantainsFood(int id, int level)
    {
        for (int i = 0; i < recipesData.Count; ++i)
        {
            if (recipesData[i].id == id && recipesData[i].level == level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves the chosen mark from the previous row to this one and records its index for Confirm.
    /// </summary>
    private void ChangeFood(GuestMenuItem _item, int index)
    {
        if (currItem != null)
        {
            currItem.SetChosen(false);
        }
        _item.SetChosen(true);
        currItem = _item;
        currIndex = index;
    }

    private void Confirm()
    {
        UITool.SetGameObjectActive(tranMenu, false);
        // Recipe entries go through CustomerGetFood, whose return value is used as the relation
        // gain; the prop path uses a fixed gain of 100.
        if (recipesData[currIndex].foodType == 1)
        {
            bool _isSame = false;
            // _isSame selects the guest's same-food reply instead of one chosen by the gain.
            int _result = SingleInstance<CustomerDataManager>.GetInstance().CustomerGetFood(guestData.guestId, recipesData[currIndex].id, recipesData[currIndex].level, out _isSame);
            if (SingleInstance<MainMenu>.GetInstance().mainMenuCtrl != null)
                SingleInstance<MainMenu>.GetInstance().mainMenuCtrl.ClearCustomerEvent();
            if (_isSame)
            {
                UITool.SetText(txtTalk, UITool.GetChatLabel(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[guestData.guestId].SameFood));
            }
            else
            {
                UITool.SetText(txtTalk, GetChatByRelation(_result));
            }
            // Close gets its handler only now, after the reaction is shown.
            UITool.ResetBtnEvent(btnColse, ClosePanel);
            ShowReladtionEffect(_result);
        }
        else
        {
            SingleInstance<CustomerDataManager>.GetInstance().CustomerGetProp(guestData.guestId);
            UITool.SetText(txtTalk, GetChatByRelation(100));
            UITool.ResetBtnEvent(btnColse, ClosePanel);
            ShowReladtionEffect(100);
        }
    }

    /// <summary>
    /// Picks the eating line by gain: up to 20 uses ChatOnEat[0], 21 to 40 uses [1], and above 40
    /// uses [2], so the prop's 100 always gives [2].
    /// </summary>
    private string GetChatByRelation(int value)
    {
        int _chatIndex = 0;
        if (value <= 20)
        {
            _chatIndex = 0;
        }
        else if (value <= 40)
        {
            _chatIndex = 1;
        } 
        else
        {
            _chatIndex = 2;
        }
        return UITool.GetChatLabel(SingleInstance<CoreStaticData>.GetInstance().CustomerDic[guestData.guestId].ChatOnEat[_chatIndex]);
    }

    private void ShowReladtionEffect(int addRelation)
    {
        UITool.SetGameObjectActive(tranRelation, true);
        UITool.SetText(txtRelation, "+ " + addRelation.ToString());

        // The bar's start is taken as this relation minus the gain, so the value read here is
        // treated as already including addRelation.
        int _currRelation = SingleInstance<CustomerData>.GetInstance().GetCustomerState(guestData.guestId).relation;
        float _start = 0;
        float _end = 0;
        bool _changeChapter = false;
        int[] _chapter = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[guestData.guestId].chapterNeed;
        // Finds the first chapter threshold not below the current relation and measures the bar
        // within that chapter; with no such threshold, start and end stay 0.
        for (int i = 0; i < _chapter.Length; ++i)
        {
            if (_currRelation <= _chapter[i])
            {
                if (i > 0)
                {
                    // Offset from the previous threshold divided by the chapter's width. E.g.
                    // chapterNeed {100,300}, relation 150, gain 80: start (70-100)/200 = -0.15, end
                    // 50/200 = 0.25, and the gain crossed 100.
                    _start = (float)(_currRelation - addRelation - _chapter[i-1]) / ((float)(_chapter[i] - _chapter[i - 1]));
                    _end = (float)(_currRelation - _chapter[i - 1]) / ((float)(_chapter[i] - _chapter[i - 1]));
                    if (_currRelation - addRelation < _chapter[i-1])
                    {
                        _changeChapter = true;
                    }
                }
                else
                {
                    // In the first chapter the bar runs from 0. E.g. threshold 100, relation 60,
                    // gain 20: start 0.4, end 0.6.
                    _start = (float)(_currRelation - addRelation) / ((float)_chapter[i]);
                    _end = (float)_currRelation / ((float)_chapter[i]);
                }
                break;
            }
        }

        // The bar jumps to the start before tweening.
        imgBar.fillAmount = _start;

        // Without a crossing the bar fills from start to end over one second. With a crossing it
        // fills to 1, restarts at 0 and fills to end, taking half a second for each step.
        if (!_changeChapter)
        {
            imgBar.DOFillAmount(_end, 1);
        } else
        {
            if (_end > 0)
            {
                imgBar.DOFillAmount(1, 0.5f).OnComplete(() =>{
                    imgBar.fillAmount = 0;
                    imgBar.DOFillAmount(_end, 0.5f);
                });
            }
            else
            {
                imgBar.DOFillAmount(1, 1);
            }
            
        }
    }

    private void ClosePanel()
    {
        UICenter.instance.HideUI(UICtrlType.GuestMenuPanel);
    }

    /// <summary>
    /// Same as ClosePanel; the button sound is played by the handler set in InitUI.
    /// </summary>
    private void Back()
    {
        UICenter.instance.HideUI(UICtrlType.GuestMenuPanel);
    }

    private void LeftBtn()
    {
        // Moves content 750 toward 0, or snaps to 0 when the content is at -750 or nearer. E.g. x
        // -1000 goes to -250, and x -500 goes to 0.
        if (TranContent.localPosition.x < constSpace)
        {
            TranContent.DOLocalMoveX(TranContent.localPosition.x - constSpace, 0.2f);
        }
        else
        {
            TranContent.DOLocalMoveX(0, 0.2f);
        }
    }

    private void RightBtn()
    {
        // Moves 750 further while x is at or above (Count + 1) * space + 750. With 10 entries that
        // limit is -870.85, so from 0 the content goes to -750, then -1500, then stops.
        if (TranContent.localPosition.x >= recipesData.Count * space + space - constSpace)
        {
            TranContent.DOLocalMoveX(TranContent.localPosition.x + constSpace, 0.2f);
        }
    }
}
