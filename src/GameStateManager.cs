/*
 * Drives the game's top-level state flow: it registers a handler for each GameState type (Ready,
 * MainMenu, Battle) and switches state by setting it and then invoking the current state's
 * handler. The Ready handler is a coroutine that loads static data, local save data, data managers
 * and SDKs in stages. Between stages it updates the status text on the app-init UI. MainMenu and
 * Battle each start the matching MainGameManager flow, show the home UI and pick a background
 * track.
 */
using UnityEngine;
using System.Collections;

public class GameStateManager : SingleInstance<GameStateManager> {

    private UIAppInit uiAppInit;

    /// <summary>
    /// Looks up the AppInit UI lazily and caches it; while the lookup yields null or a
    /// non-UIAppInit, every access searches again.
    /// </summary>
    private UIAppInit UIAppInitCtrl
    {
        get
        {
            if (uiAppInit == null)
            {
                UICtrlBase uiCtrl = UICenter.instance.GetUI(UICtrlType.AppInit);
                if (uiCtrl != null)
                {
                    uiAppInit = uiCtrl as UIAppInit;
                }
            }
            return uiAppInit;
        }
    }


    public void RegisterGameStateEvent()
    {
        // ChangeGameState depends on these handlers being registered beforehand.
        SingleInstance<GameState>.GetInstance().SetGameStateEvent(GameStateType.Ready, GameReadyEvent);
        SingleInstance<GameState>.GetInstance().SetGameStateEvent(GameStateType.MainMenu, GameMainMenuEvent);
        SingleInstance<GameState>.GetInstance().SetGameStateEvent(GameStateType.Battle, GameBattleEvent);
    }

    public void ChangeGameState(GameStateType state)
    {
        // The state is set before invoking, so the handler that runs belongs to the new state.
        SingleInstance<GameState>.GetInstance().SetGameState(state);
        SingleInstance<GameState>.GetInstance().InvokeCurrStateEvent();
    }

    public void ShowHomeUI()
    {
        UICenter.instance.ShowUI(SingleInstance<GameState>.GetInstance().CurrHomeUI);
    }


