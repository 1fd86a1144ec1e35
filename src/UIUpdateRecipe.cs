/*
 * Drives the recipe research screen. Pans and their recipes are listed owned-first, and one recipe
 * is shown in detail with either its research cost or its research progress. From there research
 * can be started, paid to finish early, or finished early by watching an ad. InitView runs
 * GetPansData, then GetRecipesData, then InitDetailView, and each step reads the index the
 * previous one set (currPanIndex, then currRecipeIndex). currRecipeId picks the starting pan and
 * recipe; it comes from the UI data, or from the recipe under research when there is one. Progress
 * ticks, research completion and ad results arrive through callbacks registered in OnShow and
 * removed in OnHide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UIUpdateRecipe : UICtrlBase
{
    #region UI
    public Button btnBack;

    public Transform tranRecipes;
    public UIWarpContent warpRecipe;
    public Transform tranLevelUp;
    public Transform tranFullLevel;
    public Text txtGain;

    public Text txtPrice;
    public Image imgGlod;
    public Image imgDiamonds;
    public Transform tranPrice;

    public Transform tranUpdating;
    public Button btnUpdateRecipe;
    public Button btnMenu1;

    public Transform tranPointer;

    public Image imgUpdatingMask;
    public Text txtLeftTime;
    public Text txtUpdatingPrice;
    public Button btnFast1;
    public Button btnFast2;

    public List<UpdateRecipePanItem> pans = new List<UpdateRecipePanItem>();
    public List<UpdateRecipeItem2> detailRecipes = new List<UpdateRecipeItem2>();
    public Transform tranNotReady;
    public Button btnCloseNotReady;
    #endregion

    /// <summary>
    /// Recipe to select when the lists are built. Zero skips the match, leaving the first pan and
    /// first recipe of the ordered lists selected.
    /// </summary>
    private int currRecipeId;

    private UITop uiTop;

    /// <summary>
    /// Pan ids in display order, owned pans first, then the rest. Index i maps to pans[i] and to a
    /// pointer position.
    /// </summary>
    private List<int> pansData = new List<int>();
    /// <summary>
    /// Recipe ids of the selected pan, owned first. The index is the warp list's data index.
    /// </summary>
    private List<int> recipesData = new List<int>();

    private int currPanIndex;
    private int currRecipeIndex;
    /// <summary>
    /// The item that drew the selected index at its last OnInitRecipe call. SelectedRecipe clears
    /// its highlight before replacing it.
    /// </summary>
    private UpdateRecipeItem1 currRecipeItem;

    /// <summary>
    /// Recipe shown in the detail panel, taken from recipesData[currRecipeIndex]. Research, paid
    /// speed-up and ad speed-up all act on this id.
    /// </summary>
    private int detailRecipeId;

    /// <summary>
    /// Running fill coroutine, kept so InitDetailView can stop it before starting another and two
    /// never write the mask at once.
    /// </summary>
    private IEnumerator fillIE;

    public override void InitUI()
    {
        thisUIType = UICtrlType.UpdateRecipe;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();

        // Assigned after base.InitUI, so these values win over any it sets.
        showEffect = 0;
        hideEffect = 0;

        UITool.ResetBtnEvent(btnBack, () => { Back(); SoundManager.GetInstance().PlayBtnSound(); });

        UITool.ResetBtnEvent(btnUpdateRecipe, () => { StartUpdateRecipe(); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnFast1, () => { UpdateFast(1); SoundManager.GetInstance().PlayBtnSound(); });
        UITool.ResetBtnEvent(btnFast2, () => { UpdateFast(2); SoundManager.GetInstance().PlayBtnSound(); });

        UITool.ResetBtnEvent(btnCloseNotReady, () =>
        {
            UITool.SetGameObjectActive(tranNotReady, false);
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        // The ad callback is registered only while this view is shown; OnHide removes it.
        SingleInstance<AdDataManager>.GetInstance().SetOnWatchResult(OnAdResult, true);

        if (thisUIData != null)
        {
            currRecipeId = (thisUIData as UIDataUpdateRecipe).id;
        }

        // A recipe under research overrides the requested one, so the screen opens on the research
        // in progress.
        if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe != 0)
        {
            currRecipeId = SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe;
        }

        // OnUpdating receives the seconds left on each tick. OnUpdateComplete receives the
        // finished recipe id and rebuilds the view.
        SingleInstance<PlayerBagDataManager>.GetInstance().SetOnUpdateRecipe(true, OnUpdating);
        SingleInstance<PlayerBagDataManager>.GetInstance().SetOnUpdateRecipeOver(true, OnUpdateComplete);

        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<AdDataManager>.GetInstance().SetOnWatchResult(OnAdResult, false);
        SingleInstance<PlayerBagDataManager>.GetInstance().SetOnUpdateRecipe(false, OnUpdating);
        SingleInstance<PlayerBagDataManager>.GetInstance().SetOnUpdateRecipeOver(false, OnUpdateComplete);
        UIMainMenu uiMainMenu= UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
        // Cleared so that a later show with no data and no research in progress starts from the
        // first pan and recipe.
        currRecipeId = 0;
        if (uiMainMenu != null)
        {
            // Runs after this view has removed viewed recipes from NewRecipeStudy.
            uiMainMenu.CheckNew();
        }
    }

    private UITop uiTopCtrl
    {
        get
        {
            // Looks the Top UI up lazily and caches it; while it is not found, every access looks
            // again.
            if (uiTop == null)
            {
                UICtrlBase ui = UICenter.instance.GetUI(UICtrlType.Top);
                if (ui != null)
                {
                    uiTop =  ui as UITop;
                }
            }
            return uiTop;
        }
    }

    private void Back()
    {
        UICenter.instance.HideUI(thisUIType);
    }

    private void InitView()
    {
        UITool.SetGameObjectActive(tranNotReady, false);
        CheckShowNewRecipe();

        // Order matters. InitPans sets pansData and currPanIndex, which InitRecipes reads;
        // InitRecipes sets recipesData and currRecipeIndex, which InitDetailView reads.
        InitPans();
        InitRecipes();
        InitDetailView();
    }

    #region Pan

    private void GetPansData()
    {
        // Owned pans come first, in PanDic key order, and currPanIndex follows the pan of
        // currRecipeId. For example, keys 1,2,3,4 with pans 2 and 4 owned give [2,4,1,3], and a
        // recipe on pan 4 sets currPanIndex to 1. If that recipe's pan is not owned, the index
        // stays 0.
        currPanIndex = 0;
        int index = 0;
        pansData.Clear();
        
        foreach(int id in SingleInstance<CoreStaticData>.GetInstance().PanDic.Keys)
        {
            if (SingleInstance<PlayerBagData>.GetInstance().OwnPan.Contains(id))
            {
                pansData.Add(id);
                if (currRecipeId != 0)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[currRecipeId].pan == id)
                    {
                        currPanIndex = index;
                    }
                }
                index++;
            }
        }

        // The second pass appends the pans not owned, after every owned one.
        foreach (int id in SingleInstance<CoreStaticData>.GetInstance().PanDic.Keys)
        {
            if (!pansData.Contains(id))
            {
                pansData.Add(id);
            }
        }
    }

    private void InitPans()
    {
        GetPansData();
        // pans must hold at least as many items as PanDic has entries, since each entry indexes
        // pans[i].
        for (int i = 0; i < pansData.Count; i++)
        {
            if (SingleInstance<PlayerBagData>.GetInstance().OwnPan.Contains(pansData[i]))
            {
                // dex is a per-iteration copy, so each click handler keeps its own index.
                int dex = i;
                if (dex == currPanIndex)
                {
                    pans[dex].SetIsOwnPan(SingleInstance<CoreStaticData>.GetInstance().PanDic[pansData[dex]].icon + "_selected", true);
                    PointerMove(currPanIndex);
                }
                else
                {
                    pans[dex].SetIsOwnPan(SingleInstance<CoreStaticData>.GetInstance().PanDic[pansData[dex]].icon, true);
                }
                // CheckNewPan first re-reads NewRecipeStudy, which InitDetailView trims as recipes
                // are viewed; then SelectPan switches.
                UITool.ResetBtnEvent(pans[dex].btnThis, () => { CheckNewPan(); SelectPan(dex); SoundManager.GetInstance().PlayBtnSound(); });
            }
            else
            {
                // A pan that is not owned gets the plain icon and a click that only plays the
                // sound.
                pans[i].SetIsOwnPan(SingleInstance<CoreStaticData>.GetInstance().PanDic[pansData[i]].icon, false);
                UITool.ResetBtnEvent(pans[i].btnThis, () => { SoundManager.GetInstance().PlayBtnSound(); });
            }
        }
        // Marks each owned pan that has a recipe in NewRecipeStudy; pans not owned get no marker.
        CheckNewPan();

    }

    private void CheckNewPan()
    {
        for (int i = 0; i < pansData.Count; i++)
        {
            if (SingleInstance<PlayerBagData>.GetInstance().OwnPan.Contains(pansData[i]))
            {
                pans[i].SetNew(IsNewPan(pansData[i]));
            }
            else
            {
                pans[i].SetNew(false);
            }
        }
    }

    /// <summary>
    /// True when any recipe id in NewRecipeStudy belongs to this pan. Every id there must be a
    /// RecipesDic key.
    /// </summary>
    private bool IsNewPan(int id)
    {
        for (int i = 0; i < SingleInstance<InspectData>.GetInstance().NewRecipeStudy.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[
                SingleInstance<InspectData>.GetInstance().NewRecipeStudy[i]]
                .pan == id)
            {
                return true;
            }
        }
        return false;
    }

    private void SelectPan(int index)
    {
        // Pan switching is ignored while any recipe is under research, which keeps the view on the
        // pan chosen at show time.
        if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe != 0) return;
        // Reselecting the current pan does nothing, so the lists are not rebuilt.
        if (index == currPanIndex) return;

        // The old pan loses the _selected icon variant before the index moves, and the new pan
        // gains it.
        pans[currPanIndex].SetIcon(SingleInstance<CoreStaticData>.GetInstance().PanDic[pansData[currPanIndex]].icon);
        currPanIndex = index;
        pans[currPanIndex].SetIcon(SingleInstance<CoreStaticData>.GetInstance().PanDic[pansData[currPanIndex]].icon + "_selected");

        // currRecipeId is unchanged, so the new pan's list selects that recipe if it owns it;
        // otherwise it selects its first recipe.
        InitRecipes();
        InitDetailView();

        PointerMove(currPanIndex);
    }

    private void PointerMove(int index)
    {
        // Fixed pointer positions for the first four pans; any other index leaves the pointer
        // where it is.
        switch (index)
        {
            case 0:
                tranPointer.localPosition = new Vector3(-363, -174, 0);
                break;
            case 1:
                tranPointer.localPosition = new Vector3(-97, -174, 0);
                break;
            case 2:
                tranPointer.localPosition = new Vector3(160, -174, 0);
                break;
            case 3:
                tranPointer.localPosition = new Vector3(427, -125, 0);
                break;
            default:
                break;
        }
    }

    #endregion

    #region Recipes
    private void GetRecipesData()
    {
        // Uses the same owned-first ordering as the pans, limited to the selected pan and kept in
        // RecipesList order. For example, pan recipes 11,12,13 with 11 and 13 owned give
        // [11,13,12], and currRecipeId 13 sets currRecipeIndex to 1. Only owned recipes are
        // matched, so an unowned currRecipeId leaves the index at 0.
        currRecipeIndex = 0;
        recipesData.Clear();

        int index = 0;
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].pan == pansData[currPanIndex] && SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id))
            {
                recipesData.Add(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id);
                
                if (currRecipeId != 0)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id == currRecipeId)
                    {
                        currRecipeIndex =index;
                    }
                }
                index++;
            }
        }

        // Appends the pan's recipes that are not yet owned.
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].pan == pansData[currPanIndex] && !recipesData.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id))
            {
                recipesData.Add(SingleInstance<CoreStaticData>.GetInstance().RecipesList[i].id);
            }
        }
    }

    private void InitRecipes()
    {
        GetRecipesData();

        // Stops scroll inertia and puts the content back at zero before the rebuild, so the offset
        // below is applied from the start.
        warpRecipe.scrollRect.StopMovement();
        warpRecipe.content.anchoredPosition3D = Vector3.zero;
        warpRecipe.goItemPrefabName = "UpdateRecipeItem1";
        warpRecipe.onInitializeItem = OnInitRecipe;

        warpRecipe.Init(recipesData.Count);

        if (currRecipeIndex > 5)
        {
            // For a selection past index 5, the content is tweened to X = (index − 5) × (cellWidth
            // + cellWidthSpace). For example, index 8 with cellWidth 200 and spacing 20 gives 3 ×
            // 220 = 660, reached over 0.1 s.
            warpRecipe.content.DOAnchorPosX((currRecipeIndex - 5) * (warpRecipe.cellWidth + warpRecipe.cellWidthSpace), 0.1f);
        }
    }

    private void OnInitRecipe(GameObject go, int dataIndex)
    {
        // The warp list calls this for each cell it fills. Cells are reused, so every visual state
        // is set on every call.
        UpdateRecipeItem1 item = go.GetComponent<UpdateRecipeItem1>();
        if (item != null)
        {
            int id = recipesData[dataIndex];
            // currRecipeItem tracks whichever cell last drew the selected index.
            if (currRecipeIndex == dataIndex)
            {
                item.SetSelected(true);
                currRecipeItem = item;
            }
            else
            {
                item.SetSelected(false);
            }
            item.SetNew(SingleInstance<InspectData>.GetInstance().NewRecipeStudy.Contains(recipesData[dataIndex]));

            if (SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(recipesData[dataIndex]))
            {
                // Icon, name and price use the recipe's current level, with arrays indexed by
                // level − 1, so level 1 reads entry 0.
                item.SetIsOwn(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex]].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recipesData[dataIndex]).level - 1], UITool.GetRecipeName(recipesData[dataIndex],SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recipesData[dataIndex]).level), true);
                UITool.ResetBtnEvent(item.btnThis, () => { SelectedRecipe(dataIndex, item); item.SetNew(false); SoundManager.GetInstance().PlayBtnSound(); });

                item.SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex]].price[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recipesData[dataIndex]).level - 1] + " 元");
            }
            else
            {
                UITool.ResetBtnEvent(item.btnThis,()=> { SoundManager.GetInstance().PlayBtnSound(); });
                // A recipe that is not owned still reads the icon at its state's level, but shows
                // no name and a hidden price.
                item.SetIsOwn(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recipesData[dataIndex]].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recipesData[dataIndex]).level - 1], string.Empty, false);
                item.SetMenuMoney("? ? ?");
            }

            // Even data indexes get the background, which alternates the rows.
            if (dataIndex % 2 == 0)
            {
                item.SetBGActive(true);
            }
            else
            {
                item.SetBGActive(false);
            }

            // prop1 must hold at least two prop ids. prop2 is optional, and 0 leaves the third
            // icon empty.
            string icon1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
            string icon2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
            string icon3 = string.Empty;
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
            {
                icon3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
            }

            item.SetPropImage(icon1, icon2, icon3);
        }
    }

    private void SelectedRecipe(int index, UpdateRecipeItem1 item )
    {
        // Clicking the already selected recipe does nothing. Unlike SelectPan, this is not blocked
        // while a research is in progress.
        if (index == currRecipeIndex) return;

        if (currRecipeItem != null)
        {
            currRecipeItem.SetSelected(false);
        }

        currRecipeIndex = index;
        currRecipeItem = item;
        currRecipeItem.SetSelected(true);

        InitDetailView();
    }

    #endregion

    #region Dertail
    private void InitDetailView()
    {
        // Viewing a recipe removes it from NewRecipeStudy, which clears its cell's and its pan's
        // new markers the next time they are drawn.
        detailRecipeId = recipesData[currRecipeIndex];
        SingleInstance<InspectData>.GetInstance().RemoveRecipeStudy(detailRecipeId);
        int level = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level;

        // At the top level only the current icon is shown, centred. Below the top level the
        // current and next-level icons sit side by side, with the first moved to x −250.
        if (level >= ConstData.MAX_RECIPE_LEVEL)
        {
            // 满级
            UITool.SetGameObjectActive(tranFullLevel, true);
            UITool.SetGameObjectActive(tranLevelUp, false);

            UITool.SetGameObjectActive(detailRecipes[1], false);
            (detailRecipes[0].transform as RectTransform).anchoredPosition3D = Vector3.zero;

            UITool.SetGameObjectActive(tranRecipes, true);
            UpdateDetailRecipe(true);
        }
        else
        {   
            UITool.SetGameObjectActive(tranFullLevel, false);
            UITool.SetGameObjectActive(tranLevelUp, true);
            UITool.SetGameObjectActive(detailRecipes[1], true);
            (detailRecipes[0].transform as RectTransform).anchoredPosition3D = new Vector3(-250, 0, 0);

            // While this recipe is under research, the price panel and the recipe list are
            // replaced by the progress panel.
            if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).isUpdating)
            {
                UITool.SetGameObjectActive(tranPrice, false);
                UITool.SetGameObjectActive(tranUpdating, true);
                UITool.SetGameObjectActive(tranRecipes, false);

                // Draws the countdown immediately instead of waiting for the next tick.
                OnUpdating(SingleInstance<PlayerBagDataManager>.GetInstance().updateRexipeLeftTime);

                if (fillIE != null)
                {
                    StopCoroutine(fillIE);
                }
                // The mask starts at seconds left ÷ the researched recipe's needed time; for
                // example, 30 s left of 60 s gives a fill of 0.5.
                fillIE = FillAmountEffect(SingleInstance<PlayerBagDataManager>.GetInstance().updateRexipeLeftTime, SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe).updateNeedTime);
                StartCoroutine(fillIE);

                // The ad speed-up is offered once per day. Once MarkFastAdDay falls on today,
                // btnFast2 hides and btnFast1 moves to x 0; otherwise btnFast1 sits at x −180.
                if (TimeTool.IsSameDay(SingleInstance<AdData>.GetInstance().MarkFastAdDay, SingleInstance<CoreData>.GetInstance().CurrNetTime))
                {
                    UITool.SetGameObjectActive(btnFast2, false);
                    (btnFast1.transform as RectTransform).anchoredPosition3D = new Vector3(0, -230, 0);
                }
                else
                {
                    UITool.SetGameObjectActive(btnFast2, true);
                    (btnFast1.transform as RectTransform).anchoredPosition3D = new Vector3(-180, -230, 0);
                }
                
            }
            else
            {
                UITool.SetGameObjectActive(tranPrice, true);
                UITool.SetGameObjectActive(tranUpdating, false);
                UITool.SetGameObjectActive(tranRecipes, true);

                UITool.SetImg(imgGlod, SingleInstance<ResourceManager>.GetInstance().GetSprite(UITool.GetMoneyImg(RewardType.Cash), SpriteType.Common));
                UITool.SetImg(imgDiamonds, SingleInstance<ResourceManager>.GetInstance().GetSprite(UITool.GetMoneyImg(RewardType.Coin), SpriteType.Common));

                // The costs of reaching the next level sit at index level − 1; updateCash is shown
                // first, then updateCoin.
                UITool.SetText(txtPrice, "      " + SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].updateCash[level - 1]
                                           + "         " + SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].updateCoin[level - 1] +  "   " + "研发");

                // The gain is the price step to the next level. For example, price [10, 15, 22] at
                // level 2 shows 22 − 15 = 7.
                UITool.SetText(txtGain, "售价+" + (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].price[level] - SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].price[level-1]));
            }

            UpdateDetailRecipe(false);
        }

    }

    #endregion

    #region Update
    private void StartUpdateRecipe()
    {
        // There is nothing to research at the top level.
        if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level >= ConstData.MAX_RECIPE_LEVEL) return;

        // Costs are read at index level − 1, matching the figures InitDetailView displays.
        int needCoin = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].updateCoin[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level - 1];
        int needCash = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].updateCash[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level - 1];

        // 检测研究经费
        if (SingleInstance<PlayerData>.GetInstance().Coin < needCoin 
            || SingleInstance<PlayerData>.GetInstance().Cash < needCash)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "研发所需的经费不足哦");
            return;
        }

        // Both currencies are checked before either is spent, so a shortfall never takes a partial
        // payment; a research that is refused takes nothing.
        if (!SingleInstance<PlayerBagDataManager>.GetInstance().StartUpdateRecipe(detailRecipeId)) return;
        SingleInstance<PlayerDataManager>.GetInstance().UseCoin(needCoin);
        SingleInstance<PlayerDataManager>.GetInstance().UseCash(needCash);

        // Redraws the detail panel from the recipe state the manager has just changed.
        InitDetailView();

    }

    private void UpdateFast(int type)
    {
        // 钻石加速
        if (type == 1)
        {
            // The speed-up applies only while some recipe is under research.
            if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe == 0) return;

            if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide)
            {
                // During the guide the speed-up is free and needs no confirmation; UseCash is
                // still called, with 0.
                SingleInstance<PlayerDataManager>.GetInstance().UseCash(0);
                SingleInstance<PlayerBagDataManager>.GetInstance().RecipeUpdateFast(detailRecipeId);
            }
            else
            {
                if (SingleInstance<PlayerData>.GetInstance().Cash < SingleInstance<PlayerBagDataManager>.GetInstance().UpdateFastPrice)
                {
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "钻石不足");
                }
                else
                {
                    // The price is read again inside the confirm callback, so the amount charged
                    // is UpdateFastPrice at the moment the player confirms.
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "是否花费" + SingleInstance<PlayerBagDataManager>.GetInstance().UpdateFastPrice + "钻石加快研发进度？", () =>
                    {
                        SingleInstance<PlayerDataManager>.GetInstance().UseCash(SingleInstance<PlayerBagDataManager>.GetInstance().UpdateFastPrice);
                        SingleInstance<PlayerBagDataManager>.GetInstance().RecipeUpdateFast(detailRecipeId);
                    }, null);
                }
            }
        }
        // 广告加速
        else
        {
            if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe == 0) return;

            // The outcome arrives in OnAdResult, registered in OnShow.
            SingleInstance<AdDataManager>.GetInstance().WatchAd();
        }
    }

    private void OnAdResult(bool result)
    {
        if (result)
        {
            // Recording today makes InitDetailView hide the ad button for the rest of the day.
            SingleInstance<AdData>.GetInstance().SetFastAdDay(SingleInstance<CoreData>.GetInstance().CurrNetTime);
            SingleInstance<PlayerBagDataManager>.GetInstance().RecipeUpdateFast(detailRecipeId);
        }
        else
        {
            // A false result shows the not-ready panel, which btnCloseNotReady closes.
            UITool.SetGameObjectActive(tranNotReady, true);
        }
    }

    /// <summary>
    /// Both branches show the current-level icon in detailRecipes[0]. Below the top level,
    /// detailRecipes[1] shows the next level's icon (index level) with the flag false, so icon must
    /// hold MAX_RECIPE_LEVEL entries.
    /// </summary>
    private void UpdateDetailRecipe(bool isTopLevel)
    {
        if (isTopLevel)
        {
            detailRecipes[0].SetIcon(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level - 1], true);
        }
        else
        {
            detailRecipes[0].SetIcon(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level - 1], true);
            detailRecipes[1].SetIcon(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[detailRecipeId].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(detailRecipeId).level], false);
        }
    }

    private void OnUpdating(int sec)
    {
        // Called on each tick by the manager with the seconds left, and also directly by
        // InitDetailView.
        UITool.SetText(txtLeftTime, "菜谱研发中 " + UITool.GetHourTimeToString(sec));
        UITool.SetText(txtUpdatingPrice, SingleInstance<PlayerBagDataManager>.GetInstance().UpdateFastPrice + " 加速");
    }

    private IEnumerator FillAmountEffect(float sec, float max)
    {
        // A countdown already at zero leaves the mask untouched.
        if (sec <= 0)
            yield break;

        while (sec > 0)
        {
            // Counts down on unscaled time, so Time.timeScale does not slow the fill. The loop
            // ends before the fill reaches 0, leaving the last positive value.
            imgUpdatingMask.fillAmount = sec / max;
            sec -= Time.unscaledDeltaTime;

            // Any non-null yield resumes on the next frame; the yielded value is not used as a
            // delay.
            yield return Time.unscaledDeltaTime;
        }
    }

    private void OnUpdateComplete(int id)
    {
        // Selecting the finished recipe and rebuilding the whole view lands both lists on it and
        // shows its new level.
        currRecipeId = id;
        InitView();
    }

    #endregion

    /// <summary>
    /// 检测刚解锁的菜谱
    /// </summary>
    private void CheckShowNewRecipe()
    {
        // A recipe unlocked by a level opens the reward view once; clearing the mark afterwards
        // keeps it from showing again on the next InitView.
        int id = SingleInstance<InspectData>.GetInstance().NewLevelRcipe;
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(id))
        {
            UICenter.instance.ShowUIWithData(UICtrlType.Reward,new UIDataReward(id));
            SingleInstance<InspectData>.GetInstance().SetNewLevelRecipe(0);
        }
    }

}
