/*
 * Persisted bag contents: int lists for owned pans, recipes and battle items, per-recipe upgrade
 * state in RecipesState entries, and two ints.
 */
using System;
using System.Collections.Generic;

public class PlayerBagInfo : LocalDataBase
{
    public int currUpdatingRecipe;
    public int ownGoodFeelProp;
    public List<int> ownPan = new List<int>();                  //拥有锅具
    public List<int> ownRecipes = new List<int>();              //拥有菜谱
    public List<RecipesState> recipesState = new List<RecipesState>();    //菜谱状态
    public List<int> ownBattleItem = new List<int>();           //拥有值班武器
}

public class RecipesState
{
    public int id;
    public int level;
    public bool isUpdating;
    public int updateNeedTime;
    public DateTime updateBeginTime;

    /// <summary>
    /// A new recipe starts at level 1 unless given, not upgrading, with updateBeginTime left at
    /// DateTime.MinValue.
    /// </summary>
    public RecipesState(int id, int level = 1)
    {
        this.id = id;
        this.level = level;
        this.isUpdating = false;
        this.updateNeedTime = 0;
    }

    public RecipesState()
    {
    }
}
