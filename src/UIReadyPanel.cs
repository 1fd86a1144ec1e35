/*
 * Drives the pre-battle setup screen, where the player fills pan slots and dish slots and sees the
 * level's conditions. Each time the screen is shown, it loads the pans and dishes (from
 * MainGameManager's pre-battle lists, or from LevelData when those are null or empty), draws every
 * slot and rebuilds the condition rows. Picking or removing a pan clears any dish slot that needed
 * a pan no longer present. Any pan or dish change recomputes which owned dishes can still be
 * chosen and rechecks the level conditions, which decide whether confirm or unmet is shown.
 * Confirming needs at least one pan and one dish; it opens the prop panel and passes the selection
 * to MainGameManager and LevelDataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class UIReadyPanel : UICtrlBase
{
    public Button btnBack;
    public Button btnCnfirm;
    public Button btnUnmet; //关卡条件未达成
    /// <summary>
    /// Not read or assigned anywhere in this class.
    /// </summary>
    private LevelCfgCond levelCfgCond;
    public List<ReadyCfgPassItem> itemList = new List<ReadyCfgPassItem>();


    //三个通关条件
    public Transform readyCfgPassItemParent;

    //新手引导储备
    public ReadyItem guideItem1;
    public ReadyItem guideItem2;

    



    //锅具列表
    UnityEngine.Vector3 itemPos = new Vector3(-110, -160, 0);
    /// <summary>
    /// The step is negative, so each condition row is placed 210 units further left than the one
    /// before it.
    /// </summary>
    int itemSpacing = -210;
    /// <summary>
    /// One pan id per slot, where 0 means an empty slot; ChoicePot and DeletePot write it by slot
    /// index.
    /// </summary>
    List<int> pot = new List<int>();
    /// <summary>
    /// The pan slot whose picker list is open; a pan picked from that list is stored into this
    /// slot.
    /// </summary>
    int potNum;
    public List<Button> btnPotList;  //锅Button
    public List<Text> textPotList;  //锅名Label
    public List<Image> imaPotList;  //锅图片 Image
    public List<Transform> potTextBg;//锅名背景
    public List<Transform> potBg;//锅图片背景
    public List<Button> btnDeletePotList;    //锅具删除btn
    public Transform tranPotListPanel;  //锅选择区界面
    public List<Transform> potCurrImg;  //当前选中索引
    public UIWarpContent warpOwnPans; // 拥有的锅瀑布列表盒子
    public Button btnClosePot;
    public Button btnPot1;       //先使用一个作为新手引导测试
    public Button btnPot2;

    //菜单列表
    List<int> canSelectedRecipes = new List<int>();   //本关可以选择的点心
    /// <summary>
    /// The dish slot that the dish picker list will fill; it is read when a list row is clicked,
    /// not when the row is built.
    /// </summary>
    int currMenuIndex;  //当前选择的是几号位置的点心   
    /// <summary>
    /// One dish id per slot, where 0 means an empty slot; GetCanSelectedRecipes leaves out any dish
    /// already here.
    /// </summary>
    List<int> menus = new List<int>();
    public List<Button> btnMenuList;  //菜单Button
    public List<Text> textMenuList;  //菜单Label
    public List<Transform> menuTextBg;//菜单名背景
    public List<Image> menuBg;//菜单图片Image
    public List<Button> deleteMenuList;    //菜单删除btn
    public Transform tranMenuListPanel;  //菜单选择区界面
    public UIWarpContent warpRecipes; // 拥有的菜单瀑布列表盒子
    public List<ReadyItem> menuReadyItem;
    public List<Transform> menuCurrImg;  //当前选中索引
    public Text txtTipMenu;
    public Button btnCloseMenu;
    public Button btnMenu1;      //先使用一个作为新手引导测试


    LevelInfo levelInfo;
    public UIReadyPanel()
    {
    }

    /// <summary>
    /// The button lists are indexed from 0 up to ConstData.MAX_POT_COUNT and MAX_MENU_COUNT, so
    /// each list needs at least that many entries.
    /// </summary>
    public override void InitUI()
    {
        thisUIType = UICtrlType.ReadyPanel;
        thisUICanvasType = UICanvasType.Cover;

        base.InitUI();
        showSound = 0;
        //返回关卡
        UITool.ResetBtnEvent(btnBack, () => {
            BackChangeLevel();
            SoundManager.GetInstance().PlayBtnSound();
        });

        //确认关卡
        UITool.ResetBtnEvent(btnCnfirm, () => { 
            // The confirm button plays no click sound here, unlike the other buttons.
            OpenPropPanel();
        });

        //锅 按钮监听
        for (int i = 0; i < ConstData.MAX_POT_COUNT; i++) {
            // Copying i gives each lambda its own slot index; capturing i itself would give every
            // button the value left after the loop.
            int _index = i;
            UITool.ResetBtnEvent(btnPotList[_index], () => {
                AddPot(_index);
                SoundManager.GetInstance().PlayBtnSound();
            });
            UITool.ResetBtnEvent(btnDeletePotList[_index], () => {
                DeletePot(_index);
                SoundManager.GetInstance().PlayBtnSound();
            });
        }


        //菜 按钮监听
        for (int i = 0; i < ConstData.MAX_MENU_COUNT; i++) {
            int _index = i;
            UITool.ResetBtnEvent(btnMenuList[_index], () => {
                AddMenu(_index);
                SoundManager.GetInstance().PlayBtnSound();
            });
            UITool.ResetBtnEvent(deleteMenuList[_index], () => {
                DeleteMenu(_index);
                SoundManager.GetInstance().PlayBtnSound();
            });
        }

        //关闭锅列表
        UITool.ResetBtnEvent(btnClosePot, () => {
            ClosePot();
            SoundManager.GetInstance().PlayBtnSound();
        });
        //关闭菜单列表
        UITool.ResetBtnEvent(btnCloseMenu, () => {
            CloseMenu();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        // Runs on every show, so slots and condition rows reflect the current level and saved
        // choices each time.
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();

        // Both picker lists are closed on hide, so the screen never reopens with a list left open.
        UITool.SetGameObjectActive(tranPotListPanel, false);
        UITool.SetGameObjectActive(tranMenuListPanel, false);
    }
    //界面展示
    void InitView() {
        //获取数据
        InitData();

        //界面显示 锅
        for (int i = 0; i < pot.Count; i++) {
            InitPan(i, pot[i]);
        }
        //界面显示 菜单
        for (int i = 0; i < menus.Count; i++) {
            InitMenu(i, menus[i]);
        }
        // This runs after InitData, so its result overrides the confirm/unmet state set inside
        // InitLevelCfgCond.
        LevelCfgCondIsOK();
    }
    //初始化数据
    void InitData()
    {
        // Pans must load before dishes, because InitRecipesData filters selectable dishes by the
        // pans in pot.
        InitPanData();
        InitRecipesData();
        InitLevelCfgCond();

    }

    //将拿到的三条limitCond的数据展示到界面上
    void ShowLevelCond(List<string> content)
    {

        for (int i = 0; i < content.Count; i++)
        {
            // Each row is a fresh instance; InitLevelCfgCond destroys the old rows before this
            // runs, so rows do not pile up.
            ReadyCfgPassItem item = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<ReadyCfgPassItem>("ReadyCfgPassItem", ResourceType.UIItem);
            item.SetItemTxt(content[i]);

            item.transform.SetParent(readyCfgPassItemParent);
            item.transform.localScale = Vector3.one;
            (item.transform as RectTransform).anchoredPosition3D = itemPos + new Vector3(itemSpacing * i, 0, 0);

            itemList.Add(item);
        }

    }

    //初始化关卡达成条件
    void InitLevelCfgCond()
    {

        //进入到这个界面必须销毁掉生成的对象
        for (int i = 0; i < itemList.Count; i++)
        {

            // Rows built the last time the screen was shown are removed first; without this, each
            // show would add another set.
            Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
        List<string> limitCondList = new List<string>();  //限制条件中文字列表

        // The score target is always the first row, so the list has at least one entry even when
        // there are no other conditions.
        string str = "营业额达到|" + SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].score.ToString();
        limitCondList.Add(str);


        //查表cfgCond
        //关卡条件 限制条件
        int[] levelCfg = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].cfgCond;

        for (int i = 0; i < levelCfg.Length; i++)
        {
            // Zero entries in cfgCond and passCond are placeholders; only nonzero codes become
            // text rows.
            if (levelCfg[i] != 0) {
                limitCondList.Add(UITool.GetLevelCfgCondLabel(levelCfg[i]));
            }
        }
        //关卡条件 过关条件
        int[] levelCond = SingleInstance<CoreStaticData>.GetInstance().LevelDic[SingleInstance<MainGameManager>.GetInstance().BattleLevelId].passCond;

        for (int i = 0; i < levelCond.Length; i++)
        {
            if (levelCond[i] != 0) {
                limitCondList.Add(UITool.GetlevelCondLabel(levelCond[i]));
            }
        }

        ShowLevelCond(limitCondList);
        int num = 0;
        for (int i = 0; i < levelCfg.Length; i++) {
            if (levelCfg[i] == 0) {
                num++;
            }
        }
        // Confirm is shown only when every cfgCond entry is 0; for example, cfgCond [0, 0] shows
        // it and [0, 4] shows unmet. InitView then rechecks this through LevelCfgCondIsOK.
        if (levelCfg.Length == num) {
            UITool.SetGameObjectActive(btnCnfirm, true);
            UITool.SetGameObjectActive(btnUnmet, false);
        }
        else
        {
            UITool.SetGameObjectActive(btnUnmet, true);
            UITool.SetGameObjectActive(btnCnfirm, false);
        }
    }
    //===========================================界面和界面操作
    //返回菜单
    void BackChangeLevel() {
        UICenter.instance.HideUI(UICtrlType.ReadyPanel);     
    }

    /* 锅具列表区域 */
    #region pot
    //获取 锅 数据
    void InitPanData() {
        // The saved pre-battle list is used only when it is non-null and non-empty; otherwise the
        // pans come from LevelData.Pots. pot is always cleared first.
        if (SingleInstance<MainGameManager>.GetInstance().PreBattlePan != null) {
            if (SingleInstance<MainGameManager>.GetInstance().PreBattlePan.Count != 0) {
                pot.Clear();
                for (int i = 0; i < SingleInstance<MainGameManager>.GetInstance().PreBattlePan.Count; i++)
                {
                    pot.Add(SingleInstance<MainGameManager>.GetInstance().PreBattlePan[i]);
                }
            }
            else
            {
                pot.Clear();
                for (int i = 0; i < SingleInstance<LevelData>.GetInstance().Pots.Count; i++)
                {
                    pot.Add(SingleInstance<LevelData>.GetInstance().Pots[i]);
                }
            }
        }
        else
        {
            pot.Clear();
            for (int i = 0; i < SingleInstance<LevelData>.GetInstance().Pots.Count; i++)
            {
                pot.Add(SingleInstance<LevelData>.GetInstance().Pots[i]);
            }
        }
    }
    //初始化单个锅具
    void InitPan(int index, int id)
    {
        // The name and image backgrounds show only for a filled slot.
        UITool.SetGameObjectActive(potTextBg[index], id != 0);
        UITool.SetGameObjectActive(potBg[index], id != 0);

        if (id == 0)
        {
            UITool.SetText(textPotList[index], string.Empty);
            UITool.SetImg(btnPotList[index].image, SingleInstance<ResourceManager>.GetInstance().GetSprite("empty", SpriteType.Common));
        }
        else {
            UITool.SetImg(btnPotList[index].image, SingleInstance<ResourceManager>.GetInstance().GetSprite("selected", SpriteType.Common));
            // The slot gets the selected frame even when the id is missing from PanDic, but then
            // its name and icon keep their old values.
            if (SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(id))
            {
                UITool.SetText(textPotList[index], SingleInstance<CoreStaticData>.GetInstance().PanDic[id].name);
                UITool.SetImg(imaPotList[index], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().PanDic[id].icon, SpriteType.Common), true);
            }
        }
    }

    //增加锅具选择
    void AddPot(int index)
    {
        // The slot index is kept in a field, because the list rows built below read it when
        // clicked.
        potNum = index;     
        UITool.SetGameObjectActive(tranPotListPanel, true);
        for (int i = 0; i < potCurrImg.Count; i++) {
            UITool.SetGameObjectActive(potCurrImg[i], false);
        }
        // Only the slot being edited keeps its highlight; opening the pan list also closes the
        // dish list.
        UITool.SetGameObjectActive(potCurrImg[potNum], true);
        UITool.SetGameObjectActive(tranMenuListPanel, false);
        InitWarpOwnPan(index);
    }
    //锅具列表初始化
    void InitWarpOwnPan(int index)
    {
        int count = SingleInstance<PlayerBagData>.GetInstance().OwnPan.Count;

        warpOwnPans.goItemPrefabName = "ReadyItem";
        warpOwnPans.onInitializeItem = OnPotItemInit;

        // The list holds every owned pan, not only those still unused in other slots.
        warpOwnPans.Init(count);

    }

    void OnPotItemInit(GameObject go, int dataIndex)
    {
        ReadyItem item = go.GetComponent<ReadyItem>();

        // Owned pans missing from PanDic get no icon and no click handler on their row.
        if (item != null && SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(SingleInstance<PlayerBagData>.GetInstance().OwnPan[dataIndex]))
        {
            item.SetIcon(SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<PlayerBagData>.GetInstance().OwnPan[dataIndex]].icon);//锅的id
            
            UITool.ResetBtnEvent(item.btnReadyItem, () => {
                // potNum is read at click time, so the pan goes to the slot most recently opened
                // through AddPot.
                ChoicePot(potNum, SingleInstance<PlayerBagData>.GetInstance().OwnPan[dataIndex]);
                SoundManager.GetInstance().PlayBtnSound();
            });

        }

    }

    //选择锅具
    void ChoicePot(int index, int id)
    {
        // Picking the pan already in this slot returns at once, and the pan list stays open.
        if (pot[index] == id) {//已经选过此锅具了，不能重复选则           
            return;
        }
        //获取未选择状态下的锅具ID
        int panId = pot[index];

        // The old id is read before the slot is overwritten, so UpdateMenuWithDeletePan can clear
        // dishes that used it.
        UITool.SetGameObjectActive(tranPotListPanel, false);
        pot[index] = id;
        InitPan(index, id);

        //若锅具改变，先将有关菜单清除，
        UpdateMenuWithDeletePan(panId);

        //刷新可选择菜单
        GetCanSelectedRecipes();
        LevelCfgCondIsOK();
    }


    //删除锅具
    void DeletePot(int index)
    {

        //获取未选择状态下的锅具ID
        int panId = pot[index];
        // The slot becomes 0 and is redrawn as empty; dishes that needed this pan are cleared
        // next, unless another slot holds the same pan.
        pot[index] = 0;
        InitPan(index, pot[index]);

        //若锅具删除，先将有关菜单清除，
        UpdateMenuWithDeletePan(panId);
        //刷新可选择菜单

        GetCanSelectedRecipes();
        LevelCfgCondIsOK();

    }

    //关闭锅具列表
    void ClosePot()
    {
        UITool.SetGameObjectActive(tranPotListPanel, false);
    }

    /// <summary>
    /// Counts filled pan slots; with none, it shows a warning and returns false, so a caller only
    /// has to check the result.
    /// </summary>
    public bool IshavePot()
    {
        int num = 0;
        for (int i = 0; i < pot.Count; i++)
        {
            if (pot[i] != 0)
            {
                num++;
            }
        }
        if (num == 0)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "请选择锅具！！！", () => {
                SingleInstance<CoverViewManager>.GetInstance().HideWarnPage();
            });
            return false;
        }
        else {
            return true;
        }
    }
    #endregion


    /* 菜单列表区域 */
    #region menu

    //初始化菜单数据
    void InitRecipesData()
    {
        // Same fallback as InitPanData: the saved pre-battle dishes if non-null and non-empty,
        // otherwise LevelData.Menus.
        if (SingleInstance<MainGameManager>.GetInstance().PreBattleRecipes != null)
        {
            if (SingleInstance<MainGameManager>.GetInstance().PreBattleRecipes.Count != 0)
            {
                menus.Clear();
                for (int i = 0; i < SingleInstance<MainGameManager>.GetInstance().PreBattleRecipes.Count; i++)
                {
                    menus.Add(SingleInstance<MainGameManager>.GetInstance().PreBattleRecipes[i]);
                }
            }
            else
            {
                menus.Clear();
                for (int i = 0; i < SingleInstance<LevelData>.GetInstance().Menus.Count; i++)
                {
                    menus.Add(SingleInstance<LevelData>.GetInstance().Menus[i]);
                }
            }
        }
        else
        {

            menus.Clear();
            for (int i = 0; i < SingleInstance<LevelData>.GetInstance().Menus.Count; i++)
            {
                menus.Add(SingleInstance<LevelData>.GetInstance().Menus[i]);
            }
        }
        // Depends on pot being filled already, which InitData ensures by loading pans first.
        GetCanSelectedRecipes();
    }

    //获取本关可以选择的菜
    void GetCanSelectedRecipes()
    {
        canSelectedRecipes.Clear();
        for (int i = 0; i < SingleInstance<PlayerBagData>.GetInstance().OwnRecipes.Count; i++)
        {
            // A dish qualifies when it is in RecipesDic, its pan is in one of the pot slots and it
            // is not already on a dish slot. For example, with pot [3, 0] only owned dishes cooked
            // in pan 3 that are not yet on a slot are listed.
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i])
                && pot.Contains(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]].pan)
                && !menus.Contains(SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]))//菜品拥有
            {
                canSelectedRecipes.Add(SingleInstance<PlayerBagData>.GetInstance().OwnRecipes[i]);
            }
        }
        // A dish list left open (a pan or dish was deleted) is built again, so its rows match the
        // list they index.
        if (tranMenuListPanel.gameObject.activeSelf)
        {
            InitWarpRecipes();
        }

    }

    //初始化单个菜单
    void InitMenu(int index, int id)
    {
        // An empty slot clears its text, hides both backgrounds and shows the empty frame.
        if (id == 0)
        {
            UITool.SetText(textMenuList[index], string.Empty);
            UITool.SetGameObjectActive(menuTextBg[index], false);
            UITool.SetGameObjectActive(menuBg[index], false);
            UITool.SetImg(btnMenuList[index].image, SingleInstance<ResourceManager>.GetInstance().GetSprite("empty", SpriteType.Common));
        }
        else
        {
            UITool.SetImg(btnMenuList[index].image, SingleInstance<ResourceManager>.GetInstance().GetSprite("selected", SpriteType.Common));
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(id))
            {
                UITool.SetGameObjectActive(menuTextBg[index], true);
                UITool.SetGameObjectActive(menuBg[index], true);
                string recipesLevel = string.Empty;
                // Levels 1, 2 and 3 pick price index 0, 1 and 2 and a matching grade label; any
                // other level gives no label and no price.
                if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 1)
                {
                    recipesLevel = "初级";
                    menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[0]);
                }
                else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 2)
                {
                    recipesLevel = "中级";
                    menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[1]);
                }
                else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 3)
                {
                    recipesLevel = "高级";
                    menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[2]);
                }
                    UITool.SetText(textMenuList[index], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].name + recipesLevel);
                    // The dish icon is chosen by level − 1, so level 2 uses icon[1].
                    UITool.SetImg(menuBg[index], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level - 1], SpriteType.Recipe));
                    //调料图片
                    string imageProp1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
                    string imageProp2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
                    string imageProp3 = string.Empty;
                    // prop2 equal to 0 means the dish has no third seasoning, so its image name
                    // stays empty.
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
                    {
                        imageProp3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
                    }
                    // The first image is the icon of the pan that the dish needs.
                    menuReadyItem[index].SetPropImage(SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].pan].icon, imageProp1, imageProp2, imageProp3);    
            }
        }

    }

    void AddMenu(int index)
    {
        currMenuIndex = index;
        for (int i = 0; i < menuCurrImg.Count; i++)
        {
            UITool.SetGameObjectActive(menuCurrImg[i], false);
        }
        // Only the slot being filled keeps its highlight; the dish list is opened before the pan
        // check, which may close it again.
        UITool.SetGameObjectActive(menuCurrImg[currMenuIndex], true);
        UITool.SetGameObjectActive(tranMenuListPanel, true);

        // The tip text shows only when no owned dish fits the chosen pans.
        if (canSelectedRecipes.Count > 0)
        {
            UITool.SetGameObjectActive(txtTipMenu, false);
        }
        else
        {
            //菜单提示却拥有菜单锅具，不然提示NPC
            UITool.SetGameObjectActive(txtTipMenu, true);
        }
        // IshavePot shows its own warning when every pan slot is empty; the dish list is then
        // closed again.
        if (IshavePot())
        {
            UITool.SetGameObjectActive(tranPotListPanel, false);
            InitWarpRecipes();
        }
        else
        {
            UITool.SetGameObjectActive(tranMenuListPanel, false);
        }
        
    }

    //菜单列表 初始化
    void InitWarpRecipes()
    {
        // The row count equals canSelectedRecipes at this moment; OnWarpItemInit indexes that same
        // list.
        int count = canSelectedRecipes.Count;

        warpRecipes.goItemPrefabName = "ReadyItem";
        // Clearing the callback before adding the handler keeps exactly one handler, however many
        // times the list is rebuilt.
        warpRecipes.onInitializeItem = null;
        warpRecipes.onInitializeItem += OnWarpItemInit;

        // The content goes back to the top and running scroll coroutines stop, so a rebuilt list
        // does not keep an old scroll motion.
        warpRecipes.content.anchoredPosition3D = Vector3.zero;
        warpRecipes.scrollRect.StopAllCoroutines();
        warpRecipes.Init(count);
    }
    //每道菜品的初始化
    void OnWarpItemInit(GameObject go, int dataIndex)
    {
        ReadyItem item = go.GetComponent<ReadyItem>();
        int id = canSelectedRecipes[dataIndex];
        if (item != null)
        {
            string recipesLevel = string.Empty;
            if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(canSelectedRecipes[dataIndex]).level == 1)
            {
                recipesLevel = "初级";                
            }
            else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(canSelectedRecipes[dataIndex]).level == 2)
            {
                recipesLevel = "中级";
            }
            else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(canSelectedRecipes[dataIndex]).level == 3)
            {
                recipesLevel = "高级";
            }
            item.SetItemName(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[canSelectedRecipes[dataIndex]].name + recipesLevel);
            item.SetMenuIcon(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[canSelectedRecipes[dataIndex]].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(canSelectedRecipes[dataIndex]).level - 1]);
            item.SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[canSelectedRecipes[dataIndex]].price[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(canSelectedRecipes[dataIndex]).level-1]);
            // Even rows show the background and odd rows hide it, which gives alternating stripes.
            if (dataIndex % 2 == 0)
            {
                item.SetBGActive(true);
            }
            else
            {
                item.SetBGActive(false);
            }

            //图片显示 的初始化
            //调料图片
            string imageProp1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
            string imageProp2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
            string imageProp3 = string.Empty;
            if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
            {
                imageProp3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
            }
            item.SetPropImage(SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].pan].icon, imageProp1, imageProp2, imageProp3);
            UITool.ResetBtnEvent(item.btnReadyItem, () =>
            {
                // Both values are read at click time: the slot chosen last in AddMenu and the
                // entry now at dataIndex.
                ChoiceMenu(currMenuIndex, canSelectedRecipes[dataIndex]);
                SoundManager.GetInstance().PlayBtnSound();
            });

        }

    }

    //选择菜单
    void ChoiceMenu(int index, int id)
    {
        //调料图片
        string imageProp1 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[0]].icon;
        string imageProp2 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop1[1]].icon;
        string imageProp3 = string.Empty;
        if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2 != 0)
        {
            imageProp3 = SingleInstance<CoreStaticData>.GetInstance().PropDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].prop2].icon;
        }
        // Repeats the slot drawing done in InitMenu, but for the newly picked dish.
        menuReadyItem[index].SetPropImage(SingleInstance<CoreStaticData>.GetInstance().PanDic[SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].pan].icon, imageProp1, imageProp2, imageProp3);

        UITool.SetImg(menuBg[index], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].icon[SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level-1], SpriteType.Recipe));
        string recipesLevel = string.Empty;
        if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 1)
        {
            recipesLevel = "初级";          
            menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[0]);
        }
        else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 2)
        {
            recipesLevel = "中级";          
            menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[1]);
        }
        else if (SingleInstance<PlayerBagData>.GetInstance().GetRecipesState(id).level == 3)
        {
            recipesLevel = "高级";            
            menuReadyItem[index].SetMenuMoney(SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].price[2]);
        }
        UITool.SetText(textMenuList[index], SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].name + recipesLevel);
        UITool.SetGameObjectActive(menuTextBg[index], true);
        UITool.SetGameObjectActive(menuBg[index], true);

        UITool.SetGameObjectActive(tranMenuListPanel, false);
        // The dish is stored before the refresh below, so GetCanSelectedRecipes drops it from the
        // selectable list.
        menus[index] = id;
        GetCanSelectedRecipes();
        LevelCfgCondIsOK();
    }
    //删除菜单
    void DeleteMenu(int index)
    {
        // The slot is emptied and redrawn; the refresh then lets the removed dish appear in the
        // list again if its pan is still present.
        menus[index] = 0;
        InitMenu(index, menus[index]);
        GetCanSelectedRecipes();
        LevelCfgCondIsOK();

    }
    //删除锅具，更新菜单
     void UpdateMenuWithDeletePan(int panId)
    {
        // Runs only when no remaining slot still holds the old pan, so two slots with the same pan
        // keep their dishes when one is removed.
        if (!pot.Contains(panId))
        {
            for (int i = 0; i < menus.Count; i++) { 
                if (menus[i] != 0)
            {
                // Each filled dish slot is looked up in RecipesDic, so every stored dish id must
                // be a key there.
                if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic[menus[i]].pan == panId)
                {
                    menus[i] = 0;
                    InitMenu(i, 0);
                }
            }
            }
        }
    }
    /// <summary>
    /// Counts filled dish slots; with none, it shows a warning and returns false.
    /// </summary>
    public bool IshaveMenu()
    {
        int num=0;
        for (int i = 0; i < menus.Count; i++) {
            if (menus[i] != 0) {
                num++;
            }
        }
        if (num == 0)
        {
            SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "请选择菜单！！！", () => {
                SingleInstance<CoverViewManager>.GetInstance().HideWarnPage();
            });
            return false;
        }
        else {
            return true;
        }
    }
    //关闭菜单列表
    void CloseMenu()
    {
        UITool.SetGameObjectActive(tranMenuListPanel, false);
    }
    #endregion



    //打开道具选择界面
    void OpenPropPanel()
    {
        // With && the dish check runs only after the pan check passes, so at most one warning
        // appears.
        if (IshavePot()&&IshaveMenu()) {
            // Showing the prop panel also hides this one, through the prop panel's OnShow.
            UICenter.instance.ShowUI(UICtrlType.PropPanel);

            SendPotAndMenuInfo();
            // The same pot and menus lists go to LevelDataManager, so the next visit can load them
            // again.
            SendPotAndMenuInfoToLocal();
        }
    }

    //判断关卡是否满足条件
    void LevelCfgCondIsOK() {

        // The check receives the live pot and menus lists, including the 0 entries for empty
        // slots.
        if (SingleInstance<MainGameManager>.GetInstance().CheckLevelCfgCond(SingleInstance<MainGameManager>.GetInstance().BattleLevelId, pot, menus))
        {
            UITool.SetGameObjectActive(btnCnfirm, true);
            UITool.SetGameObjectActive(btnUnmet, false);
        }
        else
        {
            UITool.SetGameObjectActive(btnCnfirm, false);
            UITool.SetGameObjectActive(btnUnmet, true);
        }
    }

    //发送锅和菜单
    public void SendPotAndMenuInfo()
    {
        //设置 battle 的 锅 和菜单
        SingleInstance<MainGameManager>.GetInstance().SetBattleCooking(pot, menus);     
    }
    public void SendPotAndMenuInfoToLocal() {
        //将信息存储本地，做下次启动数据加载

        //存储本地信息
        SingleInstance<LevelDataManager>.GetInstance().CheckBattleCfg(pot, menus);
    }

}
