/*
 * Links saved level progress in LevelData, the static level list in CoreStaticData and the current
 * match in MainGame. On creation it pushes the saved pots and menus into MainGameManager's battle
 * presets. After a match, MainGameManager.GameOver calls the checks in order: best score, furthest
 * level reached, then first-win reward. Levels are found by their position in
 * CoreStaticData.LevelList through GetLevelIndexById.
 */
using UnityEngine;

public class LevelDataManager : SingleInstance<LevelDataManager>
{
    /// <summary>
    /// Seeds MainGameManager's presets from LevelData's saved Pots and Menus as soon as this
    /// manager is created.
    /// </summary>
    public override void OnInstance()
    {
        base.OnInstance();

        SetBattleCfg();
    }
    private void SetBattleCfg()
    { 
        SingleInstance<MainGameManager>.GetInstance().SetBattleCooking(
            SingleInstance<LevelData>.GetInstance().Pots,
            SingleInstance<LevelData>.GetInstance().Menus
            );
    }

    /// <summary>
    /// Saves the score only when it is strictly higher than the stored best for the level's
    /// position; a tie keeps the old record.
    /// </summary>
    public void CheckHistory(int id)
    {
        if (SingleInstance<MainGame>.GetInstance().Score > SingleInstance<LevelData>.GetInstance().HistoryScore[GetLevelIndexById(id)])
        {
            SingleInstance<LevelData>.GetInstance().SetHistory(GetLevelIndexById(id), SingleInstance<MainGame>.GetInstance().Score);
        }
    }
    /// <summary>
    /// On a win, raises CurrLevelIndex to the played position if it is further. Unless this is the
    /// last level, it also flags the next level as new. Example: with 10 levels, winning position 3
    /// flags LevelList[4].id, and winning position 9 flags nothing. The flag is set on every win,
    /// not only the first.
    /// </summary>
    public void CheckCurrLevelIndex(int id)
    {
        if (SingleInstance<MainGame>.GetInstance().IsWin)
        {
            int index = GetLevelIndexById(id);
            if (index > SingleInstance<LevelData>.GetInstance().CurrLevelIndex)
            {
                SingleInstance<LevelData>.GetInstance().SetCurrLevelIndex(index);
            }
            if (index < (SingleInstance<CoreStaticData>.GetInstance().LevelList.Count - 1))
            {
                SingleInstance<InspectData>.GetInstance().SetNewLevelId(SingleInstance<CoreStaticData>.GetInstance().LevelList[index + 1].id);
            }
        }
    }
    /// <summary>
    /// Returns true only on the first win of a level id, and records that id so later wins return
    /// false.
    /// </summary>
    public bool CheckLevelReward(int id)
    {
        if (SingleInstance<MainGame>.GetInstance().IsWin && !SingleInstance<LevelData>.GetInstance().ReceiveRewardLevel.Contains(id))
        {
            SingleInstance<LevelData>.GetInstance().AddReceiveRewardLeves(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Saves only when both lists have at least one entry; otherwise nothing is stored.
    /// </summary>
    public void CheckBattleCfg(System.Collections.Generic.List<int> pots, System.Collections.Generic.List<int> menus)
    {
        if (pots.Count >= 1 && menus.Count >= 1)
        {
            SingleInstance<LevelData>.GetInstance().SetBattleCfg(pots, menus);
        }
    }

    /// <summary>
    /// Linear scan of LevelList that takes the first matching id. An id that is not found gives 0,
    /// the same result as the first level.
    /// </summary>
    public int GetLevelIndexById(int id)
    {
        int index = 0;
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().LevelList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().LevelList[i].id == id)
            {
                index = i;
                break;
            }
        }
        return index;
    }
}
