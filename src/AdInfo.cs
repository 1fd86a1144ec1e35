/*
 * Persisted ad state: two DateTime day markers and an int index, held as public fields.
 */
using System;

public class AdInfo : LocalDataBase
{
    public DateTime markRewardAdDay;
    public int rewardAdIndex;
    public DateTime markFastAdDay;

}
