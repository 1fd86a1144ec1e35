using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 主界面场景：创建和清理餐厅视图(MainMenuCtrl)，并决定哪些熟客坐在店里
/// </summary>
public class MainMenu : SingleInstance<MainMenu>
{
    public MainMenuCtrl mainMenuCtrl;
    private List<MainMenuCustomer> customers = new List<MainMenuCustomer>();

    /// <summary>
    /// 店里的熟客：所有已解锁的客人，每次进入主界面重新生成
    /// </summary>
    public List<MainMenuCustomer> Customers
    {
        get { return customers; }
    }

    public void InitMainMenu()
    {
        InitCustomers();
        mainMenuCtrl = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<MainMenuCtrl>("MainMenuCtrl", ResourceType.MainGame);
        if (!mainMenuCtrl)
        {
            Debug.LogError("mainMenuCtrl is null!");
            return;
        }
        mainMenuCtrl.transform.SetParent(UICenter.instance.tranMainGameRoot);
        (mainMenuCtrl.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        (mainMenuCtrl.transform as RectTransform).sizeDelta = Vector2.zero;
        mainMenuCtrl.transform.localScale = Vector3.one;
        mainMenuCtrl.Init();
    }

    public void ClearMainMenu()
    {
        if (mainMenuCtrl != null)
        {
            mainMenuCtrl.Clear();
            Object.Destroy(mainMenuCtrl.gameObject);
        }
        mainMenuCtrl = null;
    }

    /// <summary>
    /// Every seated regular has something to do once per visit: tapping opens the next chapter when
    /// one is unlocked, otherwise the meal menu; either clears the mark (ClearCustomerEvent).
    /// </summary>
    private void InitCustomers()
    {
        customers.Clear();
        for (int i = 0; i < SingleInstance<CustomerData>.GetInstance().UnlockCostomer.Count; i++)
        {
            customers.Add(new MainMenuCustomer(SingleInstance<CustomerData>.GetInstance().UnlockCostomer[i], true));
        }
    }
}

/// <summary>
/// 店里的一位熟客，isEvent为true时头顶显示提示，点击触发剧情或点菜
/// </summary>
public class MainMenuCustomer
{
    public int id;
    public bool isEvent;

    public MainMenuCustomer(int id, bool isEvent)
    {
        this.id = id;
        this.isEvent = isEvent;
    }
}
