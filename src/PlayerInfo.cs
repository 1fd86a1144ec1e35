/*
 * Persisted player profile: id, creation and last login times, currency and power counts, head
 * icon, and a list of strings.
 */
using System;
using System.Collections.Generic;

public class PlayerInfo : LocalDataBase
{
    public string playerId;
    public DateTime createTime;
    public DateTime lastLoginTime;
    public int coin;//金币
    public int cash;//钻石
    public int power;//体力
    public int headIcon;//头像
    public List<string> sharedRecipe = new List<string>();//独家配方
}
