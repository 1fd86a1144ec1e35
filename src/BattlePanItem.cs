/*
 * Runs one pan's display. The battle controller sets its icons, cooking bar and fill, and places
 * pooled ingredient and dish objects under tranTop, which ClearTopItem hands back. Only the dish
 * set last is remembered, and a drag that starts on the pan goes to it; with no dish the drag does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// A pan. Its collider takes the dragged ingredients; on top it shows pooled ingredients and the
/// dish, and a drag that starts on it moves the dish.
/// </summary>
public class BattlePanItem : MonoBehaviour, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Copied into each top item's ownerPanIndex, and passed by a dropped ingredient to its
    /// onTriggerPan.
    /// </summary>
    public int index;
    public Image imgIcon;
    public Image imgAddIcon;
    public Image imgTime;
    public Transform tranTop;
    /// <summary>
    /// Every pooled object now on top, dish included, so that ClearTopItem can return them all.
    /// </summary>
    List<BattlePanObjItem> topItems = new List<BattlePanObjItem>();
    /// <summary>
    /// The dish that receives drags; it is also held in topItems.
    /// </summary>
    BattlePanFoodItem foodItem;

    public void SetIcon(string name)
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name), false);
    }

    public void SetAddIcon(int panId)
    {
        UITool.SetImg(imgAddIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite("panAdd" + panId), false);
    }

    // The cooking bar shows only while something cooks.
    public void SetPanState(BattlePanState state)
    {
        UITool.SetGameObjectActive(imgTime, state == BattlePanState.FirstCooking || state == BattlePanState.SecondCooking);
    }

    public void SetTime(float fill)
    {
        // Unity keeps the fill amount between 0 and 1.
        imgTime.fillAmount = fill;
    }

    public void ClearTopItem()
    {
        for (int i = 0; i < topItems.Count; i++)
        {
            // Each item's own ReturnToPool hides it; an ingredient also drops its pan and callback
            // and goes back into the battle pool.
            topItems[i].ReturnToPool();
        }
        topItems.Clear();
        foodItem = null;
    }

    // Ingredients sit side by side, 60 apart, centred on the pan.
    public void SetProp(List<int> props)
    {
        for (int i = 0; i < props.Count; i++)
        {
            // belongPan stops the ingredient's Update from following touches, and the disabled
            // collider keeps it from entering pans.
            BattlePanPropItem item = SingleInstance<Battle>.GetInstance().battleCtrl.battlePool.GetObj("BattlePanPropItem").GetComponent<BattlePanPropItem>();
            item.id = props[i];
            item.belongPan = true;
            item.myCollider.enabled = false;
            item.SetIcon(SingleInstance<CoreStaticData>.GetInstance().PropDic[props[i]].icon);
            // With three ingredients i - 1 gives x = -60, 0 and 60; with two, -30 and 30; with
            // one, 0.
            AddTopItem(item, new Vector3((i - (props.Count - 1) * .5f) * 60, 0, 0));
        }
    }

    // The dish cooking with its last ingredient.
    public void SetFoodAndProp(int food1, int content2)
    {
        // Null triggers and cooking set to true, so this dish has no customer, trash or thief
        // handler.
        SetFood(food1, null, null, null, true);
        SetProp(new List<int> { content2 });
    }

    public void SetFood(int food, BattlePanFoodItem.FoodTriggerCustomer onCustomer, BattlePanFoodItem.FoodTriggerTrash onTrash, BattlePanFoodItem.FoodTriggerThief onThief, bool cooking)
    {
        foodItem = SingleInstance<Battle>.GetInstance().battleCtrl.battlePool.GetObj("BattlePanFoodItem").GetComponent<BattlePanFoodItem>();
        foodItem.id = food;
        foodItem.onCustomerTrigger = onCustomer;
        foodItem.onTrashTrigger = onTrash;
        foodItem.onThiefTrigger = onThief;
        foodItem.cooking = cooking;
        foodItem.orginPos = Vector3.zero;
        // A burnt dish (-1) has no recipe and its own picture.
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(food))
        {
            // The recipe's level picks the icon, so level 1 takes icon[0].
            foodItem.SetIcon(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(food).level - 1]);
        }
        else
        {
            foodItem.SetIcon("overCooked");
        }
        AddTopItem(foodItem, foodItem.orginPos);
    }

    void AddTopItem(BattlePanObjItem item, Vector3 pos)
    {
        item.ownerPanIndex = index;
        // Passing false keeps the pooled object's local values, which the next two lines reset.
        item.transform.SetParent(tranTop, false);
        item.transform.localScale = Vector3.one;
        item.tranThis.anchoredPosition3D = pos;
        topItems.Add(item);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The drag goes to the dish whatever the finger is over; the pan itself never moves.
        if (foodItem != null)
        {
            foodItem.OnDrag();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (foodItem != null)
        {
            foodItem.OnDragEnd();
        }
    }
}
