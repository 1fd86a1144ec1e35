/*
 * Settings panel that switches background music and sound effects on or off and asks before
 * quitting the game. InitUI binds the buttons once, and OnShow rebuilds both toggle labels and the
 * version text from the SetInfoData singleton each time the panel opens. Each toggle reads its
 * current flag from SetInfoData, then changes the label, the SoundManager mute state and the
 * stored setting through SetInfoDataManager together.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 设置
/// </summary>
public class UISet : UICtrlBase
{
    public Button btnBGM;
    public Text txtBtnBGM;

    public Button btnSound;
    public Text txtBtnSound;

    public Button btnSimple;
    public Button btnComplex;
    public Text txtVersion;

    public Button Close;
    public Button btnExitGame;

    public override void InitUI()
    {
        thisUIType = UICtrlType.Set;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        // Each handler runs its action and then plays the click sound.
        UITool.ResetBtnEvent(Close, () =>
        {
            ClosePanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnBGM, () =>
        {
            CtrlBgm();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnSound, () =>
        {
            CtrlSound();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnExitGame, () =>
        {
            // This button plays no click sound; quitting waits for the confirmation dialog.
            ISQuitGame();
        });
    }
    
    public override void OnShow()
    {
        base.OnShow();
        // The labels are rebuilt on every show, so a setting changed elsewhere since the last
        // opening is still shown correctly.
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    void InitView()
    {
        // Enabled shows a white "打开" and disabled a black "关闭"; CtrlBgm and CtrlSound use the same
        // text and colour pairs.
        if (SingleInstance<SetInfoData>.GetInstance().BGMIsPlay == true)
        {
            UITool.SetText(txtBtnBGM, "打开");
            UITool.SetTextColor(txtBtnBGM, Color.white);
        }
        else
        {
            UITool.SetText(txtBtnBGM, "关闭");
            UITool.SetTextColor(txtBtnBGM, Color.black);
        }

        if (SingleInstance<SetInfoData>.GetInstance().SoundIsPlay == true)
        { 
            UITool.SetText(txtBtnSound, "打开");
            UITool.SetTextColor(txtBtnSound, Color.white);
        }
        else
        {
            UITool.SetText(txtBtnSound, "关闭");
            UITool.SetTextColor(txtBtnSound, Color.black);
        }

        // With a build version of 1.2, for example, this shows "当前版本: v1.2".
        UITool.SetText(txtVersion, "当前版本: v" + Application.version);
    }
    //开启关闭背景音乐
    void CtrlBgm()
    {
        // The branch depends on the stored flag, not on the label, and the label is updated here
        // directly instead of through InitView.
        if (SingleInstance<SetInfoData>.GetInstance().BGMIsPlay == true)
        {
            UITool.SetText(txtBtnBGM, "关闭");
            UITool.SetTextColor(txtBtnBGM, Color.black);
            SoundManager.GetInstance().MuteBgm = true;                   
            SingleInstance<SetInfoDataManager>.GetInstance().SetBGMIsPlay(false);
        }
        else
        {
            UITool.SetText(txtBtnBGM, "打开");
            UITool.SetTextColor(txtBtnBGM, Color.white);
            SoundManager.GetInstance().MuteBgm = false;          
            // Clearing the mute flag does not start any music. When no track is present,
            // PlayBGMusic(10) starts one.
            if (!SoundManager.GetInstance().IsHaveBgm)
            {
                SoundManager.GetInstance().PlayBGMusic(10);
            }
            SingleInstance<SetInfoDataManager>.GetInstance().SetBGMIsPlay(true);
        }
    }
    //开启关闭音效
    void CtrlSound()
    {
        // Unlike CtrlBgm, neither branch starts any playback; only the mute flag and the stored
        // setting change.
        if (SingleInstance<SetInfoData>.GetInstance().SoundIsPlay == true)
        {
            UITool.SetText(txtBtnSound, "关闭");
            UITool.SetTextColor(txtBtnSound, Color.black);
            SoundManager.GetInstance().MuteSound = true;
            SingleInstance<SetInfoDataManager>.GetInstance().SetSoundPlay(false);
        }
        else
        {
            UITool.SetText(txtBtnSound, "打开");
            UITool.SetTextColor(txtBtnSound, Color.white);
            SoundManager.GetInstance().MuteSound = false;
            SingleInstance<SetInfoDataManager>.GetInstance().SetSoundPlay(true);
        }
    }

    void ClosePanel()
    {
        UICenter.instance.HideUI(UICtrlType.Set);
    }
    /// <summary>
    /// 是否退出游戏
    /// </summary>
    void ISQuitGame()
    {
        // Only the confirm callback leads to ExitGame; the second callback argument is null.
        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提示", "是否退出游戏？", () =>
        {           
            ExitGame();
        }, null);
    }
    /// <summary>
    /// 回到主页
    /// </summary>
    void ExitGame()
    {
        // In the Unity editor, Application.Quit has no effect.
        Application.Quit();
    }
}
