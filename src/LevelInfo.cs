/*
 * Persisted level progress: the current level index, score history, and int lists for claimed
 * rewards, pans and menus.
 */
using System.Collections.Generic;

public class LevelInfo : LocalDataBase
{
    public int currLevelIndex;
    public List<int> historyScore = new List<int>();
    public List<int> receiveRewardLevel = new List<int>(); //已经领奖的菜谱ID数组
    public List<int> pans = new List<int>();               //根据锅具的创建时间升序 判断最大锅具与最小锅具时间是否差 大于最小冷却
    public List<int> menus = new List<int>();              //根据菜的创建时间升序 判断最大菜的创建时间与最小冷却时间是否差 大于于最小冷却时间
}
