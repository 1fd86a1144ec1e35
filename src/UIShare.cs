/// <summary>
/// 分享
/// </summary>
using UnityEngine;
using UnityEngine.UI;

public class UIShare : UICtrlBase
{
    /// <summary>
    /// Assigned in OnShow; InitRecipe and StartShare read its id and level.
    /// </summary>
    private UIDataShare shareData;
    public Button btnClose;
    public Transform tranRecipe;
    public IllustartionsMenuInfo recipeCtrl;
    /// <summary>
    /// Starts true. CountDownCanClose sets it to false for 2.5 seconds after the recipe is shown,
    /// and during that time Close does nothing.
    /// </summary>
    private bool canClose = true;
    public override void InitUI()
    {
        thisUIType = UICtrlType.Share;
        thisUICanvasType = UICanvasType.Top;
        base.InitUI();
        //按钮事件
        UITool.ResetBtnEvent(btnClose, Close);     
    }

    public override void OnShow()
    {
        base.OnShow();
        // Paired with the false call in OnHide, so OnShareResult is registered only while the
        // panel is shown.
        SingleInstance<ShareSDKManager>.GetInstance().SetOnShareResultEvent(true, OnShareResult);
        // Must be assigned before InitRecipe, which reads shareData.id.
        shareData = thisUIData as UIDataShare;
        InitRecipe();
    }
    //隐藏界面后，关闭东西
    public override void OnHide()
    {
        base.OnHide();
        SingleInstance<ShareSDKManager>.GetInstance().SetOnShareResultEvent(false, OnShareResult);
    }
    void Close()
    {
        if (canClose)
        {
            UICenter.instance.HideUI(thisUIType);
        }
    }

    void StartShare()
    {
        // Shares a screenshot tagged ShareFrom.Recipe together with the shown recipe's id and
        // level.
        SingleInstance<ShareSDKManager>.GetInstance().ShareShotScreen(ShareFrom.Recipe, shareData.id, shareData.level);
    }

    void OnShareResult(bool success)
    {
        // Hides the panel whether the share succeeded or failed, and ignores the canClose lock.
        UICenter.instance.HideUI(thisUIType);
    }
    /// <summary>
    /// 倒计时显示
    /// </summary>
    void CountDownCanClose()
    {
        canClose = false;
        // Invoke looks the method up by name, so renaming SetCanClose would stop the lock from
        // ever being released.
        Invoke("SetCanClose", 2.5f);
    }
    void SetCanClose()
    {
        canClose = true;
    }
    void InitRecipe()
    {
        int recId = shareData.id;

        int index = 0;
        string levelStr = string.Empty;

        // The player's recipe level selects an index into the per-level arrays: 1 gives 0 (初级), 2
        // gives 1 (中级) and 3 gives 2 (高级). Any other level keeps index 0 and an empty suffix.
        if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recId).level == 1)
        {
            index = 0;
            levelStr = "初级";
        }
        else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recId).level == 2)
        {
            index = 1;
            levelStr = "中级";
        }
        else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(recId).level == 3)
        {
            index = 2;
            levelStr = "高级";
        }
        // For level 2, for example, the shown name is the recipe name followed by "中级".
        recipeCtrl.SetMenuName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].name + levelStr);
        recipeCtrl.SetIma(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].icon[index]);
        // The description id for this level is looked up in DescDic, and a fixed placeholder text
        // is shown when it is absent.
        if (SingleInstance<CoreStaticData>.GetInstance().DescDic.ContainsKey(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].desc[index]))
        {
            recipeCtrl.SetMenuInfo(SingleInstance<CoreStaticData>.GetInstance().DescDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].desc[index]].desc);
        }
        else
        {
            recipeCtrl.SetMenuInfo("该菜品暂无简介，敬请期待！");
        }       
        recipeCtrl.SetPrice(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].price[index].ToString());
        recipeCtrl.SetStarLevel(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].quality[index]);
        // The pan icon and the first two prop icons are always looked up, so prop1 needs at least
        // two entries.
        string panIm = SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].pan].icon;
        string oneIm = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].prop1[0]].icon;
        string twoIm = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].prop1[1]].icon;
        string threeIm = string.Empty;
        // A prop2 of zero means no second prop: the third icon stays empty and the second
        // cook time is passed as 0.
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].prop2 != 0)
        {
            threeIm = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].prop2].icon;
            recipeCtrl.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].needTime[index], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].needTime2[index]);
        }
        else
        {
            recipeCtrl.SetMakeTime(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[recId].needTime[index], 0);
        }

        recipeCtrl.SetPropImage(panIm, oneIm, twoIm, threeIm);
        // The close lock and the share timer start together, after every recipe field has been
        // set. The share starts 0.5 s later and the lock lasts 2.5 s.
        CountDownCanClose();
        Invoke("StartShare",0.5f);
    }
 
}
