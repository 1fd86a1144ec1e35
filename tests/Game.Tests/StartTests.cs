/*
 * Checks the start of a fresh game, UICenter's panel handling and the home screen of each game
 * state. The first test taps through the start screen and compares the main menu, top bar, music
 * and guide with the data singletons. It then spends coins and relaunches to show the saved
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartLoadsToTheStartButtonAndOpensTheMainMenuWithTheSavedMoneyMusicAndGuide()
    {
        GameRun.Fresh();
        Player.Start();
        Assert.Equal("点击屏幕开始游戏", GameRun.Text("AppInit/txtDesc"));
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));

        Assert.True(UICenter.instance.GetUI(UICtrlType.MainMenu).isShow);
        Assert.Equal(GameStateType.MainMenu, SingleInstance<GameState>.GetInstance().CurrState);
        Assert.Equal(SingleInstance<PlayerData>.GetInstance().Coin.ToString(), GameRun.Text("Top/txtCoin"));
        Assert.Equal(SingleInstance<PlayerData>.GetInstance().Cash.ToString(), GameRun.Text("Top/txtCash"));
        AudioSource music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        // The menu music must be the clip named by sound entry 10, and it must be playing.
        Assert.Equal("Sound/" + SingleInstance<CoreStaticData>.GetInstance().SoundDic[10].name, music.clip.name);
        Assert.True(music.isPlaying);
        Assert.True(UICenter.instance.GetUI(UICtrlType.GuideLabel).isShow);
        Assert.Equal(0, SingleInstance<GuideData>.GetInstance().NoviceGuideIndex);
        Assert.NotNull(SingleInstance<MainMenu>.GetInstance().mainMenuCtrl);

        // Coins are read after spending 99, so the relaunch has to show the amount that was saved.
        SingleInstance<PlayerData>.GetInstance().ChangeCoin(-99);
        int coin = SingleInstance<PlayerData>.GetInstance().Coin;
        GameRun.Restart();
        Player.Start();
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));
        Assert.Equal(coin.ToString(), GameRun.Text("Top/txtCoin"));
    }

    [Fact]
    public void UICenterShowsReshowsAndHidesAPanelWithItsData()
    {
        GameRun.Fresh();
        Player.Start();
        UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, new UIDataWarnPage("A", "first", null, null));
        UICtrlBase page = UICenter.instance.GetUI(UICtrlType.WarnPage);
        Assert.Equal("first", GameRun.Text("WarnPage/txtContent"));
        // Showing the page again with new data reuses the same panel object and replaces its text.
        // ShowUI without data shows the page's text for no data.
        UICenter.instance.ShowUIWithData(UICtrlType.WarnPage, new UIDataWarnPage("B", "second", null, null));
        Assert.Same(page, UICenter.instance.GetUI(UICtrlType.WarnPage));
        Assert.Equal("second", GameRun.Text("WarnPage/txtContent"));
        UICenter.instance.ShowUI(UICtrlType.WarnPage);
        Assert.Equal("内容", GameRun.Text("WarnPage/txtContent"));

        UICenter.instance.HideUI(UICtrlType.WarnPage);
        Assert.False(page.isShow);
        // HideUI clears isShow at once, but the object goes inactive only after a short wait. A
        // panel never opened gives null from GetUI.
        Player.Wait(0.5f);
        Assert.False(page.gameObject.activeSelf);
        Assert.Null(UICenter.instance.GetUI(UICtrlType.Shop));
    }

    [Fact]
    public void EachGameStateHasItsHomeScreen()
    {
        GameRun.Fresh();
        GameState state = SingleInstance<GameState>.GetInstance();
        state.SetGameState(GameStateType.MainMenu);
        Assert.Equal(UICtrlType.MainMenu, state.CurrHomeUI);
        state.SetGameState(GameStateType.Battle);
        Assert.Equal(UICtrlType.Battle, state.CurrHomeUI);
        state.SetGameState(GameStateType.Ready);
        // The Ready state's home screen is AppInit.
        Assert.Equal(UICtrlType.AppInit, state.CurrHomeUI);
    }
}
