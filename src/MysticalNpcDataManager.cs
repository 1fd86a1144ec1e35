/*
 * Decides whether the mystical NPC may appear again. It compares TimeTool.TimeDelSec between the
 * stored show time and the current network time against ConstData.MYSTICAL_REFRESH_TIME; when that
 * is reached, it stores the passed time and returns true.
 */
using UnityEngine;
using System;

public class MysticalNpcDataManager : SingleInstance<MysticalNpcDataManager>
{
    public MysticalNpcDataManager()
    {
    }

    public bool CheckMysticalShowTime(DateTime dateTime)
    {
        int cooldown = (int)TimeTool.TimeDelSec(SingleInstance<MysticalNpcData>.GetInstance().MysticalNpcShowTime, SingleInstance<CoreData>.GetInstance().CurrNetTime);
        if (cooldown >= ConstData.MYSTICAL_REFRESH_TIME)
        {
            SingleInstance<MysticalNpcData>.GetInstance().SaveMysticalNpcShowTime(dateTime);
            return true;
        }
        return false;
    }
}
