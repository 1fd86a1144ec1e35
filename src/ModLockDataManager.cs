/*
 * Decides whether each feature module is locked, waiting to show its unlock notice, or unlocked,
 * using a fixed table of modules and the level index each one needs. The table is rebuilt on
 * creation. GetModLockState compares the table with LevelData.CurrLevelIndex and with the modules
 * that ModLockData records as already notified. ShowModUnlockOver adds a module to that record.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModLockDataManager : SingleInstance<ModLockDataManager>
{
    private Dictionary<int, ModLock> modLockDic = new Dictionary<int, ModLock>();

    public override void OnInstance()
    {
        base.OnInstance();

        InitModLockDic();
    }
    private void InitModLockDic()
    {
        modLockDic.Clear();
        // Module 1 unlocks at level index 13 and module 2 at level index 5; each has two notice
        // lines.
        modLockDic.Add(1, new ModLock(1, 13, new List<string> { "恭喜你解锁了“<color=#FF0000>熟客系统</color>”！\n在这里你可以查看熟客故事和其他熟客信息", "跟熟客搞好关系还会有意想不到的收获哦" }));
        modLockDic.Add(2, new ModLock(2, 5, new List<string> { "恭喜你解锁了“<color=#FF0000>装修系统</color>”！\n大中华食堂终于有了自己的店面", "话不多说，赶紧收集家具打造自己的店面吧！" }));
    }

    public ModLock GetModUnlockData(int id)
    {
        if (modLockDic.ContainsKey(id))
        {
            return modLockDic[id];
        }
        return null;
    }
    //版块解锁状态
    public ModLockState GetModLockState(int id)
    {
        // The unlockMod switch reports every id as Unlock, including ids that are not in the
        // table.
        if (App.instance.unlockMod)
        {
            return ModLockState.Unlock;
        }

        ModLockState currState = ModLockState.Lock;

        // Unknown ids stay Lock. Once CurrLevelIndex reaches the module's index, the state is
        // ShowUnlock until ShowModUnlockOver records it, and Unlock after that. Example: module 2
        // at CurrLevelIndex 5 is ShowUnlock before its notice and Unlock after.
        if (modLockDic.ContainsKey(id))
        {
            if (SingleInstance<LevelData>.GetInstance().CurrLevelIndex >= modLockDic[id].levelIndex)
            {
                if (SingleInstance<ModLockData>.GetInstance().ShowUnlockMod.Contains(id))
                {
                    currState = ModLockState.Unlock;
                }
                else
                {
                    currState = ModLockState.ShowUnlock;
                }
            }
        }
        return currState;
    }

    public void ShowModUnlockOver(int id)
    {
        SingleInstance<ModLockData>.GetInstance().AddToShowUnlockMod(id);
    }
}

/// <summary>
/// Table entry holding a module id, the level index that unlocks it and the notice lines shown when
/// it does.
/// </summary>
public class ModLock
{
    public int id;
    public int levelIndex;
    public List<string> noticeLable = new List<string>();

    public ModLock(int id, int levelIndex, List<string> content)
    {
        this.id = id;
        this.levelIndex = levelIndex;
        this.noticeLable = content;
    }
}
