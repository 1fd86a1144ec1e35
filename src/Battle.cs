/*
 * Runs one restaurant battle as a singleton. InitBattle builds the tables from the current level,
 * the pans from MainGame's selected pans and fresh statistics, creates the BattleCtrl view and
 * registers two per-frame callbacks on it: CheckBattleTime runs the shared countdown and ends the
 * game at zero, and CheckCustomerSit seats customers at intervals. Each waiting or eating
 * customer, each cooking pan and each finished dish runs its own coroutine through battleCtrl, and
 * each data change is pushed to battleCtrl for display. Frenzy mode swaps in fixed seat limits and
 * fills pans on a timer until it switches the mode back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 战场管理器
/// </summary>
public class Battle : SingleInstance<Battle>
{
    /// <summary>
    /// View component loaded from the "Battle" resource. It hosts the per-frame callbacks and every
    /// coroutine started here, so it must exist from the end of InitBattle until DestoryBattleCtrl.
    /// </summary>
    public BattleCtrl battleCtrl;
    /// <summary>
    /// Whole seconds last reported to onTimeChange. CheckBattleTime compares the truncated clock
    /// against it so listeners fire once per second rather than every frame; going from 10.02 to
    /// 9.99 changes it from 10 to 9 and fires once.
    /// </summary>
    private int intBattleTime;
    /// <summary>
    /// Listeners are added and removed through SetOnTimeNumChange; ClearGameBase drops all of them
    /// at once.
    /// </summary>
    private IntValueChangeEvent onTimeChange;

    //疯狂模式
    private int crazyGetFoodCount;                  //疯狂模式下获得的食物数

    /// <summary>
    /// Per-battle counters, replaced by a new instance in InitBattle and set to null by
    /// ClearBattle, so the On... hooks below expect a running battle.
    /// </summary>
    public BattleMonitor battleMonitor;

    /// <summary>
    /// Set only in OnCookedFirstDone, to the pan that last finished its first cooking stage;
    /// nothing in this class reads it.
    /// </summary>
    public int currCookedPanIndex;

    #region 基础
    /// <summary>
    /// Player input is accepted only in the Normal battle state and outside frenzy mode;
    /// AddPropToPan and BattleCookingEnable both check it.
    /// </summary>
    public bool BattleCtrlEnable
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleState != BattleState.Normal)
            {
                return false;
            }
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Same as BattleCtrlEnable but also false once three or fewer seconds remain on the clock: 3.0
    /// remaining gives false, 3.01 gives true.
    /// </summary>
    public bool BattleCookingEnable
    {
        get
        {
            if (!BattleCtrlEnable)
            {
                return false;
            }
            if (SingleInstance<MainGame>.GetInstance().CurrBattleTime <= 3)
            {
                return false;
            }
            return true;
        }
    }


    /// <summary>
    /// Decides whether time-based pressure advances: the battle clock in CheckBattleTime and the
    /// burn timer in OnFoodStay stop outside the Normal state, during frenzy, and while a tutorial
    /// step freezes time.
    /// </summary>
    public bool BattleTimeDelEnable
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleState != BattleState.Normal)
            {
                return false;
            }
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return false;
            }
            if(GuideNeedStopTime)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// InitCustomer runs before battleCtrl exists; this works because ClearCustomer left
    /// battleCustomers empty, so its reset loop, which calls battleCtrl, has nothing to do. The two
    /// update callbacks need battleCtrl, so they are registered last.
    /// </summary>
    public void InitBattle()
    {
        InitCustomer();
        InitPan();

        InitBattleMonitor();

        CreateBattleCtrl();

        battleCtrl.SetOnUpdate(CheckBattleTime, true);
        battleCtrl.SetOnUpdate(CheckCustomerSit, true);
    }
    /// <summary>
    /// Expects battleCtrl to still be alive. ClearGameBase and ClearCustomer unregister callbacks
    /// on it, so this must run before DestoryBattleCtrl. Its coroutines read the lists cleared
    /// here, so they are stopped first.
    /// </summary>
    public void ClearBattle()
    {
        battleCtrl.StopAllCoroutines();
        ClearGameBase();
        ClearCustomer();
        ClearPan();
        ClearBattleMonitor();
    }
    

    private void CreateBattleCtrl()
    {
        // On a failed load it logs and returns, leaving battleCtrl null and skipping Init.
        battleCtrl = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<BattleCtrl>("Battle", ResourceType.MainGame);
        if (!battleCtrl)
        {
            Debug.LogError("battleCtrl is null!");
            return;
        }
        // SetParent keeps the world position by default, so the local anchored position, sizeDelta
        // and scale are reset afterwards to their neutral values under the new parent.
        battleCtrl.transform.SetParent(UICenter.instance.tranMainGameRoot);
        (battleCtrl.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        (battleCtrl.transform as RectTransform).sizeDelta = Vector2.zero;
        battleCtrl.transform.localScale = Vector3.one;
        // Init runs only after the object is placed under the main game root.
        battleCtrl.Init();
    }
    public void DestoryBattleCtrl()
    {
        // Destroying the GameObject also ends any coroutine still running on battleCtrl;
        // ClearBattle has to come first because it calls into battleCtrl.
        GameObject.Destroy(battleCtrl.gameObject);
        battleCtrl = null;
    }
    private void ClearGameBase()
    {
        // Zeroing the last reported second means the next battle's first allowed CheckBattleTime
        // frame sees a change and reports its starting second.
        intBattleTime = 0;
        battleCtrl.SetOnUpdate(CheckBattleTime, false);
        onTimeChange = null;
    }
    /// <summary>
    /// Registered per frame in InitBattle. It subtracts the frame time from MainGame's clock,
    /// notifies listeners when the whole-second part changes, and calls GameOver once the clock is
    /// at or below zero.
    /// </summary>
    private void CheckBattleTime()
    {
        if(!BattleTimeDelEnable)
        {
            return;
        }
        // Subtracting Time.deltaTime makes the countdown follow real seconds whatever the frame
        // rate.
        SingleInstance<MainGame>.GetInstance().ChangeBattleTime(-Time.deltaTime);
        if (intBattleTime != (int)SingleInstance<MainGame>.GetInstance().CurrBattleTime)
        {
            // The cast truncates toward zero, so 0.5 seconds left reports 0 before the clock
            // actually reaches zero.
            intBattleTime = (int)SingleInstance<MainGame>.GetInstance().CurrBattleTime;
            if (onTimeChange != null)
            {
                onTimeChange(intBattleTime);
            }
        }
        if (SingleInstance<MainGame>.GetInstance().CurrBattleTime <= 0f)
        {
            SingleInstance<MainGameManager>.GetInstance().GameOver();
        }
    }
    #endregion

    #region 疯狂模式
    /// <summary>
    /// Enters frenzy: shows the frenzy panel if the battle UI exists, rebuilds the tables, empties
    /// every pan, starts the CrazyModCheck timer, counts the use and switches the trash control.
    /// The rebuild reads MaxCustomer and CustomerSitCheckTime, so the frenzy limits apply only if
    /// MainGame already reports Crazy mode when this runs.
    /// </summary>
    public void StartCrazyMod()
    {
        UIBattle uib = UICenter.instance.GetUI<UIBattle>(UICtrlType.Battle);
        if (uib != null)
        {
            uib.ShowCrazy();
        }
           
        crazyGetFoodCount = 0;
        // InitCustomer stops each old table's coroutine and rebuilds the list with every table
        // empty; battleCtrl.InitCustomer follows so the view is reinitialised after the data.
        InitCustomer();
        battleCtrl.InitCustomer();

        CrazyModResetAllPan();

        // Running the timer on battleCtrl means ClearBattle's StopAllCoroutines ends it together
        // with the battle.
        battleCtrl.StartIE(CrazyModCheck());

        OnUseCrazy();


        battleCtrl.CrazyCtrlTrash(true);
    }
    /// <summary>
    /// The reward is granted only on the fifth food of a frenzy: the test is equality, so the sixth
    /// and later foods give nothing more until the counter is reset.
    /// </summary>
    public void GetFoodOnCrazyMod()
    {
        crazyGetFoodCount++;
        if(crazyGetFoodCount == 5)
        {
            SingleInstance<MainGameManager>.GetInstance().GetCrazyReward();
        }
    }
    /// <summary>
    /// Leaves frenzy by rebuilding the tables with whatever limits MainGame's mode gives at call
    /// time; pans keep whatever the frenzy put in them. The trash control is switched back only
    /// when battleCtrl reports transhEnable as false.
    /// </summary>
    public void EndCrazyMod()
    {
        crazyGetFoodCount = 0;
        InitCustomer();
        battleCtrl.InitCustomer();
        if(!battleCtrl.transhEnable)
        {
            battleCtrl.CrazyCtrlTrash(false);
        }
    }

    /// <summary>
    /// Frenzy timer. It counts ConstData.CRAZY_TIME down in frame time and, while the state is
    /// Normal, every CRAZY_FOOD_CREATE_TIME seconds sets each eligible pan straight to SecondDone
    /// with a random allowed dish. When the timer falls below zero it asks MainGameManager to
    /// switch back to Normal mode.
    /// </summary>
    IEnumerator CrazyModCheck()
    {
        float _currTime = ConstData.CRAZY_TIME;
        // Starting at the full interval makes the first fill happen on the first Normal frame
        // instead of one interval later; with an interval of 2, the first frame adds deltaTime,
        // reaches at least 2 and fills at once.
        float _foodDelTime = ConstData.CRAZY_FOOD_CREATE_TIME;
        while(_currTime >= 0)
        {
            yield return 0;
            // The overall frenzy countdown keeps running in every battle state; only the fill
            // interval below waits for Normal.
            _currTime -= Time.deltaTime;
            if (SingleInstance<MainGame>.GetInstance().CurrBattleState == BattleState.Normal)
            {
                _foodDelTime += Time.deltaTime;
                if (_foodDelTime >= ConstData.CRAZY_FOOD_CREATE_TIME)
                {
                    _foodDelTime = 0;
                    for (int i = 0; i < battlePans.Count; i++ )
                    {
                        // Pans with id 0 and pans whose id has no dish list in ContentFoodDic are
                        // skipped, and pans already SecondDone keep their dish.
                        if (battlePans[i].id != 0)
                        {
                            if (SingleInstance<MainGameManager>.GetInstance().ContentFoodDic.ContainsKey(battlePans[i].id))
                            {
                                if(battlePans[i].state == BattlePanState.SecondDone)
                                {
                                    continue;
                                }

                                // Candidates are the pan's dishes that also appear in
                                // ContentFoodList; one is picked uniformly by index.
                                List<int> foodEnableList = new List<int>();
                                for (int j = 0; j < SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[battlePans[i].id].Count; j++)
                                {
                                    if (SingleInstance<MainGameManager>.GetInstance().ContentFoodList.Contains(SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[battlePans[i].id][j]))
                                    {
                                        foodEnableList.Add(SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[battlePans[i].id][j]);
                                    }
                                }

                                int rand = UnityEngine.Random.Range(0, foodEnableList.Count);
                                BattlePans[i].state = BattlePanState.SecondDone;
                                BattlePans[i].food2 = foodEnableList[rand];
                                // Unlike OnCookedDone, no FoodStay timer is started here, so
                                // dishes placed by the frenzy do not burn.
                                battleCtrl.UpdatePanState(i);
                            }
                        }
                    }
                }
            }
        }
        // Reached once _currTime drops below zero; the loop tests >= 0, so a frame landing exactly
        // on zero still runs one more pass.
        SingleInstance<MainGameManager>.GetInstance().ChangeBattleMod(BattleMod.Normal);
    }
    #endregion

    /// <summary>
    /// isAdd true subscribes and false unsubscribes; removing a handler that was never added leaves
    /// the delegate unchanged.
    /// </summary>
    public void SetOnTimeNumChange(IntValueChangeEvent action, bool isAdd)
    {
        if (isAdd)
        {
            onTimeChange += action;
        }
        else
        {
            onTimeChange -= action;
        }
    }

    #region 顾客

    /// <summary>
    /// One entry per table, indexed by table number and rebuilt by InitCustomer with MaxCustomer
    /// entries.
    /// </summary>
    List<BattleCustomer> battleCustomers = new List<BattleCustomer>();
    /// <summary>
    /// Defaults only; InitCustomer overwrites these five values from the level's row in LevelDic.
    /// </summary>
    int maxSitCustomer = 3;
    int maxCustomer = 6;
    int maxDishCount = 2; 
    float customerWaitTime = 20;
    float customerSitCheckTime = 3;

    /// <summary>
    /// In frenzy the seat limit is a fixed 6, which matches the frenzy table count from
    /// MaxCustomer.
    /// </summary>
    private int MaxSitCustomer
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return 6;
            }
            return maxSitCustomer;
        }
    }
    private int MaxCustomer
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return 6;
            }
            return maxCustomer;
        }
    }
    /// <summary>
    /// Frenzy orders always ask for exactly one dish.
    /// </summary>
    private int MaxDishCount
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return 1;                   
            }
            return maxDishCount;
        }
    }
    private float CustomerWaitTime
    {
        get
        {
            
            return customerWaitTime;
        }
    }
    /// <summary>
    /// In frenzy a new group is seated every 6 seconds instead of the level's interval.
    /// </summary>
    private float CustomerSitCheckTime
    {
        get
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleMod == BattleMod.Crazy)
            {
                return 6f;   
            }
            return customerSitCheckTime;
        }
    }
    /// <summary>
    /// Tables in use, including eating customers, who stay off the empty list until CustomerLeave;
    /// 6 tables with 4 listed as empty gives 2.
    /// </summary>
    private int SitCustomerCount
    {
        get
        {
            return battleCustomers.Count - leaveCustomers.Count;
        }
    }

    /// <summary>
    /// Seating accumulator. InitCustomer sets it to the full interval so the first CheckCustomerSit
    /// call seats customers at once.
    /// </summary>
    float currCustomerSitCheckTime = 3;

    /// <summary>
    /// Indices of empty tables. CustomerSit draws from it and CustomerLeave returns indices to it.
    /// </summary>
    List<int> leaveCustomers = new List<int>();

    /// <summary>
    /// Reads table count, seat limit, dish limit, patience and seating interval from the level row.
    /// The seat limit is clamped to the table count, so customerCount 5 with tableCount 4 gives 4.
    /// </summary>
    private void InitCustomer()
    {
        maxCustomer = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].tableCount;
        maxSitCustomer = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].customerCount;
        maxDishCount = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].dishCount;
        customerWaitTime = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].waitTime;
        customerSitCheckTime = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].checkCustomerTime;
        currCustomerSitCheckTime = CustomerSitCheckTime;
        if (maxSitCustomer > maxCustomer)
        {
            maxSitCustomer = maxCustomer;
        }
        // Each old table is reset so its coroutine is stopped before the list is dropped; the
        // indices ResetCustomer adds to leaveCustomers are discarded by the Clear below.
        for (int i = 0; i < battleCustomers.Count; i++ )
        {
            if(battleCustomers[i] != null)
            {
                ResetCustomer(i);
            }
        }
        battleCustomers.Clear();
        leaveCustomers.Clear();

        // Uses the MaxCustomer property, so the table count is 6 whenever MainGame reports frenzy
        // mode.
        for (int i = 0; i < MaxCustomer; i++)
        {
            battleCustomers.Add(new BattleCustomer(i));
            leaveCustomers.Add(i);
        }
    }
    /// <summary>
    /// leaveCustomers is left as it is; the next InitCustomer clears and refills it.
    /// </summary>
    private void ClearCustomer()
    {
        battleCustomers.Clear();
        battleCtrl.SetOnUpdate(CheckCustomerSit, false);
    }

    /// <summary>
    /// Per-frame seating tick, active only in the Normal state. Once the accumulator reaches the
    /// interval it restarts at 0 and seats a random number between 1 and the free seat allowance;
    /// the triggering frame adds no time. With MaxSitCustomer 3 and 1 seated, count is 2, so 1 or 2
    /// customers sit.
    /// </summary>
    private void CheckCustomerSit()
    {
        if(SingleInstance<MainGame>.GetInstance().CurrBattleState != BattleState.Normal)
        {
            return;
        }
        if (currCustomerSitCheckTime >= CustomerSitCheckTime)
        {
            currCustomerSitCheckTime = 0;
            int count = MaxSitCustomer - SitCustomerCount;
            if (count > 0)
            {
                // The upper bound of the integer Random.Range is exclusive, hence count + 1.
                CustomerSit(Random.Range(1, count + 1));
            }
        }
        else
        {
            currCustomerSitCheckTime += Time.deltaTime;
        }

    }
    /// <summary>
    /// For each chosen empty table it sets Wait state, full patience, a new order and an empty
    /// plate, removes the table from the empty list, tells the view and starts the waiting
    /// coroutine.
    /// </summary>
    private void CustomerSit(int count)
    { 
        if(count <= 0)
        {
            return;
        }
        List<int> updateCustomer = new List<int>();
        // The chosen indices are copied into their own list before leaveCustomers is modified
        // inside the loop.
        updateCustomer.AddRange(UITool.GetRandomList(leaveCustomers, count));
        for (int i = 0; i < updateCustomer.Count; i++)
        {
            int tarIndex = updateCustomer[i];
            battleCustomers[tarIndex].state = BattleCustomerState.Wait;
            battleCustomers[tarIndex].needWaitTime = CustomerWaitTime;
            battleCustomers[tarIndex].waitTime = battleCustomers[tarIndex].needWaitTime;
            battleCustomers[tarIndex].needFood = GetRandomFoods();
            battleCustomers[tarIndex].ownFood.Clear();
            leaveCustomers.Remove(tarIndex);
            battleCtrl.CustomerSit(tarIndex, battleCustomers[tarIndex].needFood);
            // Storing the enumerator lets ResetCustomer stop this customer's coroutine later.
            battleCustomers[tarIndex].customerIE = OnCustomerWaiting(tarIndex);
            battleCtrl.StartIE(battleCustomers[tarIndex].customerIE);
        }
    }
    /// <summary>
    /// Counts a seated customer's patience down each frame and sends the remaining fraction and
    /// seconds to the view: 15 of 20 seconds gives 0.75. It ends quietly on GameOver or once the
    /// customer is eating, and makes the customer leave unfed when patience runs out. It pauses for
    /// tutorial time freezes but keeps counting in any non-Normal state other than GameOver.
    /// </summary>
    IEnumerator OnCustomerWaiting(int index)
    {
        if (battleCustomers[index].state != BattleCustomerState.Wait)
        {
            yield break;
        }
        if (battleCustomers[index].waitTime <= 0)
        {
            CustomerLeave(index, false);
            yield break;
        }
        while (battleCustomers[index].waitTime > 0)
        {
            if (SingleInstance<MainGame>.GetInstance().CurrBattleState == BattleState.GameOver)
            {
                yield break;
            }
            if (battleCustomers[index].state == BattleCustomerState.Eat)
            {
                yield break;
            }
            yield return 0;
            if(!(GuideNeedStopTime))
            {
                battleCustomers[index].waitTime -= Time.deltaTime;

                if (battleCustomers[index].waitTime < 0)
                {
                    // Clamped to 0 so the view never shows negative time; the loop then ends.
                    battleCustomers[index].waitTime = 0;
                }
                battleCtrl.CustomerWait(index, battleCustomers[index].waitTime / battleCustomers[index].needWaitTime, battleCustomers[index].waitTime);
            }
            
        }
        CustomerLeave(index, false);
        yield break;
    }
    /// <summary>
    /// 顾客获得食物，若是其需要的食物则从需求中去除
    /// </summary>
    /// <param name="index"></param>
    /// <param name="food"></param>
    public bool CustomerGetFood(int index, int food)
    {
        if(battleCustomers[index].needFood.Count == 0)
        {
            return false;
        }

        if(SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 50 && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 49)
        {
            return false;
        }

        if(battleCustomers[index].needFood.Contains(food))
        {
            SingleInstance<MainGameManager>.GetInstance().GetFood(food);
            battleCustomers[index].needFood.Remove(food);
            battleCustomers[index].ownFood.Add(food);
            battleCtrl.CustomerGetFood(index, battleCustomers[index].needFood, battleCustomers[index].ownFood);
            if (battleCustomers[index].needFood.Count == 0)
            {
                battleCtrl.CustomerEat(index);
                battleCustomers[index].customerIE = CustomerEat(index);
                battleCtrl.StartIE(battleCustomers[index].customerIE);
            }
            return true;
        }

        return false;
    }
    /// <summary>
    /// A wildcard food always satisfies the first outstanding item of the order and is recorded as
    /// -1 in ownFood; unlike CustomerGetFood it has no tutorial check.
    /// </summary>
    public bool CustomerGetUniversalFood(int index)
    {
        if (battleCustomers[index].needFood.Count == 0)
        {
            return false;
        }
        SingleInstance<MainGameManager>.GetInstance().GetUniversalFood();
        battleCustomers[index].needFood.RemoveAt(0);
        battleCustomers[index].ownFood.Add(-1);
        battleCtrl.CustomerGetFood(index, battleCustomers[index].needFood, battleCustomers[index].ownFood);
        if (battleCustomers[index].needFood.Count == 0)
        {
            battleCtrl.CustomerEat(index);
            battleCustomers[index].customerIE = CustomerEat(index);
            battleCtrl.StartIE(battleCustomers[index].customerIE);
        }
        return true;
    }
    /// <summary>
    /// 顾客离开，eat bool指是否吃完食物
    /// </summary>
    /// <param name="index"></param>
    /// <param name="eat"></param>
    private void CustomerLeave(int index, bool eat)
    {
        if(!eat)
        {
            if(SingleInstance<MainGame>.GetInstance().CurrBattleMod != BattleMod.Crazy)
            {
                SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(-(battleCustomers[index].needFood.Count * 100));
                OnCustomerLeaveWithoutEat();
            }
        }
        else
        {
            SingleInstance<MainGame>.GetInstance().ChangeCrazyNum(20);
        }
        leaveCustomers.Add(battleCustomers[index].index);
        battleCustomers[index].state = BattleCustomerState.Leave;
        battleCtrl.CustomerLeave(index);
    }

    /// <summary>
    /// Setting Eat makes OnCustomerWaiting stop on its next check, since customerIE now holds this
    /// coroutine instead. After ConstData.EATING_TIME the customer leaves fed. SendGuideEnd(20)
    /// ends tutorial step 20 only when it is current.
    /// </summary>
    IEnumerator CustomerEat(int index)
    {
        SendGuideEnd(20);
        battleCustomers[index].state = BattleCustomerState.Eat;
        yield return new WaitForSeconds(ConstData.EATING_TIME);
        CustomerLeave(index, true);
    }

    /// <summary>
    /// Called only from InitCustomer's cleanup loop; it stops the table's stored coroutine through
    /// battleCtrl.
    /// </summary>
    private void ResetCustomer(int index)
    {
        battleCustomers[index].state = BattleCustomerState.Wait;
        battleCustomers[index].needWaitTime = CustomerWaitTime;
        battleCustomers[index].waitTime = CustomerWaitTime;
        battleCustomers[index].needFood.Clear();
        battleCustomers[index].ownFood.Clear();
        leaveCustomers.Add(index);
        battleCtrl.StopIE(battleCustomers[index].customerIE);
    }
    /// <summary>
    /// Tutorial steps up to 20 always order one dish; otherwise the count is 1 to MaxDishCount
    /// inclusive. Each dish is drawn independently from ContentFoodList, so an order can repeat a
    /// dish, such as [5,5].
    /// </summary>
    private List<int> GetRandomFoods()
    {
        List<int> result = new List<int>();

        int foodCount;

        if(SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 20)
        {
            foodCount = 1;                                              //打破MaxDishCount的设定
        }
        else
        {
            foodCount = Random.Range(1, MaxDishCount+1);
        }


        for (int i = 0; i < foodCount;i++ )
        {
            int index = Random.Range(0, SingleInstance<MainGameManager>.GetInstance().ContentFoodList.Count);
            result.Add(SingleInstance<MainGameManager>.GetInstance().ContentFoodList[index]);
        }
        return result;
    }

    /// <summary>
    /// Returns the live list itself, so callers see and can change the same entries.
    /// </summary>
    public List<BattleCustomer> BattleCustomers
    {
        get
        {
            return battleCustomers;
        }
    }
    #endregion


    #region 锅

    /// <summary>
    /// One entry per selected pan, indexed by its position in MainGame.SelectedPan.
    /// </summary>
    List<BattlePan> battlePans = new List<BattlePan>();
    public List<BattlePan> BattlePans
    {
        get 
        {
            return battlePans; 
        }
    }

    /// <summary>
    /// Builds the pans from the selected pan ids. During tutorial steps 48 to 50 the first pan
    /// starts OverCooked.
    /// </summary>
    private void InitPan()
    {
        battlePans.Clear();
        for (int i = 0; i < SingleInstance<MainGame>.GetInstance().SelectedPan.Count; i++ )
        {
            battlePans.Add(new BattlePan(i, SingleInstance<MainGame>.GetInstance().SelectedPan[i]));
            if(SingleInstance<GuideDataManager>.GetInstance().IsInGuide  &&
                SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 48 && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 50 &&
                i == 0)
            {
                battlePans[i].state = BattlePanState.OverCooked;
            }

        }
    }
    private void ClearPan()
    {
        battlePans.Clear();
    }

    /// <summary>
    /// UI添加食材
    /// </summary>
    /// <param name="pan">所在位置</param>
    /// <param name="prop">材料类型</param>
    public void AddPropToPan(int pan, int prop)
    {
        if(!BattleCtrlEnable)
        {
            return;
        }

        // Tutorial step 50 blocks all ingredient input.
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == 50)
        { 
            return;           
        }

        switch(battlePans[pan].state)
        {
            case BattlePanState.Wait:
                if (battlePans[pan].content1.Count == 0)
                {
                    battlePans[pan].content1.Add(prop);
                    battleCtrl.UpdatePanState(pan);
                }
                else if (battlePans[pan].content1.Count == 1)
                {
                    battlePans[pan].content1.Add(prop);
                    // GetStage1Food returns 0 when no recipe on this pan matches the two props.
                    int food = GetStage1Food(battlePans[pan].id, battlePans[pan].content1);

                    if (food == 0)
                    {

                        BattlePans[pan].state = BattlePanState.FirstCooking;
                        BattlePans[pan].needWaitTime = 1f;
                        BattlePans[pan].waitTime = 0;
                        BattlePans[pan].food1 = -1;
                        battleCtrl.UpdatePanState(pan);
                        battleCtrl.StartIE(OnCooking(pan, BattlePanState.OverCooked));
                    }
                    else
                    {
                        
                        BattlePans[pan].state = BattlePanState.FirstCooking;
                        // Cook time is indexed by the player's recipe level minus one, so a level
                        // 2 recipe uses needTime[1].
                        BattlePans[pan].needWaitTime = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].needTime[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(food).level - 1];
                        BattlePans[pan].waitTime = 0;
                        BattlePans[pan].food1 = food;
                        battleCtrl.UpdatePanState(pan);
                        battleCtrl.StartIE(OnCooking(pan, BattlePanState.FirstDone));
                    }
                }
                break;
            case BattlePanState.FirstCooking:
                break;
            case BattlePanState.FirstDone:
                if(!SingleInstance<MainGameManager>.GetInstance().canSecondCook)
                {
                    return;
                }
                // Stops the FirstDone burn timer before the pan moves to SecondCooking.
                FoodNotStay(pan);
                BattlePans[pan].content2 = prop;
                int food2 = GetStage2Food(battlePans[pan].id, battlePans[pan].content1, battlePans[pan].content2);
                if (food2 == 0)
                {
                    //没有这个组合，等待一定时间后过热.
                    BattlePans[pan].state = BattlePanState.SecondCooking;
                    BattlePans[pan].needWaitTime = 1f;
                    BattlePans[pan].waitTime = 0;
                    BattlePans[pan].food2 = -1;
                    battleCtrl.UpdatePanState(pan);
                    battleCtrl.StartIE(OnCooking(pan, BattlePanState.OverCooked));
                }
                else
                {
                    //有这个组合，等待一定时间后完成.
                    BattlePans[pan].state = BattlePanState.SecondCooking;
                    BattlePans[pan].needWaitTime = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food2].needTime2[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(food2).level - 1];
                    BattlePans[pan].waitTime = 0;
                    BattlePans[pan].food2 = food2;
                    battleCtrl.UpdatePanState(pan);
                    battleCtrl.StartIE(OnCooking(pan, BattlePanState.SecondDone));
                    // Ends special guide 104 if it is the current one.
                    SendSpecialGuideEnd(104);
                }
                break;
            case BattlePanState.SecondCooking:
                break;
            case BattlePanState.SecondDone:
                break;
            case BattlePanState.OverCooked:
                break;
        }
    }

    /// <summary>
    /// Returns the pan to Wait with its props emptied and refreshes its view.
    /// </summary>
    public void ResetPan(int index)
    {
        BattlePans[index].state = BattlePanState.Wait;
        BattlePans[index].ClearAllProp();
        battleCtrl.UpdatePanState(index);
    }

    public void CrazyModResetAllPan()
    {
        for (int i = 0; i < battlePans.Count; i++ )
        {
            // A finished dish's burn timer stops with it, so it cannot burn the frenzy's dish.
            FoodNotStay(i);
            BattlePans[i].state = BattlePanState.Wait;
            BattlePans[i].ClearAllProp();
            battleCtrl.UpdatePanState(i);
        }
    }
    #region 食物烹饪

    /// <summary>
    /// Counts the cook time up to needWaitTime and then moves to tar. This time does not pause for
    /// the tutorial or the game state. If the state is no longer a cooking state when this starts,
    /// or stops being one while it counts (the frenzy empties the pans), nothing happens.
    /// </summary>
    IEnumerator OnCooking(int panIndex, BattlePanState tar)
    {
        // Exits at once if the pan is not cooking when the coroutine first runs.
        if (battlePans[panIndex].state != BattlePanState.FirstCooking &&
            battlePans[panIndex].state != BattlePanState.SecondCooking)
        {
            yield break;
        }
        // A cook time already reached, for example a needWaitTime of 0, finishes immediately
        // without waiting a frame.
        if (battlePans[panIndex].waitTime >= battlePans[panIndex].needWaitTime)
        {
            switch (tar)
            {
                case BattlePanState.FirstDone:
                    OnCookedFirstDone(panIndex);
                    break;

                case BattlePanState.SecondDone:
                    OnCookedDone(panIndex);
                    break;
                case BattlePanState.OverCooked:
                    OnOverCooked(panIndex);
                    break;
            }
            yield break;
        }
        while (battlePans[panIndex].waitTime < battlePans[panIndex].needWaitTime)
        {
            yield return 0;
            if (battlePans[panIndex].state != BattlePanState.FirstCooking &&
                battlePans[panIndex].state != BattlePanState.SecondCooking)
            {
                yield break;
            }

            battlePans[panIndex].waitTime += Time.deltaTime;

            // Clamping makes the loop end and keeps the shown time at the target.
            if (battlePans[panIndex].waitTime >= battlePans[panIndex].needWaitTime)
            {
                //避免超时的数值显示
                battlePans[panIndex].waitTime = battlePans[panIndex].needWaitTime;
            }
            // Sent every frame so the view can show cooking progress.
            battleCtrl.PanTimeChange(panIndex);
        }
        switch (tar)
        {
            case BattlePanState.FirstDone:
                OnCookedFirstDone(panIndex);
                break;

            case BattlePanState.SecondDone:
                OnCookedDone(panIndex);
                break;
            case BattlePanState.OverCooked:
                OnOverCooked(panIndex);
                break;
        }
    }

    /// <summary>
    /// Marks the first stage done, refreshes the view and starts the burn timer. Tutorial step 19
    /// and special guide 103 end here if they are current.
    /// </summary>
    private void OnCookedFirstDone(int panIndex)
    {
        battlePans[panIndex].state = BattlePanState.FirstDone;
        battleCtrl.UpdatePanState(panIndex);
        FoodStay(panIndex);

        currCookedPanIndex = panIndex;

        SendGuideEnd(19);
        SendSpecialGuideEnd(103);

    }
    /// <summary>
    /// Marks the second stage done and starts the burn timer.
    /// </summary>
    private void OnCookedDone(int panIndex)
    {
        BattlePans[panIndex].state = BattlePanState.SecondDone;
        battleCtrl.UpdatePanState(panIndex);
        FoodStay(panIndex);
    }

    private void OnOverCooked(int panIndex)
    {
        battlePans[panIndex].state = BattlePanState.OverCooked;
        battleCtrl.UpdatePanState(panIndex);
    }

    /// <summary>
    /// Finished food never burns during the tutorial on the first level. Otherwise only FirstDone
    /// or SecondDone pans get a timer, and stayTime restarts at 0 so the full FOOD_STAY_TIME
    /// applies.
    /// </summary>
    private void FoodStay(int panIndex)
    {
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<LevelDataManager>.GetInstance().GetLevelIndexById(SingleInstance<MainGame>.GetInstance().BattleLevelid) == 0)
        {
            return;     //第一关引导关卡不会过热
        }
        else
        {
            if (battlePans[panIndex].state == BattlePanState.FirstDone ||
                battlePans[panIndex].state == BattlePanState.SecondDone)
            {
                battlePans[panIndex].stayTime = 0;
                battlePans[panIndex].stayIE = OnFoodStay(panIndex);
                battleCtrl.StartIE(battlePans[panIndex].stayIE);
            }
        }
    }
    /// <summary>
    /// Resets stayTime and stops any stored burn coroutine; when none is stored only stayTime
    /// changes.
    /// </summary>
    public void FoodNotStay(int panIndex)
    {
        battlePans[panIndex].stayTime = 0;
        if (battlePans[panIndex].stayIE != null)
        {
            battleCtrl.StopIE(battlePans[panIndex].stayIE);
            battlePans[panIndex].stayIE = null;
        }
    }
    /// <summary>
    /// Accumulates only while BattleTimeDelEnable holds, so pauses, frenzy and tutorial freezes
    /// stop the burn. After ConstData.FOOD_STAY_TIME it burns the pan only if it is still FirstDone
    /// or SecondDone.
    /// </summary>
    IEnumerator OnFoodStay(int panIndex)
    {
        float _time = battlePans[panIndex].stayTime;
        while (_time < ConstData.FOOD_STAY_TIME)
        {
            yield return 0;
            if (BattleTimeDelEnable)
            {
                _time += Time.deltaTime;
                battlePans[panIndex].stayTime = _time;
            }
        }
        if (battlePans[panIndex].state == BattlePanState.FirstDone ||
            battlePans[panIndex].state == BattlePanState.SecondDone)
        {
            OnOverCooked(panIndex);
        }
    }

    #endregion

    #region 食谱计算

    /// <summary>
    /// Returns the first dish in the pan's list whose one-stage recipe matches the props, so list
    /// order decides between matches; 0 means the pan id has no list or nothing matched.
    /// </summary>
    private int GetStage1Food(int pan, List<int> prop)
    {
        int result = 0;
        if (SingleInstance<MainGameManager>.GetInstance().ContentFoodDic.ContainsKey(pan))
        {
            for (int i = 0; i < SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan].Count; i++)
            {
                if (CheckCanMakeFood(SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan][i], prop))
                {
                    return SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan][i];
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Same search for two-stage recipes, using the stage-one props and the added second prop.
    /// </summary>
    private int GetStage2Food(int pan, List<int> prop1, int prop2)
    {
        int result = 0;
        for (int i = 0; i < SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan].Count; i++)
        {
            if (CheckCanMakeFood(SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan][i], prop1, prop2))
            {
                return SingleInstance<MainGameManager>.GetInstance().ContentFoodDic[pan][i];
            }
        }

        return result;
    }
    /// <summary>
    /// A one-stage match needs a recipe with no second prop, the same number of props, each recipe
    /// prop present in the input and each input prop present in the recipe. Counts of repeated
    /// props are not compared, so a recipe of [1,1,2] would accept [1,2,2].
    /// </summary>
    private bool CheckCanMakeFood(int food, List<int> prop)
    {
        if(!SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(food))
        {
            return false;
        }
        if(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length != prop.Count)
        {
            return false;
        }
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop2 != 0)
        {
            return false;
        }
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length; i++)
        {
            if (!prop.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1[i]))
            {
                return false;
            }
        }

        for (int i = 0; i < prop.Count; i++)
        {
            bool right = false;
            for (int j = 0; j < SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length; j++)
            {
                if(prop[i] == SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1[j])
                {
                    right = true;
                    break;
                }
            }

            if(!right)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Two-stage match: the same prop1 set test as above, plus a non-zero prop2 that equals the
    /// added prop.
    /// </summary>
    private bool CheckCanMakeFood(int food, List<int> prop1, int prop2)
    {
        if (!SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(food))
        {
            return false;
        }
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length != prop1.Count)
        {
            return false;
        }
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop2 == 0)
        {
            return false;
        }

        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length; i++)
        {
            if (!prop1.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1[i]))
            {
                return false;
            }
        }

        for (int i = 0; i < prop1.Count; i++)
        {
            bool right = false;
            for (int j = 0; j < SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1.Length; j++)
            {
                if(prop1[i] == SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop1[j])
                {
                    right = true;
                    break;
                }
            }
            if(!right)
            {
                return false;
            }
        }

        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[food].prop2 != prop2)
        {
            return false;
        }
        return true;
    }
    #endregion
    #endregion

    #region 战斗数据监控
    /// <summary>
    /// A new instance per battle starts every counter at 0.
    /// </summary>
    private void InitBattleMonitor()
    {
        battleMonitor = new BattleMonitor();
    }
    private void ClearBattleMonitor()
    {
        battleMonitor = null;
    }

    /// <summary>
    /// Counts food taken by a thief. If the battle panel is showing and the level's first pass
    /// condition (id 0 means none) is ThiefCount, the panel marks that requirement as failed; only
    /// passCond[0] is checked.
    /// </summary>
    public void OnFoodToThief()
    {
        battleMonitor.thiefGetCount++;
        UIBattle uib = UICenter.instance.GetUI<UIBattle>(UICtrlType.Battle);
        if (uib != null && uib.isShow)
        {
            int id = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].passCond[0];
            if (id != 0)
            {
                LevelPassCond cond = (LevelPassCond)SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[id].type;
                if (cond == LevelPassCond.ThiefCount)
                {
                    uib.SetLevelPassReqFail();
                }
            }
        }
    }

    public void OnFoodToTrash()
    {

    }
    /// <summary>
    /// Called from CustomerLeave for unfed departures outside frenzy; it marks the CustomerLeave
    /// pass requirement failed in the same way as OnFoodToThief.
    /// </summary>
    public void OnCustomerLeaveWithoutEat()
    {
        battleMonitor.customerLeaveCount++;
        UIBattle uib = UICenter.instance.GetUI<UIBattle>(UICtrlType.Battle);
        if (uib != null && uib.isShow)
        {
            int id = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGame>.GetInstance().BattleLevelid].passCond[0];
            if (id != 0)
            {
                LevelPassCond cond = (LevelPassCond)SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[id].type;
                if (cond == LevelPassCond.CustomerLeave)
                {
                    uib.SetLevelPassReqFail();
                }
            }
        }

    }
    public void OnUseCrazy()
    {
        battleMonitor.crazyCount++;

    }
    #endregion

    #region 引导相关
    /// <summary>
    /// True during tutorial steps 19 to 22, 49 to 50 and 52 to 53 while IsInGuide is set, or during
    /// any special guide. It freezes the battle clock, customer patience and the burn timer.
    /// </summary>
    bool GuideNeedStopTime
    {
        get
        {
            if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide)
            {
                if (
                    (
                        (SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 19 && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 22) ||
                        (SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 49 && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 50) ||
                        (SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex >= 52 && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex <= 53)
                    ))
                {
                    return true;
                }
            }
            if(SingleInstance<GuideDataManager>.GetInstance().inSoecialGuide)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Ends the tutorial step only when the tutorial is active and its current index equals the
    /// given one.
    /// </summary>
    void SendGuideEnd(int index)
    {
        if(SingleInstance<GuideDataManager>.GetInstance().IsInGuide && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }

    /// <summary>
    /// Ends the special guide only when its current id equals the given one.
    /// </summary>
    void SendSpecialGuideEnd(int index)
    {
        if (SingleInstance<GuideDataManager>.GetInstance().currSpecialGuideId == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }
    #endregion

}
/// <summary>
/// 战斗数据获取
/// </summary>
public class BattleMonitor
{
    public int thiefGetCount;
    public int trashGetCount;
    public int customerLeaveCount;
    public int crazyCount;              //使用疯狂模式的次数
}
