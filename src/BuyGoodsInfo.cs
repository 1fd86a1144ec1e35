/*
 * Persisted purchase state: buy and last times, two bool flags, and two lists of ints.
 */
using System;
using System.Collections.Generic;

public class BuyGoodsInfo : LocalDataBase
{
    public DateTime buyTime;
    public DateTime lastTime;
    public bool fastRchargeGigtIsShow;
    public bool fastRchargeGigtIsReceive;
    public List<int> SingleGoodsIsBuy = new List<int>();
    public List<int> currSignInIndex = new List<int>();
}