    #region 游戏状态处理 Ready
    private void GameReadyEvent()
    {
        // Runs as a coroutine through IEManager, so each WaitForSeconds in ReadyEvent spreads the
        // loading over several frames.
        Singleton<IEManager>.Instance.StartIE(ReadyEvent());
    }
    /// <summary>
    /// 游戏初始化状态
    /// </summary>
    private IEnumerator ReadyEvent()
    {
        Debug.Log("init app start...");
        // Every status update is guarded, so loading still runs when no AppInit UI is registered;
        // only the text is skipped.
        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("准备初始化游戏...");
        }
        yield return new WaitForSeconds(0.1f);

        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("读取静态数据...");
        }
        Debug.Log("load static data...");
        //加载静态数据
        SingleInstance<CoreStaticData>.GetInstance();
        yield return new WaitForSeconds(0.2f);

        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("读取本地数据...");
        }
        Debug.Log("load local data...");
        //加载本地数据
        SingleInstance<PlayerData>.GetInstance().LoadData();
        SingleInstance<PowerRecoveryData>.GetInstance().LoadData();
        SingleInstance<PlayerBagData>.GetInstance().LoadData();
        SingleInstance<LevelData>.GetInstance().LoadData();
        yield return new WaitForSeconds(0.1f);
        SingleInstance<CustomerData>.GetInstance().LoadData();
        SingleInstance<SignInData>.GetInstance().LoadData();
        SingleInstance<GuideData>.GetInstance().LoadData();
        SingleInstance<AdData>.GetInstance().LoadData();
        SingleInstance<SetInfoData>.GetInstance().LoadData();

        yield return new WaitForSeconds(0.1f);
        SingleInstance<MysticalNpcData>.GetInstance().LoadData();
        SingleInstance<InspectData>.GetInstance().LoadData();
        SingleInstance<ModLockData>.GetInstance().LoadData();
        SingleInstance<BuyGoodInfoData>.GetInstance().LoadData();
        SingleInstance<DecorateData>.GetInstance().LoadData();
        SingleInstance<ShopPropBuyInfoData>.GetInstance().LoadData();
        yield return new WaitForSeconds(0.1f);
        // LocalDataCheck is loaded after every other local data set above.
        SingleInstance<LocalDataCheck>.GetInstance().LoadData();

        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("预处理数据...");
        }
        Debug.Log("preprocess  data...");
        //预处理数据
        SingleInstance<GuideDataManager>.GetInstance();
        SingleInstance<AdDataManager>.GetInstance();
        SingleInstance<SignInDataManager>.GetInstance();
        SingleInstance<LevelDataManager>.GetInstance();
        SingleInstance<SetInfoDataManager>.GetInstance();
        SingleInstance<ModLockDataManager>.GetInstance();
        SingleInstance<ShopPropBuyInfoDataManager>.GetInstance();
        yield return new WaitForSeconds(0.2f);

        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("准备开始游戏...");
        }
        Debug.Log("init sdk...");
        //初始化SDK
        SingleInstance<UmengSDKManager>.GetInstance();
        SingleInstance<ShareSDKManager>.GetInstance();
        SingleInstance<OneWaySDKManager>.GetInstance();
        
        yield return new WaitForSeconds(0.5f);

        if (UIAppInitCtrl != null)
        {
            UIAppInitCtrl.SetDesc("点击屏幕开始游戏");
            UIAppInitCtrl.ShowStartView();
        }
        Debug.Log("StartTimeDownCheck...");
        // The offline catch-up runs after all local data loads above.
        StartTimeDownCheck();
        Debug.Log("init app end...");
        // In Debug channel, jumps ahead to a configured level when it is past the saved one. For
        // example, levelStartIndex 5 and CurrLevelIndex 2 gives 4 > 2, so the current index
        // becomes 4. The loop then grants the rewards of levels 0 through 4, including levels
        // already cleared.
        if (App.instance.channelType == Channel.Debug && App.instance.levelStartIndex > 0 && App.instance.levelStartIndex - 1 > SingleInstance<LevelData>.GetInstance().CurrLevelIndex)
        {
            // Clamping keeps LevelList[i] in range for every i below levelStartIndex.
            if (App.instance.levelStartIndex > SingleInstance<CoreStaticData>.GetInstance().LevelList.Count)
            {
                App.instance.levelStartIndex = SingleInstance<CoreStaticData>.GetInstance().LevelList.Count;
            }
            SingleInstance<LevelData>.GetInstance().SetCurrLevelIndex(App.instance.levelStartIndex - 1);
            for (int i = 0; i < App.instance.levelStartIndex; i++)
            {
                SingleInstance<PlayerDataManager>.GetInstance().GetReward(SingleInstance<CoreStaticData>.GetInstance().LevelList[i].reward, CashFrom.System);
            }
        }
        // CheckPay runs at the end of every Ready pass, after the debug jump.
        RechargeSDKCtrl.instance.CheckPay();
    }
    #endregion

    #region 游戏状态 MainMenu
    private void GameMainMenuEvent()
    {

        SingleInstance<MainGameManager>.GetInstance().StartMainMenu();
        ShowHomeUI();
        SoundManager.GetInstance().PlayBGMusic(10);
    }
    #endregion

    #region 游戏状态 Battle
    private void GameBattleEvent()
    {

        // Differs from the MainMenu handler only in the manager call and the music track number.
        SingleInstance<MainGameManager>.GetInstance().StartGame();
        ShowHomeUI();
        SoundManager.GetInstance().PlayBGMusic(8);
    }
    #endregion


    /// <summary>
    /// Catches up recipe updates and power recovery for the time that passed while the game was
    /// closed.
    /// </summary>
    private void StartTimeDownCheck()
    {
        SingleInstance<PlayerBagDataManager>.GetInstance().CheckRecipeUpdate();
        SingleInstance<PowerRecoveryDataManager>.GetInstance().CheckPowerRecovery();
    }

}
