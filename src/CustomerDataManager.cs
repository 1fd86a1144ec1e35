/*
 * Tracks relationship progress with customers. It unlocks customers, turns served food into
 * relation points with a penalty for repeats, maps relation to a chapter, and grants chapter
 * rewards once. Base points come from per-food tables in CoreStaticData, indexed by customer
 * number 1 to 9 and by dish level; chapter thresholds and rewards come from CustomerDic.
 * ShowChapter records a chapter as shown and flags a new reward, which CanGetChapterReward and
 * GetChapterReward then gate through the per-customer claimed list.
 */
using UnityEngine;

public class CustomerDataManager : SingleInstance<CustomerDataManager>
{
    public void UnlockCustomer(int id)
    {
        SingleInstance<CustomerData>.GetInstance().AddUnlockCustomer(id);
        SingleInstance<InspectData>.GetInstance().AddNewCustomer(id);
    }

    /// <summary>
    /// Returns the highest index whose threshold the relation reaches, or -1 when none is reached.
    /// For example, thresholds {0,50,120} with relation 80 give 1. The loop never breaks, so with
    /// unsorted thresholds the last matching index wins.
    /// </summary>
    public int GetCustomerChapter(int id)
    {
        int _relation = SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).relation;
        int[] _allrelation = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].chapterNeed;
        int _realChapter = -1;
        for (int i = 0; i < _allrelation.Length; i++)
        {
            if (_relation >= _allrelation[i])
            {
                _realChapter = i;
            }
        }
        return _realChapter;
    }

    public int CustomerGetFood(int customer, int food, int level, out bool isSame)
    {
        int _getRelation = 0;

        int repeatCount = 0;
        // Only the customer's first LastFood entry is checked. A different food or level there
        // leaves repeatCount at 0.
        for (int i = 0; i < SingleInstance<CustomerData>.GetInstance().LastFood.Count; i++)
        {
            if (SingleInstance<CustomerData>.GetInstance().LastFood[i].id == customer)
            {
                if (SingleInstance<CustomerData>.GetInstance().LastFood[i].food == food && SingleInstance<CustomerData>.GetInstance().LastFood[i].level == level)
                {
                    repeatCount = SingleInstance<CustomerData>.GetInstance().LastFood[i].count + 1;
                }
                break;
            }
        }
        // The record is updated before the points are computed, so the next call sees this dish.
        SingleInstance<CustomerData>.GetInstance().SetLastFood(customer, food, level);
        isSame = repeatCount > 0;

        int _baseGetRelation = GetBaseRelation(food, customer, level);
        // 计算最终获得的情缘值 经过减的计算
        if (repeatCount > 0)
        {
            // Each repeat multiplies the base by 0.75 and truncates: base 40 with repeatCount 1
            // gives 30, and with repeatCount 3 gives (int)16.875 = 16. Any result under 5 drops to
            // 1, so 4 becomes 1 while 5 stays 5.
            _getRelation = (int)(_baseGetRelation * Mathf.Pow(0.75f, repeatCount));
            if (_getRelation < 5)
            {
                _getRelation = 1;
            }
        }
        else
        {
            _getRelation = _baseGetRelation;
        }
        SingleInstance<CustomerData>.GetInstance().CustomerAddRelation(customer,_getRelation);
        return _getRelation;
    }

    public void CustomerGetProp(int customer)
    {
        SingleInstance<CustomerData>.GetInstance().CustomerAddRelation(customer, 100);
        SingleInstance<PlayerBagDataManager>.GetInstance().UseGoodFeelProp(1);
    }

    /// <summary>
    /// Level is 1-based, so level 1 reads element 0. A customer outside 1 to 9 gets 0 points.
    /// </summary>
    int GetBaseRelation(int food, int customer, int level)
    {
        int _base = 0;
        switch(customer)
        {
            case 1: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer1[level - 1]; break;
            case 2: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer2[level - 1]; break;
            case 3: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer3[level - 1]; break;
            case 4: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer4[level - 1]; break;
            case 5: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer5[level - 1]; break;
            case 6: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer6[level - 1]; break;
            case 7: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer7[level - 1]; break;
            case 8: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer8[level - 1]; break;
            case 9: _base = SingleInstance<CoreStaticData>.GetInstance().CustomerLikeDic[food].customer9[level - 1]; break;

            default:
                break;
        }
        return _base;
    }

    public void ShowChapter(int customer, int chapterIndex)
    {
        // The chapter is stored before the check, because CanGetChapterReward compares against
        // currShowChapter.
        SingleInstance<CustomerData>.GetInstance().SetCustomerChapter(customer, chapterIndex);
        if (CanGetChapterReward(customer, chapterIndex))
        {
            SingleInstance<InspectData>.GetInstance().AddNewChapterReward(customer);
            var _mainUI = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
            // The main menu may not be open, so it is refreshed only when it is found.
            if (_mainUI != null)
            {
                _mainUI.CheckNew();
            }
        }
    }

    /// <summary>
    /// A reward id of 0 means there is no reward. Otherwise the chapter must already be shown, with
    /// currShowChapter at least chapterIndex, and must not yet be claimed.
    /// </summary>
    public bool CanGetChapterReward(int customer, int chapterIndex)
    {
        int _reward = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[customer].chapterReward[chapterIndex];
        if (_reward == 0)
        {
            return false;
        }
        if (SingleInstance<CustomerData>.GetInstance().GetCustomerState(customer).currShowChapter < chapterIndex ||
            SingleInstance<CustomerData>.GetInstance().IsGetChapterReward(customer, chapterIndex))
        {
            return false;
        }
        return true;
    }

    public void GetChapterReward(int customer, int chapterIndex)
    {
        int _reward = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[customer].chapterReward[chapterIndex];
        if (_reward == 0)
        {
            return;
        }
        // The claim is recorded before the reward is granted and shown, so a second call does
        // nothing.
        if (!SingleInstance<CustomerData>.GetInstance().IsGetChapterReward(customer, chapterIndex))
        {
            SingleInstance<CustomerData>.GetInstance().AddToGetReward(customer, chapterIndex);
            SingleInstance<PlayerDataManager>.GetInstance().GetReward(_reward, CashFrom.Customer);
            UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(new int[] { _reward }));
        }
    }
}
