/*
 * Lets the player pick battle items before a level, then spends power and starts the battle. Each
 * time the panel is shown, it rebuilds one PropItem per entry in the battle item list and hides
 * the ready panel. The start button checks the player's power against the level's cost and deducts
 * it. It then collects the ids of the toggled items into selectPropList and passes them to
 * MainGameManager. Last, it switches the game state to Battle. The back button reverses the swap
 * and shows the ready panel again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIPropPanel : UICtrlBase
{
    //道具道具父对象
    public Transform propParrnt;
    //道具使用测试按钮
    public Button btnWork;
    //返回按钮
    public Button btnPropBack;
    //新手引导节点
    public Transform tranGuide;

    //存储道具的列表
    List<PropItem> propList = new List<PropItem>();
    //记录选中的道具
    List<int> selectPropList = new List<int>();

    public UIPropPanel()
    {
    }
    public override void InitUI()
    {
        // Both values are assigned before base.InitUI, so they are already set when the base setup
        // runs.
        thisUIType = UICtrlType.PropPanel;
        thisUICanvasType = UICanvasType.Cover;

        base.InitUI();

        //btn

        UITool.ResetBtnEvent(btnPropBack, () => { 
            ClosePropPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnWork, () => {
            Work();
            SoundManager.GetInstance().PlayBtnSound();
        });

    }

    public override void OnShow()
    {
        base.OnShow();
        // The ready panel is hidden while this panel is up; ClosePropPanel shows it again.
        UICenter.instance.HideUI(UICtrlType.ReadyPanel);
        //初始化道具面板
        InitProp();
    }
    public override void OnHide()
    {
        base.OnHide();
    }

    //初始化道具面板
    void InitProp()
    {      
        // Unity defers Destroy to the end of the frame, so childCount and the child indices do not
        // shift while this loop runs.
        for (int i = 0; i < propParrnt.childCount; i++) {
            if (propParrnt.GetChild(i).gameObject != null) {
                Destroy(propParrnt.GetChild(i).gameObject);
            }
        }
        propList.Clear();

        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().BattleItemList.Count; i++)
        {
            // Each item sits 270 units to the right of the previous one, starting at x = 132; the
            // third item (i = 2) lands at 132 + 540 = 672.
            PropItem item = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<PropItem>("PropItem", ResourceType.UIItem);
            item.transform.localPosition = Vector3.zero;
            item.transform.SetParent(propParrnt);
            item.transform.localScale = Vector3.one;
            (item.transform as RectTransform).anchoredPosition3D = new Vector3(132+i * 270, 0, 0);

            
            // An entry missing from BattleItemDic still gets an item in propList, but its id,
            // icon, text and count are left unset.
            if (SingleInstance<CoreStaticData>.GetInstance().BattleItemDic.ContainsKey(SingleInstance<CoreStaticData>.GetInstance().BattleItemList[i].id))
            {
               item.id=SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[SingleInstance<CoreStaticData>.GetInstance().BattleItemList[i].id].id;
               item.SetPropIcon("battleItem"+item.id);
               item.SetDesc(GetDesc(item.id));
               item.SetPropName(SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[SingleInstance<CoreStaticData>.GetInstance().BattleItemList[i].id].name);
               item.SetPropNumber(SingleInstance<PlayerBagData>.GetInstance().GetOwnItemCount(SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[SingleInstance<CoreStaticData>.GetInstance().BattleItemList[i].id].id));

               // Owning none of an item switches its toggle off, so SendPropInfo will not report
               // it unless the player turns it on.
               if (SingleInstance<PlayerBagData>.GetInstance().GetOwnItemCount(SingleInstance<CoreStaticData>.GetInstance().BattleItemDic[SingleInstance<CoreStaticData>.GetInstance().BattleItemList[i].id].id) == 0) {
                    item.SetPropIsOn(false);
               }
            }
            propList.Add(item);
        }
    }

    /// <summary>
    /// Gives fixed descriptions for item ids 1 to 3; any other id gets an empty string.
    /// </summary>
    string GetDesc(int id) {
        string s=string.Empty;
        switch (id) { 
            case 1:
                s = "关卡时间增加10秒";
                break;
            
            case 2:
                s = "可以代替任何菜品的点心";
                break;
            case 3:
                s = "额外获得10%营业额";
                break;
            default:
                break;
        }
        return s;
    }

    //发送数据
    public void SendPropInfo() {
        //1 === 遍历道具组件列表，把选择的记录下来
        selectPropList.Clear();
        // Only switched-on toggles are collected, in the order of propList, which follows
        // BattleItemList.
        for (int i = 0; i < propList.Count; i++) {
            if (propList[i].btnThis.isOn) {
                selectPropList.Add(propList[i].id);
            }
        }

        //2====发送道具
        SingleInstance<MainGameManager>.GetInstance().SetBattleItem(selectPropList);
    }

    void ClosePropPanel() {
        UICenter.instance.ShowUI(UICtrlType.ReadyPanel);
        UICenter.instance.HideUI(UICtrlType.PropPanel);      
    }

    //开始工作
    void Work()
    { 
        //在这里进行消耗体力的操作
        //如果体力够大于消耗时间就可以进入游戏
        //否则提示提升，否则不能进入游戏
        //消耗体力        
        if (SingleInstance<PlayerData>.GetInstance().Power >= SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].consume)
        {
            // The check uses >=, so power equal to the level cost is enough; for example, power 5
            // with cost 5 leaves 0.
            SingleInstance<PlayerDataManager>.GetInstance().UsePower(SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].consume);

            UICenter.instance.HideUI(UICtrlType.ChangeLevel);
            UICenter.instance.HideUI(thisUIType);


            // Items are sent before the state change to Battle, so the selection is already stored
            // when the battle begins.
            SendPropInfo();
            SingleInstance<MainGameManager>.GetInstance().EndMainMenu();

            //更改游戏状态
            SingleInstance<GameStateManager>.GetInstance().ChangeGameState(GameStateType.Battle);
        }
        else {
            // When power is short, only a warning appears; the panel stays open and no power is
            // spent.
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "您的体力不足！！！", () => {
                SingleInstance<CoverViewManager>.GetInstance().HideWarnPage();
            });
        }
    }
}
