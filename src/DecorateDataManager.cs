/*
 * Records owned and equipped decorations in DecorateData and notifies subscribers, such as
 * MainMenuCtrl, whenever the equipped list is replaced.
 */
using System;
using System.Collections.Generic;

public class DecorateDataManager : SingleInstance<DecorateDataManager>
{
    public delegate void OnChangeDecorate();
    OnChangeDecorate onChangeDecorateEvent;
    public void GetDecoration(int id)
    {
        SingleInstance<DecorateData>.GetInstance().AddDecorate(id);
    }

    public void CheckAndChangeDecorate(System.Collections.Generic.List<int> data)
    {
        // Subscribers are invoked after the list is stored, so they read the new layout.
        SingleInstance<DecorateData>.GetInstance().SetUsingDecorate(data);
        if(onChangeDecorateEvent != null)
        {
            onChangeDecorateEvent();
        }
    }

    

    public void SetOnChangeDecorate(OnChangeDecorate action, bool isAdd)
    {
		if (isAdd)
		{
            onChangeDecorateEvent += action;
		}
		else
		{
            onChangeDecorateEvent -= action;
		}
    }

    public void AddOwnRewardDecorate(int id)
    {
        // The Contains check keeps each reward decoration id listed once.
        if (!SingleInstance<DecorateData>.GetInstance().OwnRewardDecorate.Contains(id))
        {
            SingleInstance<DecorateData>.GetInstance().AddOwnRewardDecorate(id);
        }
    }
}
