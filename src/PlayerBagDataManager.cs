/*
 * Manages the player's owned recipes, pans and battle items, plus a single recipe research timer,
 * storing data in PlayerBagData and reading recipe tables from CoreStaticData. Research goes
 * through StartUpdateRecipe to CheckRecipeUpdate, which either completes at once through
 * UpdateRecipeComplete or starts an IEManager countdown. The countdown's ticks reach subscribers
 * through OnUpdateRecipe, and its end calls UpdateRecipeComplete. RecipeUpdateFast zeroes the
 * needed time and checks again. The countdown handle updateRecipeIE is shared state: every restart
 * stops the old countdown first, losing app focus stops it, and regaining focus recomputes it from
 * the network time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlayerBagDataManager : SingleInstance<PlayerBagDataManager>
{
    //当前研发菜谱剩余时间
    public int updateRexipeLeftTime = 0;

    //研发时间改变时触发
    private IntValueChangeEvent onUpdateRecipe;
    public delegate void RecipeUpdateOverEvent(int id);
    /// <summary>
    /// Invoked with the recipe id each time UpdateRecipeComplete runs; listeners are managed
    /// through SetOnUpdateRecipeOver.
    /// </summary>
    private RecipeUpdateOverEvent onUpdateRecipeOver;

    //研发菜谱倒计时协程
    private IEnumerator updateRecipeIE;

    public override void OnInstance()
    {
        base.OnInstance();

        // Registers OnFocusCheck with AppManager, so the research countdown stops and restarts
        // with app focus.
        SingleInstance<AppManager>.GetInstance().SetOnFocus(OnFocusCheck, true);
    }

    //获得解锁的推理值种类
    public List<int> GetUnlockProp()
    {
        // Collects distinct prop ids across owned recipes: every prop1 entry, plus prop2 when it
        // is nonzero. It stops early once it has found as many as PropDic holds, a check made at
        // the start of each recipe.
        List<int> listResult = new List<int>();
        for (int i = 0; i < SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Count; i++)
        {
            if (listResult.Count >= SingleInstance<CoreStaticData>.GetInstance().PropDic.Count)
            {
                return listResult;
            }

            for (int j = 0; j < SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop1.Length; j++)
            {
                if (!listResult.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop1[j]))
                {
                    listResult.Add(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop1[j]);
                }
            }
            //判断第二主推理值是否为空
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop2 != 0)
            {
                if (!listResult.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop2))
                {
                    listResult.Add(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop2);
                }
            }
        }

        return listResult;
    }
    //检测第二锅是否可以使用
    public bool UnlockSecCooking()
    {
        // True as soon as one owned recipe has a nonzero prop2; false when no recipes are owned.
        for (int i = 0; i < SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].prop2 != 0)
            {
                return true;
            }
        }
        return false;
    }

    //当前研发消耗的精华
    public int UpdateFastPrice
    {
        get
        {
            // Zero when nothing is being researched, or when the current recipe is not flagged as
            // updating.
            if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe == 0)
            {
                return 0;
            }
            else
            {
                RecipesState state = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe);
                if (!state.isUpdating)
                {
                    return 0;
                }
                int leftTime = state.updateNeedTime - (int)TimeTool.TimeDelSec(state.updateBeginTime, SingleInstance<CoreData>.GetInstance().CurrNetTime);
                // The price is one per started 300 seconds remaining, rounded up: 601 seconds left
                // gives 2 plus 1, so 3, while exactly 600 gives 2.
                int price = leftTime / 300;
                if ((leftTime % 300) > 0)
                {
                    price++;
                }
                return price;
            }
        }
    }

    //获得新菜谱时
    public void GetRecipe(int id)
    {
        // Recipes already owned are ignored, so the new-recipe markers in InspectData are set only
        // when a recipe is first gained.
        if (SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Contains(id))
        {
            return;
        }

        SingleInstance<PlayerBagData>.GetInstance().AddRecipe(id);
        SingleInstance<InspectData>.GetInstance().AddNewRecipe(id);
        SingleInstance<InspectData>.GetInstance().AddNewRecipeStudy(id);
    }

    //研发菜谱
    public bool StartUpdateRecipe(int id)
    {
        // Only one recipe can be researched at a time. Each refusal shows a warning and returns
        // false without changing any state.
        if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe != 0)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "已有菜谱正在研发，请等待研发完毕");
            return false;
        }
        RecipesState currState = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id);
        if (currState.level >= ConstData.MAX_RECIPE_LEVEL)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "菜谱已研发至最高级");
            return false;
        }
        if (currState.isUpdating)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("菜谱研发", "菜谱正在研发");
            return false;
        }

        // The needed time is the updateTime entry for the current level, counted from one, in
        // minutes, converted to seconds. Example: level 2 with updateTime[1] = 30 needs 1800
        // seconds. The begin time is the current network time.
        int needTime = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].updateTime[currState.level - 1] * 60;
        SingleInstance<PlayerBagData>.GetInstance().SetRecipesState(
            id,
            currState.level,
            true,
            needTime,
            SingleInstance<CoreData>.GetInstance().CurrNetTime);
        // CheckRecipeUpdate then starts the countdown for whatever PlayerBagData reports as the
        // current recipe.
        CheckRecipeUpdate();
        return true;
    }
    //加速研发菜谱
    public void RecipeUpdateFast(int id)
    {
        RecipesState currState = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id);
        // Recipes that are not updating are ignored. Setting the needed time to 0 while keeping
        // the begin time makes CheckRecipeUpdate see the research as finished and complete it at
        // once.
        if (!currState.isUpdating)
        {
            return;
        }
        SingleInstance<PlayerBagData>.GetInstance().SetRecipesState(
            id,
            currState.level,
            true,
            0,
            currState.updateBeginTime);
        CheckRecipeUpdate();
    }
    //菜谱研发完成
    public void UpdateRecipeComplete(int id)
    {
        RecipesState currState = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id);
        // Raises the level by one and clears the updating flag and the needed time, keeping the
        // begin time.
        SingleInstance<PlayerBagData>.GetInstance().SetRecipesState(
            id,
            (currState.level + 1),
            false,
            0,
            currState.updateBeginTime);

        if (onUpdateRecipeOver != null)
        {
            onUpdateRecipeOver(id);
        }
        //判断是否在研发页面中，如果是直接显示奖励，不是则记录新研发完成的菜谱
        UIUpdateRecipe updateRecipeUI = UICenter.instance.GetUI<UIUpdateRecipe>(UICtrlType.UpdateRecipe);
        if (updateRecipeUI != null && updateRecipeUI.isShow)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(id));
        }
        else
        {
            SingleInstance<InspectData>.GetInstance().SetNewLevelRecipe(id);
        }
    }

    //检测研发菜谱任务
    public void CheckRecipeUpdate()
    {
        // Any running countdown is stopped first, so repeated calls never leave two countdowns
        // from this manager.
        if (updateRecipeIE != null)
        {
            Singleton<IEManager>.Instance.StopIE(updateRecipeIE);
            updateRecipeIE = null;
        }
        if (SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe == 0)
        {
            return;
        }
        RecipesState state = SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(SingleInstance<PlayerBagData>.GetInstance().CurrUpdatingRecipe);

        // Elapsed time is measured from the stored begin time to the current network time, so time
        // that passes while the app is unfocused or closed counts. If the need is already met, the
        // research completes immediately.
        int useTime = (int)TimeTool.TimeDelSec(state.updateBeginTime, SingleInstance<CoreData>.GetInstance().CurrNetTime);
        if (useTime >= state.updateNeedTime)
        {
            UpdateRecipeComplete(state.id);
        }
        else
        {
            // Otherwise the remainder is counted down: a need of 1800 with 1200 elapsed leaves
            // 600. Each tick goes to OnUpdateRecipe, and the end calls UpdateRecipeComplete with
            // the id captured here.
            updateRexipeLeftTime = state.updateNeedTime - useTime;
            Singleton<IEManager>.Instance.StartTimeDown(updateRexipeLeftTime, OnUpdateRecipe, out updateRecipeIE, () =>
            {
                UpdateRecipeComplete(state.id);
            });
        }
    }

    /// <summary>
    /// Adds or removes a listener for countdown ticks; completion listeners below use the same
    /// pattern.
    /// </summary>
    public void SetOnUpdateRecipe(bool isAdd, IntValueChangeEvent action)
    {
        if (isAdd)
        {
            onUpdateRecipe += action;
        }
        else
        {
            onUpdateRecipe -= action;
        }
    }
    public void SetOnUpdateRecipeOver(bool isAdd, RecipeUpdateOverEvent action)
    {
        if (isAdd)
        {
            onUpdateRecipeOver += action;
        }
        else
        {
            onUpdateRecipeOver -= action;
        }
    }

    /// <summary>
    /// Tick handler: stores the remaining seconds so readers of updateRexipeLeftTime stay current,
    /// then forwards them to listeners.
    /// </summary>
    private void OnUpdateRecipe(int sec)
    {
        updateRexipeLeftTime = sec;
        if (onUpdateRecipe != null)
        {
            onUpdateRecipe(updateRexipeLeftTime);
        }
    }

    public void GetPan(int panId)
    {
        // Pans that are already owned are not added again.
        if (!SingleInstance<PlayerBagData>.GetInstance().OwnPan.Contains(panId))
        {
            SingleInstance<PlayerBagData>.GetInstance().AddPan(panId);
        }
    }

    /// <summary>
    /// Passes through to PlayerBagData; StartGame calls UseBattleItem once for each carried item.
    /// </summary>
    public void GetBattleItem(int id)
    {
        SingleInstance<PlayerBagData>.GetInstance().AddBattleItem(id);
    }
    public void UseBattleItem(int id)
    {
        SingleInstance<PlayerBagData>.GetInstance().RemoveBattleItem(id);
    }

    public void AddGoodFeelProp(int num)
    {
        SingleInstance<PlayerBagData>.GetInstance().AddGoodFeelProp(num);
    }
    public void UseGoodFeelProp(int num)
    {
        SingleInstance<PlayerBagData>.GetInstance().UseGoodFeelProp(num);
    }

    /// <summary>
    /// Losing focus stops the countdown without touching saved state. Regaining focus recomputes
    /// from the network time, which may complete the research right away.
    /// </summary>
    private void OnFocusCheck(bool focus)
    {
        if (focus)
        {
            CheckRecipeUpdate();
        }
        else
        {
            if (updateRecipeIE != null)
            {
                Singleton<IEManager>.Instance.StopIE(updateRecipeIE);
                updateRecipeIE = null;
            }
        }
    }
}
