/*
 * Persisted decoration ids in three lists: owned, in use, and owned from rewards.
 */
using System.Collections.Generic;

public class DecorateInfo:LocalDataBase
{
    public List<int> ownDecorate = new List<int>();
    public List<int> usingDecorate = new List<int>();
    public List<int> ownRewardDecorate = new List<int>();
}
