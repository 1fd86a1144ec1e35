/*
 * Drives the battle screen's UI from the state kept in the Battle singleton. Init draws the
 * background and sets up customer seats, pans, seasoning buttons, the thief spawner and the trash
 * bin. After that, calls from Battle update single customer or pan items by index. Dragging a
 * seasoning button spawns a pooled prop that reports back when it touches a pan. Finished food
 * items carry callbacks into this class that give food to a customer, the trash or a thief, and
 * each of these resets the pan through Battle. The file also defines the plain customer and pan
 * records, the customer seat view and the draggable food item, whose trigger contacts and drag end
 * choose which callback fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using LitJson;
using System;

/// <summary>
/// Holds the scene references for the battle view. Entry i of customerItems and of battlePanItems
/// is drawn from entry i of Battle's BattleCustomers and BattlePans lists, so those lists and these
/// must stay in the same order.
/// </summary>
public class BattleCtrl : MonoBehaviour
{
    [SerializeField]
    public List<BattleCustomerItem> customerItems = new List<BattleCustomerItem>();
    [SerializeField]
    public List<BattlePanItem> battlePanItems = new List<BattlePanItem>();
    public List<BattlePropItem> battlePropItems = new List<BattlePropItem>();
    public BattlePool battlePool;
    public Transform tranDragProp;
    /// <summary>
    /// InitTrash sets this to false when the level's pass conditions include a TrashCount
    /// requirement, and the bin is then disabled for that level.
    /// </summary>
    public bool transhEnable = true;

    public Transform tranThief;
    /// <summary>
    /// Cap on thieves alive at once; currThiefCount rises in CreateThief and falls in ThiefClear.
    /// </summary>
    private int maxThiefCount = 1;
    private int currThiefCount = 0;
    /// <summary>
    /// Seconds gathered toward the next thief spawn; CheckThief only advances it while the thief
    /// count is below the cap.
    /// </summary>
    private float checkThiefTime = 0;
    /// <summary>
    /// Multicast chain run once per frame by Update; work is added and removed through SetOnUpdate.
    /// </summary>
    private BattleUpdate onBattleUpdate;

    public Image imgBg;
    public BattleTrashItem battleTrashItem;

    /// <summary>
    /// Set to the transform of the most recently created thief; BadFoodToThief damages whichever
    /// thief this points at.
    /// </summary>
    public Transform tranThiefThis;
    public void Init()
    {
        // The background sprite is the icon of the decoration in slot 5 of the player's
        // UsingDecorate list, looked up in DecorationDic.
        UITool.SetImg(imgBg, SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[SingleInstance<DecorateData>.GetInstance().UsingDecorate[5]].icon, SpriteType.Decorate), false);

        InitCustomer();
        InitPan();
        InitProp();
        InitThief();
        InitTrash();
    }
    //-------------------------------------------客人
    //设置坐姿
    public void InitCustomer()
    {
        // The seat layout depends only on how many customers Battle holds, so positions are set
        // before the seats are shown.
        SetCustomerPos(SingleInstance<Battle>.GetInstance().BattleCustomers.Count);
        for (int i = 0; i < customerItems.Count; i++)
        {
            // Seats past the number of battle customers are hidden. The index copied from the data
            // is what a dropped food item later reports back through FoodToCustomer.
            if (i < SingleInstance<Battle>.GetInstance().BattleCustomers.Count)
            {
                UITool.SetGameObjectActive(customerItems[i], true);
                customerItems[i].SetSitState(SingleInstance<Battle>.GetInstance().BattleCustomers[i].state);
                customerItems[i].index = SingleInstance<Battle>.GetInstance().BattleCustomers[i].index;
            }
            else
            {
                UITool.SetGameObjectActive(customerItems[i], false);
            }
        }
    }
    //设置客人位置
    void SetCustomerPos(int count)
    {
        // Anchored positions per customer count. For example, with 3 customers two seats sit on
        // the top row at x -200 and 200, y 350, and the third is centered at y -50. Counts outside
        // 1 to 6 leave every position unchanged.
        switch (count)
        {
            case 1:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = Vector3.zero;
                break;
            case 2:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = new Vector3(-200, 100, 0);
                (customerItems[1].transform as RectTransform).anchoredPosition3D = new Vector3(200, 100, 0);
                break;
            case 3:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = new Vector3(-200, 350, 0);
                (customerItems[1].transform as RectTransform).anchoredPosition3D = new Vector3(200, 350, 0);
                (customerItems[2].transform as RectTransform).anchoredPosition3D = new Vector3(0, -50, 0);
                break;
            case 4:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = new Vector3(-200, 350, 0);
                (customerItems[1].transform as RectTransform).anchoredPosition3D = new Vector3(200, 350, 0);
                (customerItems[2].transform as RectTransform).anchoredPosition3D = new Vector3(-200, -50, 0);
                (customerItems[3].transform as RectTransform).anchoredPosition3D = new Vector3(200, -50, 0);
                break;
            case 5:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = new Vector3(-200, 350, 0);
                (customerItems[1].transform as RectTransform).anchoredPosition3D = new Vector3(200, 350, 0);
                (customerItems[2].transform as RectTransform).anchoredPosition3D = new Vector3(-390, -50, 0);
                (customerItems[3].transform as RectTransform).anchoredPosition3D = new Vector3(0, -50, 0);
                (customerItems[4].transform as RectTransform).anchoredPosition3D = new Vector3(390, -50, 0);
                break;
            case 6:
                (customerItems[0].transform as RectTransform).anchoredPosition3D = new Vector3(-390, 350, 0);
                (customerItems[1].transform as RectTransform).anchoredPosition3D = new Vector3(0, 350);
                (customerItems[2].transform as RectTransform).anchoredPosition3D = new Vector3(390, 350, 0);
                (customerItems[3].transform as RectTransform).anchoredPosition3D = new Vector3(-390, -50, 0);
                (customerItems[4].transform as RectTransform).anchoredPosition3D = new Vector3(0, -50, 0);
                (customerItems[5].transform as RectTransform).anchoredPosition3D = new Vector3(390, -50, 0);
                break;
            default:
                break;
        }
    }
    //添加新的客人
    public void CustomerSit(int index, List<int> food)
    {
        // Seats a new customer with a random NPC picture. The Wait state enables the seat
        // collider, so food can be dropped on it. The need list comes from the caller, while the
        // owned list and the timer come from the Battle customer at the same index.
        customerItems[index].SetImage();
        customerItems[index].SetSitState(BattleCustomerState.Wait);
        customerItems[index].SetNeed(food);
        customerItems[index].SetOwn(SingleInstance<Battle>.GetInstance().BattleCustomers[index].ownFood);
        customerItems[index].SetTime(SingleInstance<Battle>.GetInstance().BattleCustomers[index].waitTime);
    }
    //客人得到食物
    public void CustomerGetFood(int index, List<int> needFood, List<int> ownFood)
    {
        customerItems[index].SetNeed(needFood);
        customerItems[index].SetOwn(ownFood);
    }
    //客人生气烦躁
    public void CustomerWait(int index, float fill, float currTime)
    {
        // fill is the fraction shown on the timer bar. The angry icon shows once currTime is 3 or
        // less, so 2.5 shows it and 3.1 hides it.
        customerItems[index].SetTime(fill);
        customerItems[index].SetMad(currTime <= 3f);
    }
    //客人吃
    public void CustomerEat(int index)
    {
        customerItems[index].SetSitState(BattleCustomerState.Eat);
    }
    //客人走
    public void CustomerLeave(int index)
    {
        customerItems[index].SetSitState(BattleCustomerState.Leave);
    }
    //-------------------------------------------锅
    //初始化锅
    void InitPan()
    {
        for (int i = 0; i < SingleInstance<Battle>.GetInstance().BattlePans.Count; i++)
        {//隐藏空位
            // A pan id of 0 marks an empty slot, which is hidden.
            if (SingleInstance<Battle>.GetInstance().BattlePans[i].id == 0)
            {
                UITool.SetGameObjectActive(battlePanItems[i], false);
            }
            else
            {//初始化锅
                // An id missing from PanDic logs an error, and the return ends InitPan entirely,
                // so the pans after it are left in whatever state they were in.
                if (!SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(SingleInstance<Battle>.GetInstance().BattlePans[i].id))
                {
                    Debug.LogError("can not find batlle pan id is : " + SingleInstance<Battle>.GetInstance().BattlePans[i].id);
                    return;
                }

                if (i < SingleInstance<Battle>.GetInstance().BattlePans.Count)
                {
                    UITool.SetGameObjectActive(battlePanItems[i], true);
                    battlePanItems[i].index = SingleInstance<Battle>.GetInstance().BattlePans[i].index;
                    battlePanItems[i].SetIcon(SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<Battle>.GetInstance().BattlePans[i].id].icon);
                    battlePanItems[i].SetAddIcon(SingleInstance<Battle>.GetInstance().BattlePans[i].id);
                    UpdatePanState(i);
                }
                else
                {
                    UITool.SetGameObjectActive(battlePanItems[i], false);
                }
              
            }
        }
    }
    //更新显示按该cookingStage显示
    public void UpdatePanState(int index)
    {
        // Sets the pan state, then clears whatever was drawn on top before drawing what that state
        // needs. The cooking states show progress as waitTime over needWaitTime, so 2 of 5 seconds
        // gives a fill of 0.4.
        battlePanItems[index].SetPanState(SingleInstance<Battle>.GetInstance().BattlePans[index].state);
        battlePanItems[index].ClearTopItem();
        switch (SingleInstance<Battle>.GetInstance().BattlePans[index].state)
        {
            case BattlePanState.Wait:
                battlePanItems[index].SetProp(SingleInstance<Battle>.GetInstance().BattlePans[index].content1);
                break;
            case BattlePanState.FirstCooking:
                battlePanItems[index].SetProp(SingleInstance<Battle>.GetInstance().BattlePans[index].content1);
                battlePanItems[index].SetTime(SingleInstance<Battle>.GetInstance().BattlePans[index].waitTime / SingleInstance<Battle>.GetInstance().BattlePans[index].needWaitTime);
                break;
            case BattlePanState.FirstDone:
                // A finished dish becomes a draggable food item wired to the customer, trash and
                // thief handlers.
                battlePanItems[index].SetFood(SingleInstance<Battle>.GetInstance().BattlePans[index].food1, FoodToCustomer, FoodToTrash, FoodToThief, false);
                break;
            case BattlePanState.SecondCooking:
                battlePanItems[index].SetFoodAndProp(SingleInstance<Battle>.GetInstance().BattlePans[index].food1, SingleInstance<Battle>.GetInstance().BattlePans[index].content2);
                battlePanItems[index].SetTime(SingleInstance<Battle>.GetInstance().BattlePans[index].waitTime / SingleInstance<Battle>.GetInstance().BattlePans[index].needWaitTime);
                break;
            case BattlePanState.SecondDone:
                battlePanItems[index].SetFood(SingleInstance<Battle>.GetInstance().BattlePans[index].food2, FoodToCustomer, FoodToTrash, FoodToThief, false);
                break;
            case BattlePanState.OverCooked:
                // Burnt food uses id -1 and gets no customer callback, so dropping it on a
                // customer only snaps it back. It can still be trashed or thrown at a thief
                // through BadFoodToThief.
                battlePanItems[index].SetFood(-1, null, FoodToTrash, BadFoodToThief, false);
                break;
            default:
                break;
        }
    }
    //更新烹饪进度
    public void PanTimeChange(int index)
    {
        // Refreshes only the progress bar, using the same waitTime over needWaitTime ratio as
        // UpdatePanState.
        battlePanItems[index].SetTime(SingleInstance<Battle>.GetInstance().BattlePans[index].waitTime / SingleInstance<Battle>.GetInstance().BattlePans[index].needWaitTime);
    }

    //疯狂模式直接显示食物
    public void CrazyModCreateFood(int index, int food)
    {
        // Crazy mode puts a finished dish straight on the pan with the normal handlers, skipping
        // the cooking states.
        battlePanItems[index].SetFood(food, FoodToCustomer, FoodToTrash, FoodToThief, false);
    }
    //食物给客人
    void FoodToCustomer(int customer, BattlePanFoodItem item)
    {
        // Battle decides whether this customer accepts the dish. On success the pan's waiting food
        // is released and the pan reset; on refusal the item snaps back to its original spot.
        if (SingleInstance<Battle>.GetInstance().CustomerGetFood(customer, item.id))
        {
            SingleInstance<Battle>.GetInstance().FoodNotStay(item.ownerPanIndex);
            SingleInstance<Battle>.GetInstance().ResetPan(item.ownerPanIndex);
        }
        else
        {
            item.ResetPos();
        }
    }
    //-------------------------------------------调料
    //初始化可用调料
    void InitProp()
    {
        // Buttons whose prop id is not unlocked are hidden. Every button still gets the drag
        // handler.
        List<int> useingProps = SingleInstance<PlayerBagDataManager>.GetInstance().GetUnlockProp();
        for (int i = 0; i < battlePropItems.Count; i++)
        {
            UITool.SetGameObjectActive(battlePropItems[i], useingProps.Contains(battlePropItems[i].id));
            battlePropItems[i].onDragProp = CreatePropItem;
        }
    }
    //生成新的调料
    void CreatePropItem(BattlePropItem prop)
    {
        // While Battle disallows cooking, dragging a seasoning spawns nothing.
        if (!SingleInstance<Battle>.GetInstance().BattleCookingEnable)
        {
            return;
        }

        // The prop comes from the shared pool by name, so fields left over from a previous use are
        // reset below.
        BattlePanPropItem item = SingleInstance<Battle>.GetInstance().battleCtrl.battlePool.GetObj("BattlePanPropItem").GetComponent<BattlePanPropItem>();
        if (item != null)
        {
            item.id = prop.id;
            item.belongPan = false;
            item.myCollider.enabled = true;
            item.onTriggerPan = PropEnterPan;
            // The item is first parented to the button and zeroed so it appears on top of it. It
            // is then moved under tranDragProp while keeping its world position, and its scale is
            // set back to one because the reparenting can change the local scale.
            item.transform.SetParent(prop.transform);
            (item.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            item.transform.SetParent(tranDragProp, true);
            item.transform.localScale = Vector3.one;
            item.SetIcon(SingleInstance<CoreStaticData>.GetInstance().PropDic[item.id].icon);
        }
    }
    //调料位置进入盘子
    void PropEnterPan(int pan, BattlePanPropItem prop)
    {
        // Battle records the seasoning in the pan, and the dragged prop goes back to the pool
        // right away.
        SingleInstance<Battle>.GetInstance().AddPropToPan(pan, prop.id);
        prop.ReturnToPool();
    }
    //回收站初始化
    void InitTrash()
    {
        transhEnable = true;
        // Checks every pass condition of the current level. Condition ids missing from
        // LevelPassReqDic are skipped.
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].passCond.Length; i++)
        {
            int reqId = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].passCond[i];
            if (SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic.ContainsKey(reqId))
            {
                if (SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[reqId].type == (int)LevelPassCond.TrashCount)
                {
                    transhEnable = false;
                }
            }
        }
        battleTrashItem.SetTrashEnable(transhEnable);
    }
    //食物到回收站
    void FoodToTrash(int pan, int state)
    {
        // The state comes from BattlePanFoodItem: 1 means the food entered the bin's trigger and
        // the lid opens, 2 means it left and the lid closes, and 3 means it was dropped on the bin
        // and is thrown away.
        switch (state)
        {
            case 1:
                battleTrashItem.SetOpen();
                break;
            case 2:
                battleTrashItem.SetClose();
                break;
            case 3:
                // Ends guide step 50 if that step is the current one.
                SendGuideEnd(50);
                battleTrashItem.SetClose();
                SingleInstance<Battle>.GetInstance().FoodNotStay(pan);
                SingleInstance<Battle>.GetInstance().ResetPan(pan);
                SingleInstance<Battle>.GetInstance().OnFoodToTrash();
                // Throwing food away costs 100 points of the crazy meter, the same as losing good
                // food to a thief.
                SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(-100);
                break;
            default:
                break;
        }
    }
    public void CrazyCtrlTrash(bool isStart)
    {
        // Overrides the enable state chosen by InitTrash for as long as crazy mode sets it.
        battleTrashItem.SetTrashEnable(isStart);
    }

    //-------------------------------------------小偷
    void InitThief()
    {
        currThiefCount = 0;
        // Registers the spawn timer on the per-frame chain, where it stays until it is removed
        // with SetOnUpdate(CheckThief, false).
        SetOnUpdate(CheckThief, true);
    }
    void CheckThief()
    {
        // Spawns only during BattleState.Battle and when the guide is not blocking thieves.
        // Because the timer is checked before it is increased, a thief appears on the first frame
        // after 15 seconds have built up. With a cap of 1, the timer stays at 0 until ThiefClear
        // frees the slot.
        if (SingleInstance<MainGame>.GetInstance().CurrBattleState == BattleState.Battle && !GuideNotCreateThief)
        {
            if (currThiefCount < maxThiefCount)
            {
                if (checkThiefTime >= 15)
                {
                    checkThiefTime = 0;
                    CreateThief();
                }
                else
                {
                    checkThiefTime += Time.deltaTime;
                }
            }
        }
    }
    void CreateThief()
    {
        // Loads a new thief instance by name and places it under tranThief.
        ThiefItem item = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<ThiefItem>("ThiefItem", ResourceType.MainGame);
        tranThiefThis = item.transform;
        item.tranThis.SetParent(tranThief);
        item.tranThis.localScale = Vector3.one;
        item.screenWidth = Screen.width;
        // Random.Range with int arguments excludes the upper bound, so the thief is initialized
        // with 1 or 2.
        item.Init(UnityEngine.Random.Range(1, 3));
        // Starts 200 units past the left edge of the screen. With a width of 1080 the x position
        // is -740.
        item.tranThis.anchoredPosition3D = new Vector3(-item.screenWidth * .5f - 200f, 0, 0);
        item.Move();
        currThiefCount++;
        SoundManager.GetInstance().PlaySound(15);
        // During the guide the thief's images stop catching raycasts, so the player cannot tap it.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide)
        {
            item.imgCircle.raycastTarget = false;
            item.imgThiefItem.raycastTarget = false;
        }
        // The first thief's arrival ends guide step 51; step 53 then points at it.
        SendGuideEnd(51);
    }
    /// <summary>
    /// Losing a finished dish to a thief costs 100 crazy points, releases the pan's waiting food
    /// and resets the pan.
    /// </summary>
    void FoodToThief(BattlePanFoodItem food)
    {
        SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(-100);
        SingleInstance<Battle>.GetInstance().FoodNotStay(food.ownerPanIndex);
        SingleInstance<Battle>.GetInstance().OnFoodToThief();
        SingleInstance<Battle>.GetInstance().ResetPan(food.ownerPanIndex);
    }
    /// <summary>
    /// Throwing burnt food resets the pan and deals 10 damage to the thief held in tranThiefThis.
    /// </summary>
    void BadFoodToThief(BattlePanFoodItem food)
    {
        SingleInstance<Battle>.GetInstance().ResetPan(food.ownerPanIndex);
        tranThiefThis.GetComponent<ThiefItem>().ReduceHP(10);
    }
    /// <summary>
    /// Called when a thief goes away. The count is clamped at zero so extra calls cannot let more
    /// than maxThiefCount thieves exist at once.
    /// </summary>
    public void ThiefClear()
    {
        currThiefCount--;
        if (currThiefCount < 0)
        {
            currThiefCount = 0;
        }
    }
    /// <summary>
    /// True during the guide on the level at index 0, or while the guide is at step 49 or 50.
    /// </summary>
    public bool GuideNotCreateThief
    {
        get
        {
            if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(SingleInstance<MainGame>.GetInstance().BattleLevelid) == 0)
            {
                return true;
            }
            if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide
                && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 50
                && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 49)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Runs everything registered on the chain once per frame.
    /// </summary>
    private void Update()
    {
        if (onBattleUpdate != null)
        {
            onBattleUpdate();
        }
    }
    /// <summary>
    /// A method added twice runs twice per frame, and removing it needs the same method.
    /// </summary>
    public void SetOnUpdate(BattleUpdate action, bool isAdd)
    {
        if (isAdd)
        {
            onBattleUpdate += action;
        }
        else
        {
            onBattleUpdate -= action;
        }
    }
    public delegate void BattleUpdate();
    /// <summary>
    /// Lets non-MonoBehaviour code run coroutines on this object; null is ignored.
    /// </summary>
    public void StartIE(IEnumerator ie)
    {
        if (ie != null)
        {
            StartCoroutine(ie);
        }
    }
    /// <summary>
    /// Unity's StopCoroutine with an IEnumerator only stops the coroutine started from that same
    /// enumerator instance, so callers must keep the instance they passed to StartIE.
    /// </summary>
    public void StopIE(IEnumerator ie)
    {
        if (ie != null)
        {
            StopCoroutine(ie);
        }
    }

    /// <summary>
    /// Ends the guide step only when the current step equals index, so calling it at any other time
    /// does nothing.
    /// </summary>
    void SendGuideEnd(int index)
    {
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }
}

/// <summary>
/// Battle-side record of one customer seat. It starts in the Leave state, and customerIE holds the
/// coroutine that runs it.
/// </summary>
public class BattleCustomer
{
    public int index;
    public BattleCustomerState state;
    public float waitTime;
    public float needWaitTime;
    public List<int> needFood = new List<int>();
    public List<int> ownFood = new List<int>();
    public IEnumerator customerIE;
    public BattleCustomer(int index)
    {
        this.index = index;
        state = BattleCustomerState.Leave;
    }
}
/// <summary>
/// View for one customer seat. index ties it to the BattleCustomer it shows.
/// </summary>
public class BattleCustomerItem : MonoBehaviour
{
    public int index;
    public Transform tranSit;
    public BoxCollider2D colliderThis;
    public Transform tranTime;
    public Image imgTime;
    public Image imgNpc;
    public Image imgMad;
    public List<Image> foodNeed = new List<Image>();
    public List<Image> foodOwn = new List<Image>();
    public void SetImage()
    {
        UITool.SetImg(imgNpc, SingleInstance<ResourceManager>.GetInstance().GetSprite(UITool.GetRandomNPCImage(), SpriteType.Npc), true);
    }
    public void SetSitState(BattleCustomerState state)
    {
        // The collider is enabled only in Wait, so food dropped on an eating or absent customer
        // finds no target. The seat shows for Wait and Eat, and the timer hides only while eating.
        colliderThis.enabled = state == BattleCustomerState.Wait;
        UITool.SetGameObjectActive(tranSit, state == BattleCustomerState.Wait || state == BattleCustomerState.Eat);
        UITool.SetGameObjectActive(tranTime, state != BattleCustomerState.Eat);
    }
    public void SetNeed(List<int> need)
    {
        // Slot i shows need[i]; extra slots are hidden, as are ids missing from RecipesDic. The
        // icon is chosen by the player's recipe level minus one, so level 2 uses icon[1].
        for (int i = 0; i < foodNeed.Count; i++)
        {
            if (need.Count > i)
            {
                if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(need[i]))
                {
                    UITool.SetGameObjectActive(foodNeed[i], true);
                    UITool.SetImg(foodNeed[i], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[need[i]].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(need[i]).level - 1], SpriteType.Recipe), false);
                }
                else
                {
                    UITool.SetGameObjectActive(foodNeed[i], false);
                }
            }
            else
            {
                UITool.SetGameObjectActive(foodNeed[i], false);
            }
        }
    }
    public void SetOwn(List<int> own)
    {
        for (int i = 0; i < foodOwn.Count; i++)
        {
            if (own.Count > i)
            {
                // An entry of -1 shows a fixed common sprite instead of a recipe icon.
                if (own[i] == -1)
                {
                    UITool.SetGameObjectActive(foodOwn[i], true);
                    UITool.SetImg(foodOwn[i], SingleInstance<ResourceManager>.GetInstance().GetSprite("battleItem2", SpriteType.Common), false);
                }
                else if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(own[i]))
                {
                    UITool.SetGameObjectActive(foodOwn[i], true);
                    UITool.SetImg(foodOwn[i], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[own[i]].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(own[i]).level - 1], SpriteType.Recipe), false);
                }
                else
                {
                    UITool.SetGameObjectActive(foodOwn[i], false);
                }
            }
            else
            {
                UITool.SetGameObjectActive(foodOwn[i], false);
            }
        }
    }
    public void SetTime(float fill)
    {
        imgTime.fillAmount = fill;
    }
    public void SetMad(bool value)
    {
        UITool.SetGameObjectActive(imgMad, value);
    }
}
/// <summary>
/// Battle-side state of one pan. UpdatePanState draws content1 for the first stage and food1 after
/// it, then content2 on top of food1 for the second stage and food2 after it.
/// </summary>
public class BattlePan
{
    public int index;
    public int id;//食物盘id
    public BattlePanState state;
    public int cookingStage;//当前烹饪阶段
    public float needWaitTime;//当步烹饪时间
    public float waitTime;//现在烹饪时间
    public List<int> content1 = new List<int>();
    public int food1;
    public int content2;
    public int food2;
    public float stayTime;
    public IEnumerator stayIE;
    public BattlePan(int index, int id)
    {
        this.index = index;
        this.id = id;
        state = BattlePanState.Wait;
        // A new pan starts in Wait with every cooking field cleared.
        ClearAllProp();
    }
    /// <summary>
    /// Resets the cooking data and drops the reference to stayIE. It leaves state, index and id
    /// untouched, so callers set the state themselves.
    /// </summary>
    public void ClearAllProp()
    {
        cookingStage = 0;
        needWaitTime = 0;
        waitTime = 0;
        content1.Clear();
        food1 = 0;
        content2 = 0;
        food2 = 0;
        stayTime = 0;
        stayIE = null;
    }
}
/// <summary>
/// A finished dish on a pan that can be dragged to a customer, the trash bin or a thief.
/// ownerPanIndex tells the handlers which pan to reset.
/// </summary>
public class BattlePanFoodItem : BattlePanObjItem
{
    public delegate void FoodTriggerCustomer(int customer, BattlePanFoodItem item);
    public FoodTriggerCustomer onCustomerTrigger;
    public delegate void FoodTriggerThief(BattlePanFoodItem item);
    public FoodTriggerThief onThiefTrigger;
    public delegate void FoodTriggerTrash(int pan, int state);
    public FoodTriggerTrash onTrashTrigger;
    /// <summary>
    /// While true, triggers and dragging are ignored.
    /// </summary>
    public bool cooking;
    /// <summary>
    /// The latest collider entered; OnDragEnd uses it to choose where the dish lands.
    /// </summary>
    Collider2D tar;

    public Image imgIcon;
    public Vector3 orginPos = Vector3.zero;
    Vector3 _pos = Vector3.zero;
    public void SetIcon(string name)
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Recipe), false);
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (cooking)
        {
            return;
        }
        // Each new contact replaces tar, so the latest overlap wins. A thief fires its callback on
        // contact, without waiting for the drop.
        tar = collider;
        if (tar.gameObject.layer == LayerMask.NameToLayer("battleThief"))
        {
            ThiefItem thief = tar.gameObject.GetComponent<ThiefItem>();
            if (thief != null)
            {
                if (onThiefTrigger != null)
                {
                    onThiefTrigger(this);
                }
            }
        }
        if (tar != null && tar.gameObject.layer == LayerMask.NameToLayer("battleTrash"))
        {
            if (onTrashTrigger != null)
            {
                onTrashTrigger(ownerPanIndex, 1);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (cooking)
        {
            return;
        }
        if (collider.gameObject.layer == LayerMask.NameToLayer("battleTrash"))
        {
            if (onTrashTrigger != null)
            {
                onTrashTrigger(ownerPanIndex, 2);
            }
        }
        // Clears tar only when the collider leaving is the current target, so leaving an older
        // overlap keeps the newer one.
        if (tar == collider)
        {
            tar = null;
        }
    }

    public void OnDrag()
    {
        if (cooking)
        {
            return;
        }
        // Follows the first touch in world space, with z forced to 0 to keep the item on the UI
        // plane.
        _pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        _pos.z = 0;
        tranThis.position = _pos;
    }
    public void OnDragEnd()
    {
        if (cooking)
        {
            return;
        }
        // The drop result depends on tar's layer: a customer calls the customer callback with the
        // seat index, the bin sends state 3, and anything else or no callback snaps the item back.
        if (tar == null)
        {//无目标，返回
            ResetPos();
            return;
        }
        if (tar.gameObject.layer == LayerMask.NameToLayer("battleCustomer"))
        {
            BattleCustomerItem customer = tar.gameObject.GetComponent<BattleCustomerItem>();
            if (customer != null)
            {
                //给顾客
                if (onCustomerTrigger != null)
                {
                    onCustomerTrigger(customer.index, this);
                }
                else
                {//回库
                    ResetPos();
                }
            }
        }
        else if (tar.gameObject.layer == LayerMask.NameToLayer("battleTrash"))
        {
            //扔垃圾
            if (onTrashTrigger != null)
            {
                onTrashTrigger(ownerPanIndex, 3);
            }
            else
            {//回库
                ResetPos();
            }
        }
        else
        {//回库
            ResetPos();
        }
    }
    public void ResetPos()
    {
        // Returns the item to the anchored position stored in orginPos.
        tranThis.anchoredPosition3D = orginPos;
    }
    public void ResetItem()
    {
        // Clears the target and the customer and trash callbacks, so a reused pooled item starts
        // with no drop target.
        tar = null;
        onCustomerTrigger = null;
        onTrashTrigger = null;
    }
    public override void ReturnToPool()
    {
        base.ReturnToPool();
        ResetItem();
        // The pool is keyed by the GameObject's name, which must match the key used when the item
        // was taken out.
        SingleInstance<Battle>.GetInstance().battleCtrl.battlePool.ReturnObj(gameObject.name, this.gameObject);
    }
    /// <summary>
    /// Must run as a coroutine, for example through StartIE. It lifts the item 300 units per second
    /// until y reaches 2000 and then pools it, so starting from y 0 takes about 6.7 seconds.
    /// </summary>
    public IEnumerator AutoMove()
    {
        Vector3 _pos = tranThis.anchoredPosition3D;
        while (_pos.y < 2000)
        {
            yield return 0;
            _pos.y += Time.deltaTime * 300;
            tranThis.anchoredPosition3D = _pos;
        }
        ReturnToPool();
    }

}
