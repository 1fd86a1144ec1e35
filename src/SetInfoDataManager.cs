/*
 * When the singleton is created, copies the saved music and sound preferences onto SoundManager,
 * with each mute flag set to the inverse of its stored play flag. The two setters hand the new
 * choice to SetInfoData.
 */
using UnityEngine;

public class SetInfoDataManager : SingleInstance<SetInfoDataManager> {

    public override void OnInstance() {
        base.OnInstance();
        SoundManager.GetInstance().MuteBgm = !SingleInstance<SetInfoData>.GetInstance().BGMIsPlay;
        SoundManager.GetInstance().MuteSound = !SingleInstance<SetInfoData>.GetInstance().SoundIsPlay;
    }

    /// <summary>
    /// 设置背景音乐
    /// </summary>
    /// <param name="isPlay"></param>
    public void SetBGMIsPlay(bool isPlay) {
        SingleInstance<SetInfoData>.GetInstance().SetBGMIsPlay(isPlay);
    }

    /// <summary>
    /// 设置音效
    /// </summary>
    /// <param name="isPlay"></param>
    public void SetSoundPlay(bool isPlay) {
        SingleInstance<SetInfoData>.GetInstance().SetSoundIsPlay(isPlay);
    }



}
