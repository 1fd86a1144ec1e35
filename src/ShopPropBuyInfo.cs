/*
 * Persisted shop purchase state, with both check times starting at CoreData's invalidTime rather
 * than DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

public class ShopPropBuyInfo : LocalDataBase
{
    public bool goodFeelIsover = false;
    public bool propIsover = false;
    public List<int> goodsBuyNmb = new List<int>();
    /// <summary>
    /// Every new instance reads the CoreData singleton, so that singleton must be obtainable
    /// whenever this type is constructed.
    /// </summary>
    public DateTime goodsBuyCheckTime = SingleInstance<CoreData>.GetInstance().invalidTime;
    public string inRechargingGoodsId = String.Empty;
    public DateTime mysticalShopPropBuyCheckTime = SingleInstance<CoreData>.GetInstance().invalidTime;
}
