/*
 * Holds two on/off flags, bgmIsPlay and soundIsPlay, in local JSON storage. With no saved file
 * both start as true and are saved immediately. Each setter stores the new value and saves at
 * once, and LoadData must run before either property is read.
 */
using UnityEngine;

public class SetInfoData : SingleInstance<SetInfoData>
{
	private SetInfo setInfo;

	public bool BGMIsPlay
	{
		get
		{
			return setInfo.bgmIsPlay;
		}
	}

	public bool SoundIsPlay
	{
		get
		{
			return setInfo.soundIsPlay;
		}
	}

	public void LoadData()
	{
		setInfo = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<SetInfo>(JsonDataType.Set);
		if (setInfo == null)
		{
			setInfo = new SetInfo();
			setInfo.bgmIsPlay = true;
			setInfo.soundIsPlay = true;
			SaveData();
		}
	}

	public void SaveData()
	{
		SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(setInfo, JsonDataType.Set);
	}

	public void SetBGMIsPlay(bool isPlay)
	{
		setInfo.bgmIsPlay = isPlay;
		SaveData();
	}

	public void SetSoundIsPlay(bool isPlay)
	{
		setInfo.soundIsPlay = isPlay;
		SaveData();
	}
}
