/*
 * Holds the sign-in progress record, loaded through LocalFileManager under SignIn; when nothing
 * loads, LoadData creates one at index 0 with CoreData's invalidTime and saves it, so it must run
 * before the other members. Every change is saved at once, and ResetCurrSignIndex restores those
 * same defaults.
 */
using System;

public class SignInData : SingleInstance<SignInData>
{
    private SignInInfo singInData;

    public void LoadData()
    {
        singInData = SingleInstance<LocalFileManager>.GetInstance().GetJsonData<SignInInfo>(JsonDataType.SignIn);
        if (singInData == null)
        {
            singInData = new SignInInfo();
            singInData.currSignInIndex = 0;
            singInData.lastTime = SingleInstance<CoreData>.GetInstance().invalidTime;
            SaveData();
        }
    }

    public void SaveData()
    {
        SingleInstance<LocalFileManager>.GetInstance().SaveLocalData(singInData, JsonDataType.SignIn);
    }

    public int CurrSignInIndex
    {
        get{ return singInData.currSignInIndex;}
    }

    public DateTime LastTime
    {
        get { return singInData.lastTime; }
    }

    public void AddCurrSignIndex()
    {
        // No upper bound is applied here.
        singInData.currSignInIndex++;
        SaveData();
    }

    public void SetLastTime(DateTime LastTime)
    {
        singInData.lastTime = LastTime;
        SaveData();
    }

    public void ResetCurrSignIndex()
    {
        singInData.currSignInIndex = 0;
        singInData.lastTime = SingleInstance<CoreData>.GetInstance().invalidTime;
        SaveData();
    }
}
