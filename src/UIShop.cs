/*
 * Runs a Unity shop window with five tabs, each a scrolling list built by a UIWarpContent:
 * recharge gift packs of two kinds, monthly cards, props paid with coin or cash, and decorations.
 * A tab button calls ChangeBtnState, which restyles all five tab buttons, shows one panel and
 * calls that tab's Init method. Each Init method rebuilds its data list from static config and
 * player records, then calls Init(count) on its warp content, whose row callback fills a ShopItem
 * and binds its buy button. Prop and decoration purchases spend coin or cash at once and update
 * the row in place. Recharge purchases go through RechargeManager, whose result callback is
 * registered in OnShow and removed in OnHide; OnRechargeSuccess relies on BuyCash having stored
 * the clicked row first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIShop : UICtrlBase
{
    /// <summary>
    /// Set in OnShow by casting thisUIData; its btnState picks the tab that is opened first.
    /// </summary>
    private UIDataGoods goodsData;

    public Button btnGift;
    public Button btnGift2;
    public Button btnProp;
    public Button btnDecoration;
    public Button btnMonthlyCard;

    public Sprite sprSelect;
    public Sprite sprNotSelect;

    public Transform tranGiftPanel;
    public Transform tranPropPanel;
    public Transform tranMonthlyCardPanel;
    public Transform tranGift2Panel;
    public Transform tranDecorationPanel;

    public Button btnGiftLast;
    public Button btnGiftNext;
    public UIWarpContent warpGoods;

    public Button btnClosePanel;

    public Transform tranGoodsParent;
    /// <summary>
    /// Image transforms of the rows built by the gift, second gift, decoration and monthly card
    /// lists; each of those Init methods clears it before its rows are added again, so it only
    /// holds rows of the list built last.
    /// </summary>
    private List<Transform> tranImage = new List<Transform>();

    /// <summary>
    /// Recharge entries of goodsType 2 not yet recorded as bought, rebuilt by InitGoodData; row
    /// callbacks index it by dataIndex.
    /// </summary>
    private List<Recharge> goodsItem = new List<Recharge>();
    private int currRechargeIndex = -1;
    /// <summary>
    /// Row whose recharge is in progress, set by BuyCash and read by OnRechargeSuccess for the fly
    /// effect start point and for the row update after the purchase.
    /// </summary>
    private ShopItem currRechargeItem;

    public Button btnGift2Last;
    public Button btnGift2Next;
    public UIWarpContent warpGoods2;
    public Transform tranGoods2Parent;

    /// <summary>
    /// Recharge entries of goodsType 1, rebuilt by InitGoods2Data with no filter on past purchases.
    /// </summary>
    private List<Recharge> goods2Item = new List<Recharge>();

    public Button btnLast;
    public Button btnNext;
    public UIWarpContent warpProp;
    public Transform tranPropParent;

    /// <summary>
    /// Config for one prop row: price and pricetype are per-tier arrays indexed by how many times
    /// the prop was bought (0, 1, then 2 for all later buys), rewardtype 0 grants power and other
    /// values are passed to GetBattleItem, numb is how many units one purchase grants, and id keys
    /// the stored buy count.
    /// </summary>
    public class PropItemData
    {
        public string name;
        public string desc;
        public int[] price;
        public int[] pricetype;
        public string icon;
        public int rewardtype;
        public int numb;
        public int id;
        public PropItemData(string name, string desc, int[] price, int[] pricetype, string icon, int rewardtype, int numb, int id)
        {
            this.name = name;
            this.desc = desc;
            this.price = price;
            this.pricetype = pricetype;
            this.icon = icon;
            this.rewardtype = rewardtype;
            this.numb = numb;
            this.id = id;
        }
    }

    /// <summary>
    /// Four prop rows, rebuilt by InitPropData each time the prop tab opens.
    /// </summary>
    List<PropItemData> propItem = new List<PropItemData>();

    // 价格类型0金币，1元宝
    // 购买次数
    int[] powerPriceList = { 9000, 12000, 18000 };
    /// <summary>
    /// Each of these lists gives the price for the first, second and later purchases. For example
    /// the sundial pairs 9000, 18000, 5 with price types 0, 0, 1 in InitPropData, so the first two
    /// buys cost coin and later buys cost 5 cash.
    /// </summary>
    int[] SundialPriceList = { 9000, 18000, 5 };
    int[] AsnackPriceList = { 4500, 9000, 3 };
    int[] FortuneCatPriceList = { 9000, 18000, 5 };
    /// <summary>
    /// Image transforms of the prop rows only, cleared by InitProp.
    /// </summary>
    private List<Transform> tranImage2 = new List<Transform>();

    /// <summary>
    /// Row of the last prop or decoration purchase; BuyProp reads its image position for the power
    /// fly effect.
    /// </summary>
    private ShopItem currPropItem;

    public Button btnDecorationLast;
    public Button btnDecorationNext;
    public UIWarpContent warpDecoration;
    public Transform tranDecorationParent;

    /// <summary>
    /// Decorations whose getTpye is 1, rebuilt by InitDecorationData.
    /// </summary>
    List<Decoration> DecorationItem = new List<Decoration>();

    /// <summary>
    /// Picks which list OnRechargeSuccess rebuilds after a goodsType 2 or 3 purchase: true rebuilds
    /// the gift list, false the monthly card list. Tabs 1, 4 and 5 set it true, tab 3 sets it false
    /// and tab 2 leaves it as it was.
    /// </summary>
    private bool isGiftOrMonCard = true;

    public UIWarpContent warpMonCard;
    public Transform tranMonCardParent;

    /// <summary>
    /// Monthly card recharge entries (goodsType 3), rebuilt by InitMonCardData.
    /// </summary>
    List<Recharge> monCardItem = new List<Recharge>();

    /// <summary>
    /// Assigns the UI type and canvas type before base.InitUI runs, then binds every tab and paging
    /// button; each handler does its work and then plays the button sound.
    /// </summary>
    public override void InitUI()
    {
        // Assigned before base.InitUI so the base call already sees this window's type; ClosePanel
        // and OpenMonCardSgin also hide the window by this type.
        thisUIType = UICtrlType.Shop;
        thisUICanvasType = UICanvasType.Cover;
        base.InitUI();
        UITool.ResetBtnEvent(btnClosePanel, () =>
        {
            ClosePanel();
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnGift, () =>
        {
            ChangeBtnState(1);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnProp, () =>
        {
            ChangeBtnState(2);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnMonthlyCard, () =>
        {
            ChangeBtnState(3);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnGift2, () =>
        {
            ChangeBtnState(4);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnDecoration, () =>
        {
            ChangeBtnState(5);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnLast, () =>
        {
            PrpoPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnNext, () =>
        {
            PrpoPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnGiftLast, () =>
        {
            GiftPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnGiftNext, () =>
        {
            GiftPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnGift2Last, () =>
        {
            Gift2Paging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnGift2Next, () =>
        {
            Gift2Paging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnDecorationLast, () =>
        {
            DecorationPaging(false);
            SoundManager.GetInstance().PlayBtnSound();
        });

        UITool.ResetBtnEvent(btnDecorationNext, () =>
        {
            DecorationPaging(true);
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    /// <summary>
    /// Order matters here: goodsData must be set before InitView reads btnState, and the recharge
    /// callback is registered on every show so a purchase finished while the window is open reaches
    /// OnRechargeSuccess.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        // thisUIData must be a UIDataGoods; otherwise the cast yields null and InitView fails when
        // it reads btnState.
        goodsData = thisUIData as UIDataGoods;
        InitView();
        SingleInstance<RechargeManager>.GetInstance().SetOnRechargeResult(OnRechargeSuccess, true);
    }

    public override void OnHide()
    {
        base.OnHide();
        // Unregisters the callback that OnShow registered, so recharge results that arrive while
        // the shop is hidden do not reach this window.
        SingleInstance<RechargeManager>.GetInstance().SetOnRechargeResult(OnRechargeSuccess, false);
    }

    private void InitView()
    {
        // Opens the tab that the caller asked for, which also builds that tab's list.
        ChangeBtnState(goodsData.btnState);
    }

    /// <summary>
    /// 按钮状态改变
    /// </summary>
    /// <param name="btnIndex">1：礼包 2：道具 3：月卡</param>
    private void ChangeBtnState(int btnIndex)
    {
        switch (btnIndex)
        {
            case 1:
                UITool.SetImg(btnGift.image, sprSelect);
                UITool.SetTextColor(btnGift.GetComponentInChildren<Text>(), Color.white);
                UITool.SetImg(btnProp.image, sprNotSelect);
                UITool.SetTextColor(btnProp.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnMonthlyCard.image, sprNotSelect);
                UITool.SetTextColor(btnMonthlyCard.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift2.image, sprNotSelect);
                UITool.SetTextColor(btnGift2.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnDecoration.image, sprNotSelect);
                UITool.SetTextColor(btnDecoration.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetGameObjectActive(tranGiftPanel, true);
                UITool.SetGameObjectActive(tranDecorationPanel, false);
                UITool.SetGameObjectActive(tranPropPanel, false);
                UITool.SetGameObjectActive(tranMonthlyCardPanel, false);
                UITool.SetGameObjectActive(tranGift2Panel, false);
                isGiftOrMonCard = true;
                InitGoods();
                break;

            case 2:
                UITool.SetImg(btnProp.image, sprSelect);
                UITool.SetTextColor(btnProp.GetComponentInChildren<Text>(), Color.white);
                UITool.SetImg(btnGift.image, sprNotSelect);
                UITool.SetTextColor(btnGift.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnMonthlyCard.image, sprNotSelect);
                UITool.SetTextColor(btnMonthlyCard.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift2.image, sprNotSelect);
                UITool.SetTextColor(btnGift2.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnDecoration.image, sprNotSelect);
                UITool.SetTextColor(btnDecoration.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetGameObjectActive(tranGift2Panel, false);
                UITool.SetGameObjectActive(tranDecorationPanel, false);
                UITool.SetGameObjectActive(tranGiftPanel, false);
                UITool.SetGameObjectActive(tranPropPanel, true);
                UITool.SetGameObjectActive(tranMonthlyCardPanel, false);
                // The prop case leaves isGiftOrMonCard unchanged, so it keeps the value of the
                // last tab that set it.
                InitProp();
                break;

            case 3:
                UITool.SetImg(btnMonthlyCard.image, sprSelect);
                UITool.SetTextColor(btnMonthlyCard.GetComponentInChildren<Text>(), Color.white);
                UITool.SetImg(btnProp.image, sprNotSelect);
                UITool.SetTextColor(btnProp.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift.image, sprNotSelect);
                UITool.SetTextColor(btnGift.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift2.image, sprNotSelect);
                UITool.SetTextColor(btnGift2.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnDecoration.image, sprNotSelect);
                UITool.SetTextColor(btnDecoration.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetGameObjectActive(tranGift2Panel, false);
                UITool.SetGameObjectActive(tranGiftPanel, false);
                UITool.SetGameObjectActive(tranDecorationPanel, false);
                UITool.SetGameObjectActive(tranPropPanel, false);
                UITool.SetGameObjectActive(tranMonthlyCardPanel, true);
                isGiftOrMonCard = false;
                InitMonCard();
                break;

            case 4:
                UITool.SetImg(btnGift2.image, sprSelect);
                UITool.SetTextColor(btnGift2.GetComponentInChildren<Text>(), Color.white);
                UITool.SetImg(btnProp.image, sprNotSelect);
                UITool.SetTextColor(btnProp.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnMonthlyCard.image, sprNotSelect);
                UITool.SetTextColor(btnMonthlyCard.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift.image, sprNotSelect);
                UITool.SetTextColor(btnGift.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnDecoration.image, sprNotSelect);
                UITool.SetTextColor(btnDecoration.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetGameObjectActive(tranGift2Panel, true);
                UITool.SetGameObjectActive(tranPropPanel, false);
                UITool.SetGameObjectActive(tranMonthlyCardPanel, false);
                UITool.SetGameObjectActive(tranGiftPanel, false);
                UITool.SetGameObjectActive(tranDecorationPanel, false);
                isGiftOrMonCard = true;
                InitGoods2();
                break;
            case 5:
                UITool.SetImg(btnDecoration.image, sprSelect);
                UITool.SetTextColor(btnDecoration.GetComponentInChildren<Text>(), Color.white);
                UITool.SetImg(btnProp.image, sprNotSelect);
                UITool.SetTextColor(btnProp.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnMonthlyCard.image, sprNotSelect);
                UITool.SetTextColor(btnMonthlyCard.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift.image, sprNotSelect);
                UITool.SetTextColor(btnGift.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetImg(btnGift2.image, sprNotSelect);
                UITool.SetTextColor(btnGift2.GetComponentInChildren<Text>(), new Color32(118, 32, 0, 255));
                UITool.SetGameObjectActive(tranDecorationPanel, true);
                UITool.SetGameObjectActive(tranGift2Panel, false);
                UITool.SetGameObjectActive(tranPropPanel, false);
                UITool.SetGameObjectActive(tranMonthlyCardPanel, false);
                UITool.SetGameObjectActive(tranGiftPanel, false);
                isGiftOrMonCard = true;
                InitDecoration();
                break;
        }
    }
    #region Gift
    /// <summary>
    /// Rebuild order: clear the image list, build the data, stop any scroll inertia and reset
    /// content to the top, then set prefab name and row callback before Init so Init gets the count
    /// of the list just built.
    /// </summary>
    private void InitGoods()
    {
        tranImage.Clear();
        InitGoodData();
        warpGoods.scrollRect.StopMovement();
        warpGoods.content.anchoredPosition3D = Vector3.zero;
        warpGoods.goItemPrefabName = "ShopGoods1Item";
        warpGoods.onInitializeItem = OnInitGoods;
        warpGoods.Init(goodsItem.Count);
    }

    /// <summary>
    /// The goodsType 2 check holds for every entry, since InitGoodData keeps only that type. The
    /// lambda captures dataIndex and this row, so a click buys the entry bound here and marks this
    /// row as the one to update.
    /// </summary>
    private void OnInitGoods(GameObject go, int dataIndex)
    {
        ShopItem shopitem = go.GetComponent<ShopItem>();
        if (shopitem != null)
        {
            if (goodsItem[dataIndex].goodsType == 2)
            {
                shopitem.SetGoodsImg2(goodsItem[dataIndex].goodsImg);
                shopitem.SetbtnBuy2Event(() =>
                {
                    BuyCash(goodsItem[dataIndex].id, dataIndex, shopitem);
                });
            }
            tranImage.Add(shopitem.imgGoods.transform);
        }
    }

    /// <summary>
    /// Keeps goodsType 2 entries whose id is not in SingleGoodsIsBuy, so each such pack can be
    /// bought once: after OnRechargeSuccess records the id, the next rebuild leaves it out.
    /// </summary>
    private void InitGoodData()
    {
        goodsItem.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++)
        {

            if (!SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy.Contains(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id))
            {
                // The type is read from RechargeDic by the entry's id, so every id in RechargeList
                // is expected to be a key of RechargeDic.
                if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id].goodsType == 2)
                {
                    goodsItem.Add(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Stores the row before StartRecharge because the result comes back later through
    /// OnRechargeSuccess, which reads currRechargeItem for the effect position and the row update.
    /// </summary>
    private void BuyCash(int rechargeId, int index, ShopItem item)
    {
        currRechargeIndex = index;
        currRechargeItem = item;
        SingleInstance<RechargeManager>.GetInstance().StartRecharge(rechargeId);
    }

    private void ClosePanel()
    {
        // Hides the window through UICenter, which is expected to call OnHide and so unregister
        // the recharge callback.
        UICenter.instance.HideUI(UICtrlType.Shop);
    }

    /// <summary>
    /// Runs when RechargeManager reports a result; a false result does nothing. On success it plays
    /// one fly effect for each of cash, coin and power that the entry grants, starting at the
    /// stored row's image. goodsType 2 and 3 are recorded as bought. goodsType 1 entries get the
    /// effects only, and their list is not rebuilt.
    /// </summary>
    private void OnRechargeSuccess(bool result, int rechargeId)
    {
        if (result)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].cash > 0)
            {
                SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Cash, currRechargeItem.imgGoods.transform.position);
            }
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].coin > 0)
            {
                SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Coin, currRechargeItem.imgGoods.transform.position);
            }
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].power > 0)
            {
                SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Power, currRechargeItem.imgGoods.transform.position);
            }
            // For goodsType 3 the purchase time is saved and the row turns into a sign-in button.
            // For goodsType 2 the row is hidden right away, and the rebuild below drops it from
            // the list.
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsType == 2 || SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsType == 3)
            {
                SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckSingleGoodsIsBuy(rechargeId);
                if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[rechargeId].goodsType == 3)
                {
                    // CurrNetTime is stored here as BuyTime, which InitMonCardData later compares
                    // against the current date to decide whether the card is still shown.
                    SingleInstance<BuyGoodInfoDataManager>.GetInstance().SaveBuyTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
                    currRechargeItem.SetbtnBuy2Event(() =>
                    {
                        OpenMonCardSgin();
                    });
                    currRechargeItem.SettxtMonCardIsBuy("签到");
                    // Sign-in progress starts again at index 0 for the new card, and the last time
                    // is set to now.
                    SingleInstance<BuyGoodInfoData>.GetInstance().SaveCurrSignInIndex(0);
                    SingleInstance<BuyGoodInfoData>.GetInstance().SaveLastTime(SingleInstance<CoreData>.GetInstance().CurrNetTime);
                    UIMainMenu menu = UICenter.instance.GetUI<UIMainMenu>(UICtrlType.MainMenu);
                    // Asks the main menu to check its special events again, but only when it
                    // exists and is showing.
                    if (menu != null && menu.isShow)
                    {
                        menu.CheckSpecialEvents();
                    }
                }
                else
                {
                    currRechargeItem.gameObject.SetActive(false);
                }
                // Rebuilds the list of the tab chosen last, so a bought gift pack disappears and
                // the monthly card row is bound again from the saved purchase.
                if (isGiftOrMonCard)
                {
                    InitGoods();
                }
                else
                {
                    InitMonCard();
                }
            }
        }
    }

    /// <summary>
    /// true moves the list content up by 1130 and false moves it back, each as a 0.2 second DOTween
    /// move read from the current local y. Going back from 1130 gives 0, and from any y of 1200 or
    /// more it tweens straight to 0, so for example 2260 goes to 0, not 1130.
    /// </summary>
    private void GiftPaging(bool isNextOrLast)
    {
        if (isNextOrLast)
        {
            // Adds to the current y with no upper limit; a second click during a running tween
            // starts from the y reached so far.
            tranGoodsParent.GetComponent<RectTransform>().DOLocalMoveY(tranGoodsParent.GetComponent<RectTransform>().localPosition.y + 1130f, 0.2f);
        }
        else
        {
            if (tranGoodsParent.GetComponent<RectTransform>().localPosition.y >= 1200f)
            {
                tranGoodsParent.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.2f);
            }
            else
            {
                tranGoodsParent.GetComponent<RectTransform>().DOLocalMoveY(tranGoodsParent.GetComponent<RectTransform>().localPosition.y - 1130f, 0.2f);
            }
        }
    }
    #endregion

    #region Gift2
    /// <summary>
    /// Same rebuild order as InitGoods, but for the second gift panel; it reuses tranImage, which
    /// is cleared here as well.
    /// </summary>
    private void InitGoods2()
    {
        tranImage.Clear();
        InitGoods2Data();
        warpGoods2.scrollRect.StopMovement();
        warpGoods2.content.anchoredPosition3D = Vector3.zero;
        warpGoods2.goItemPrefabName = "ShopGoods2Item";
        warpGoods2.onInitializeItem = OnInitGoods2;
        warpGoods2.Init(goods2Item.Count);
    }

    /// <summary>
    /// Fills description, image and price text, then chooses the second line: cash when the entry
    /// grants cash, otherwise coin. So an entry granting both shows only the cash amount.
    /// </summary>
    private void OnInitGoods2(GameObject go, int dataIndex)
    {
        ShopItem shopitem = go.GetComponent<ShopItem>();
        if (shopitem != null)
        {
            shopitem.SetDescTxt(goods2Item[dataIndex].desc);
            shopitem.SetGoodsImg(goods2Item[dataIndex].goodsImg);
            shopitem.SettxtPrice("¥" + goods2Item[dataIndex].price + "元");
            if (goods2Item[dataIndex].cash > 0)
            {
                shopitem.SetDesc2Txt("元宝" + "×" + goods2Item[dataIndex].cash, new Color32(56, 124, 169, 255));
            }
            else
            {
                shopitem.SetDesc2Txt("金币" + "×" + goods2Item[dataIndex].coin, new Color32(255, 179, 0, 255));
            }

            // The buy handler goes through BuyCash like the first gift list, so OnRechargeSuccess
            // updates this row after the result.
            shopitem.SetbtnBuyEvent(() =>
            {
                BuyCash(goods2Item[dataIndex].id, dataIndex, shopitem);
            });
            tranImage.Add(shopitem.imgGoods.transform);
        }
    }
    /// <summary>
    /// Keeps every goodsType 1 entry in RechargeList order; with no check against SingleGoodsIsBuy
    /// these packs stay listed after purchase.
    /// </summary>
    private void InitGoods2Data()
    {
        goods2Item.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id].goodsType == 1)
            {
                goods2Item.Add(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i]);
            }
        }
    }
    /// <summary>
    /// Same paging as GiftPaging, applied to the second gift list: +1130 forward, back by 1130
    /// below y 1200, otherwise straight to 0.
    /// </summary>
    private void Gift2Paging(bool isNextOrLast)
    {
        if (isNextOrLast)
        {
            tranGoods2Parent.GetComponent<RectTransform>().DOLocalMoveY(tranGoods2Parent.GetComponent<RectTransform>().localPosition.y + 1130f, 0.2f);
        }
        else
        {
            if (tranGoods2Parent.GetComponent<RectTransform>().localPosition.y >= 1200f)
            {
                tranGoods2Parent.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.2f);
            }
            else
            {
                tranGoods2Parent.GetComponent<RectTransform>().DOLocalMoveY(tranGoods2Parent.GetComponent<RectTransform>().localPosition.y - 1130f, 0.2f);
            }
        }
    }
    #endregion

    #region Prop
    /// <summary>
    /// Builds the four prop rows in a fixed order; ids 1 to 4 key the stored buy counts, and
    /// rewardtype 0 marks the power pack while 1 to 3 pick the battle item.
    /// </summary>
    private void InitPropData()
    {
        propItem.Clear();
        // The power pack's price types are all 0, so every tier costs coin; BuyProp's power branch
        // uses coin without reading pricetype.
        propItem.Add(new PropItemData("体力补充包", "体力", powerPriceList, new int[] { 0, 0, 0 }, "power3", 0, 10, 1));
        propItem.Add(new PropItemData("日晷补充包", "日晷", SundialPriceList, new int[] { 0, 0, 1 }, "battleItem1", 1, 3, 2));
        propItem.Add(new PropItemData("点心补充包", "点心", AsnackPriceList, new int[] { 0, 0, 1 }, "battleItem2", 2, 3, 3));
        propItem.Add(new PropItemData("招财猫补充包", "招财猫", FortuneCatPriceList, new int[] { 0, 0, 1 }, "battleItem3", 3, 3, 4));
    }

    // 刷新道具数据
    private void UpdateShopItem(ShopItem shopItem, PropItemData PropItem)
    {
        // With n the stored buy count: n 0 shows price[0], n 1 shows price[1], any higher n shows
        // price[2], with the discount marker on only for the first two tiers. Example: the sundial
        // bought once shows 18000 with the marker, bought twice shows 5 without it.
        if (SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(PropItem.id) == 0)
        {
            shopItem.SettxtPrice(PropItem.price[0].ToString());
            shopItem.SetDiscountIsOpen(true);
        }
        else if (SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(PropItem.id) == 1)
        {
            shopItem.SettxtPrice(PropItem.price[1].ToString());
            shopItem.SetDiscountIsOpen(true);
        }
        else
        {
            shopItem.SettxtPrice(PropItem.price[2].ToString());
            shopItem.SetDiscountIsOpen(false);
        }

        // The same tier picks the price icon: pricetype 0 maps to SetPriceType(1), any other value
        // to SetPriceType(2). The counts above 1 are clamped to index 2 so they stay inside the
        // three-entry arrays.
        if (SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(PropItem.id) < 2)
        {
            if (PropItem.pricetype[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(PropItem.id)] == 0)
            {
                //金币图标
                shopItem.SetPriceType(1);
            }
            else
            {
                //元宝图标
                shopItem.SetPriceType(2);
            }
        }
        else
        {
            if (PropItem.pricetype[2] == 0)
            {
                shopItem.SetPriceType(1);
            }
            else
            {
                shopItem.SetPriceType(2);
            }
        }
    }
    /// <summary>
    /// Same rebuild order as the other tabs, but records images in tranImage2 so the prop rows stay
    /// apart from the shared tranImage list.
    /// </summary>
    private void InitProp()
    {
        tranImage2.Clear();
        InitPropData();
        warpProp.scrollRect.StopMovement();
        warpProp.content.anchoredPosition3D = Vector3.zero;
        warpProp.goItemPrefabName = "ShopItemProp";
        warpProp.onInitializeItem = OnInitProp;
        warpProp.Init(propItem.Count);
    }
    private void OnInitProp(GameObject go, int dataIndex)
    {
        ShopItem shopitem = go.GetComponent<ShopItem>();
        if (shopitem != null)
        {
            shopitem.SetDescTxt(propItem[dataIndex].desc);
            shopitem.SetGoodsImg(propItem[dataIndex].icon);
            // The second line shows the description with the unit count, for example the power
            // pack with ×10 and each battle item pack with ×3.
            shopitem.SetDesc2Txt(propItem[dataIndex].desc + "×" + propItem[dataIndex].numb, new Color32(239, 55, 93, 255));
            // Sets the price text, discount marker and price icon from the stored buy count before
            // the buy button is bound.
            UpdateShopItem(shopitem, propItem[dataIndex]);
            shopitem.SetbtnBuyEvent(() =>
            {
                BuyProp(shopitem, propItem[dataIndex]);
            });
            tranImage2.Add(shopitem.imgGoods.transform);
        }
    }

    /// <summary>
    /// Charges the price of the current tier (buy count 0, 1, or 2 and above), grants the reward,
    /// then saves the new count and refreshes the row. Saving must come before UpdateShopItem so
    /// the row shows the next tier; for example a first sundial buy charges 9000 coin, count
    /// becomes 1 and the row shows 18000. On failure only a warning page is shown and nothing is
    /// charged.
    /// </summary>
    private void BuyProp(ShopItem _item, PropItemData item)
    {
        currPropItem = _item;
        // Power packs always cost coin and need both enough coin and power below 10. When both
        // fail, the coin warning wins because it is checked first; the power-full warning appears
        // only when coin is enough.
        if (item.rewardtype == 0)
        {
            if (SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id) < 2)
            {
                if (SingleInstance<PlayerData>.GetInstance().Coin >= item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)] && SingleInstance<PlayerData>.GetInstance().Power < 10)
                {
                    // The tier index is read again here before SaveGoodsBuyNmb, so the charged
                    // amount matches the price that was checked.
                    SingleInstance<PlayerDataManager>.GetInstance().UseCoin(item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)]);
                    // Grants numb power (10 for the pack built in InitPropData); the check above
                    // only needs power below 10 before the grant.
                    SingleInstance<PlayerDataManager>.GetInstance().GetPower(item.numb, PowerFrom.Buy);
                    SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Power, currPropItem.imgGoods.transform.position);
                    SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                    UpdateShopItem(_item, item);
                    // Binds the handler again to the same row and prop data, like the binding made
                    // in OnInitProp.
                    _item.SetbtnBuyEvent(() =>
                    {
                        BuyProp(_item, item);
                    });
                }
                else if (SingleInstance<PlayerData>.GetInstance().Coin < item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)])
                {
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                }
                else
                {
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "体力已满无需购买！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                }
            }
            else
            {
                // Counts of 2 and above use the last tier, price[2], with the same coin and power
                // checks as the first two tiers.
                if (SingleInstance<PlayerData>.GetInstance().Coin >= item.price[2] && SingleInstance<PlayerData>.GetInstance().Power < 10)
                {
                    SingleInstance<PlayerDataManager>.GetInstance().UseCoin(item.price[2]);
                    SingleInstance<PlayerDataManager>.GetInstance().GetPower(item.numb, PowerFrom.Buy);
                    SingleInstance<CoverViewManager>.GetInstance().ShowFlyEffect(RewardType.Power, currPropItem.imgGoods.transform.position);
                    SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                    UpdateShopItem(_item, item);
                    _item.SetbtnBuyEvent(() =>
                    {
                        BuyProp(_item, item);
                    });
                }
                else if (SingleInstance<PlayerData>.GetInstance().Coin < item.price[2])
                {
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                }
                else
                {
                    SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "体力已满无需购买！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                }
            }
        }
        else
        {
            // For battle items the tier's pricetype picks the currency: 0 spends coin, anything
            // else spends cash.
            if (SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id) < 2)
            {
                if (item.pricetype[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)] == 0)
                {
                    if (SingleInstance<PlayerData>.GetInstance().Coin >= item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)])
                    {
                        SingleInstance<PlayerDataManager>.GetInstance().UseCoin(item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)]);
                        // Calls GetBattleItem once for each unit, so one purchase adds numb items
                        // of type rewardtype.
                        for (int i = 0; i < item.numb; i++)
                        {
                            SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(item.rewardtype);
                        }
                        SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                        UpdateShopItem(_item, item);
                        _item.SetbtnBuyEvent(() =>
                        {
                            BuyProp(_item, item);
                        });
                        // The success message has a fixed ×3 in its text, which matches the numb
                        // of 3 that InitPropData gives every battle item pack.
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜您获得：" + item.name + " ×3！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                    else
                    {
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                }
                else
                {
                    if (SingleInstance<PlayerData>.GetInstance().Cash >= item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)])
                    {
                        SingleInstance<PlayerDataManager>.GetInstance().UseCash(item.price[SingleInstance<ShopPropBuyInfoData>.GetInstance().GetGoodsBuyNmb(item.id)]);
                        for (int i = 0; i < item.numb; i++)
                        {
                            SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(item.rewardtype);
                        }
                        SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                        UpdateShopItem(_item, item);
                        _item.SetbtnBuyEvent(() =>
                        {
                            BuyProp(_item, item);
                        });
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜您获得：" + item.name + " ×3！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                    else
                    {
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "元宝不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                }
            }
            else
            {
                // Counts of 2 and above read pricetype[2] and price[2], with the same grant, save
                // and refresh steps as the branch above.
                if (item.pricetype[2] == 0)
                {
                    if (SingleInstance<PlayerData>.GetInstance().Coin >= item.price[2])
                    {
                        SingleInstance<PlayerDataManager>.GetInstance().UseCoin(item.price[2]);
                        for (int i = 0; i < item.numb; i++)
                        {
                            SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(item.rewardtype);
                        }
                        SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                        UpdateShopItem(_item, item);
                        _item.SetbtnBuyEvent(() =>
                        {
                            BuyProp(_item, item);
                        });
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜您获得：" + item.name + " ×3！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                    else
                    {
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                }
                else
                {
                    if (SingleInstance<PlayerData>.GetInstance().Cash >= item.price[2])
                    {
                        SingleInstance<PlayerDataManager>.GetInstance().UseCash(item.price[2]);
                        for (int i = 0; i < item.numb; i++)
                        {
                            SingleInstance<PlayerBagDataManager>.GetInstance().GetBattleItem(item.rewardtype);
                        }
                        SingleInstance<ShopPropBuyInfoDataManager>.GetInstance().SaveGoodsBuyNmb(item.id);
                        UpdateShopItem(_item, item);
                        _item.SetbtnBuyEvent(() =>
                        {
                            BuyProp(_item, item);
                        });
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜您获得：" + item.name + " ×3！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                    else
                    {
                        SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "元宝不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same paging as GiftPaging, applied to the prop list.
    /// </summary>
    private void PrpoPaging(bool isNextOrLast)
    {
        if (isNextOrLast)
        {
            tranPropParent.GetComponent<RectTransform>().DOLocalMoveY(tranPropParent.GetComponent<RectTransform>().localPosition.y + 1130f, 0.2f);
        }
        else
        {
            if (tranPropParent.GetComponent<RectTransform>().localPosition.y >= 1200f)
            {
                tranPropParent.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.2f);
            }
            else
            {
                tranPropParent.GetComponent<RectTransform>().DOLocalMoveY(tranPropParent.GetComponent<RectTransform>().localPosition.y - 1130f, 0.2f);
            }
        }
    }
    #endregion

    #region Decoration
    /// <summary>
    /// Same rebuild order as the gift tabs; decoration images go into the shared tranImage list.
    /// </summary>
    private void InitDecoration()
    {
        tranImage.Clear();
        InitDecorationData();
        warpDecoration.scrollRect.StopMovement();
        warpDecoration.content.anchoredPosition3D = Vector3.zero;
        warpDecoration.goItemPrefabName = "ShopItemDecoration";
        warpDecoration.onInitializeItem = OnInitDecoration;
        warpDecoration.Init(DecorationItem.Count);
    }

    /// <summary>
    /// Owned decorations show "已拥有" and price type 3, and their row's buy handler is cleared, as a
    /// row bound again may still hold the one of an unowned decoration.
    /// </summary>
    private void OnInitDecoration(GameObject go, int dataIndex)
    {
        ShopItem shopitem = go.GetComponent<ShopItem>();
        if (shopitem != null)
        {
            // Ownership is read from DecorateData each time a row is bound, so a decoration bought
            // earlier shows as owned whenever its row is built again.
            if (SingleInstance<DecorateData>.GetInstance().OwnDecorate.Contains(DecorationItem[dataIndex].id))
            {
                shopitem.SetDescTxt(DecorationItem[dataIndex].name);
                shopitem.SetDesc2Txt("已拥有", new Color32(255, 179, 0, 255));
                shopitem.SettxtPrice(string.Empty);
                UITool.SetImg(shopitem.imgGoods, SingleInstance<ResourceManager>.GetInstance().GetSprite(DecorationItem[dataIndex].icon2, SpriteType.Decorate));
                tranImage.Add(shopitem.imgGoods.transform);
                shopitem.SetPriceType(3);
                shopitem.SetbtnBuyEvent(null);
            }
            else
            {
                shopitem.SetDescTxt(DecorationItem[dataIndex].name);
                shopitem.SetDesc2Txt(DecorationItem[dataIndex].name + " × 1", new Color32(255, 179, 0, 255));
                shopitem.SettxtPrice(DecorationItem[dataIndex].price.ToString());
                UITool.SetImg(shopitem.imgGoods, SingleInstance<ResourceManager>.GetInstance().GetSprite(DecorationItem[dataIndex].icon2, SpriteType.Decorate));
                tranImage.Add(shopitem.imgGoods.transform);
                shopitem.SetPriceType(DecorationItem[dataIndex].priceType);
                // The lambda captures dataIndex and reads DecorationItem when clicked, so the list
                // must still hold the same entries then.
                shopitem.SetbtnBuyEvent(() =>
                {
                    BuyDecoration(shopitem, DecorationItem[dataIndex]);
                });
            }
        }
    }

    /// <summary>
    /// priceType 1 spends coin and 2 spends cash; any other priceType makes the click do nothing.
    /// On success it spends, grants the decoration, shows a message and switches the row to the
    /// owned state that OnInitDecoration uses, with its handler cleared so it can't be bought twice
    /// from this row.
    /// </summary>
    private void BuyDecoration(ShopItem shopitem, Decoration decorationitem)
    {
        currPropItem = shopitem;
        if (decorationitem.priceType == 1)
        {
            if (SingleInstance<PlayerData>.GetInstance().Coin >= decorationitem.price)
            {
                SingleInstance<PlayerDataManager>.GetInstance().UseCoin(decorationitem.price);
                SingleInstance<DecorateDataManager>.GetInstance().GetDecoration(decorationitem.id);
                SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜获得：" + decorationitem.name, SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                shopitem.SetDesc2Txt("已拥有", new Color32(255, 179, 0, 255));
                shopitem.SettxtPrice(string.Empty);
                shopitem.SetPriceType(3);
                shopitem.SetbtnBuyEvent(null);
            }
            else if (SingleInstance<PlayerData>.GetInstance().Coin < decorationitem.price)
            {
                SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "金币不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
            }
        }
        else if (decorationitem.priceType == 2)
        {
            if (SingleInstance<PlayerData>.GetInstance().Cash >= decorationitem.price)
            {
                SingleInstance<PlayerDataManager>.GetInstance().UseCash(decorationitem.price);
                SingleInstance<DecorateDataManager>.GetInstance().GetDecoration(decorationitem.id);
                SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "恭喜获得：" + decorationitem.name, SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
                shopitem.SetDesc2Txt("已拥有", new Color32(255, 179, 0, 255));
                shopitem.SettxtPrice(string.Empty);
                shopitem.SetPriceType(3);
                shopitem.SetbtnBuyEvent(null);
            }
            else if (SingleInstance<PlayerData>.GetInstance().Cash < decorationitem.price)
            {
                SingleInstance<CoverViewManager>.GetInstance().ShowWarnPage("提 示", "元宝不足！！！", SingleInstance<CoverViewManager>.GetInstance().HideWarnPage);
            }
        }
    }

    /// <summary>
    /// The loop bound comes from DecorationDic.Count while entries are read from DecorationList, so
    /// the list needs at least that many entries; only those with getTpye 1 are listed.
    /// </summary>
    private void InitDecorationData()
    {
        DecorationItem.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().DecorationDic.Count; i++)
        {
            if (SingleInstance<CoreStaticData>.GetInstance().DecorationList[i].getTpye == 1)
            {
                DecorationItem.Add(SingleInstance<CoreStaticData>.GetInstance().DecorationList[i]);
            }
        }
    }

    /// <summary>
    /// Same paging as GiftPaging, applied to the decoration list.
    /// </summary>
    private void DecorationPaging(bool isNextOrLast)
    {
        if (isNextOrLast)
        {
            tranDecorationParent.GetComponent<RectTransform>().DOLocalMoveY(tranDecorationParent.GetComponent<RectTransform>().localPosition.y + 1130f, 0.2f);
        }
        else
        {
            if (tranDecorationParent.GetComponent<RectTransform>().localPosition.y >= 1200f)
            {
                tranDecorationParent.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.2f);
            }
            else
            {
                tranDecorationParent.GetComponent<RectTransform>().DOLocalMoveY(tranDecorationParent.GetComponent<RectTransform>().localPosition.y - 1130f, 0.2f);
            }
        }
    }
    #endregion

    #region MonCard
    /// <summary>
    /// Same rebuild order as the other tabs; called both when the tab opens and after a monthly
    /// card purchase.
    /// </summary>
    private void InitMonCard()
    {
        tranImage.Clear();
        InitMonCardData();
        warpMonCard.scrollRect.StopMovement();
        warpMonCard.content.anchoredPosition3D = Vector3.zero;
        warpMonCard.goItemPrefabName = "ShopMonCardItem";
        warpMonCard.onInitializeItem = OnInitMonCard;
        warpMonCard.Init(monCardItem.Count);
    }

    /// <summary>
    /// isbuy is true when any id recorded in SingleGoodsIsBuy maps to a goodsType 3 entry, so one
    /// bought card switches every monthly card row to sign-in; the lookup expects every recorded id
    /// to be in RechargeDic. Otherwise the row starts a recharge through BuyCash.
    /// </summary>
    private void OnInitMonCard(GameObject go, int dataIndex)
    {
        ShopItem shopitem = go.GetComponent<ShopItem>();
        if (shopitem != null)
        {
            bool isbuy = false;
            for (int i = 0; i < SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy.Count; i++)
            {
                if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<BuyGoodInfoData>.GetInstance().SingleGoodsIsBuy[i]].goodsType == 3)
                {
                    isbuy = true;
                }
            }
            if (isbuy)
            {
                shopitem.SetGoodsImg2(monCardItem[dataIndex].goodsImg);
                shopitem.SetbtnBuy2Event(() =>
                {
                    OpenMonCardSgin();
                });
                shopitem.SettxtMonCardIsBuy("签到");
            }
            else
            {
                shopitem.SetGoodsImg2(monCardItem[dataIndex].goodsImg);
                shopitem.SetbtnBuy2Event(() =>
                {
                    BuyCash(monCardItem[dataIndex].id, dataIndex, shopitem);
                });
                shopitem.SettxtMonCardIsBuy("购买");
            }
            tranImage.Add(shopitem.imgGoods.transform);
        }
    }

    /// <summary>
    /// When CheckMonthlyCardIsBuy reports a card, goodsType 3 entries are kept only while the whole
    /// days from BuyTime to today's date are 31 or fewer; bought 31 days ago it still shows, 32
    /// days ago it is left out. With no card bought, every goodsType 3 entry is listed.
    /// </summary>
    private void InitMonCardData()
    {
        monCardItem.Clear();
        for (int i = 0; i < SingleInstance<CoreStaticData>.GetInstance().RechargeList.Count; i++)
        {
            if (SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckMonthlyCardIsBuy())
            {
                if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id].goodsType == 3)
                {
                    //月卡到期
                    if ((SingleInstance<CoreData>.GetInstance().CurrNetTime.Date - SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime).Days <= 31)
                    {
                        monCardItem.Add(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i]);
                    }
                }
            }
            else
            {
                if (SingleInstance<CoreStaticData>.GetInstance().RechargeDic[SingleInstance<CoreStaticData>.GetInstance().RechargeList[i].id].goodsType == 3)
                {
                    monCardItem.Add(SingleInstance<CoreStaticData>.GetInstance().RechargeList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Same paging as GiftPaging, applied to the monthly card list.
    /// </summary>
    private void MonCardPaging(bool isNextOrLast)
    {
        if (isNextOrLast)
        {
            tranMonCardParent.GetComponent<RectTransform>().DOLocalMoveY(tranMonCardParent.GetComponent<RectTransform>().localPosition.y + 1130f, 0.2f);
        }
        else
        {
            if (tranMonCardParent.GetComponent<RectTransform>().localPosition.y >= 1200f)
            {
                tranMonCardParent.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.2f);
            }
            else
            {
                tranMonCardParent.GetComponent<RectTransform>().DOLocalMoveY(tranMonCardParent.GetComponent<RectTransform>().localPosition.y - 1130f, 0.2f);
            }
        }
    }

    /// <summary>
    /// Hides the shop before showing the monthly sign-in window. It is bound to monthly card rows
    /// once a card is bought, both in OnInitMonCard and right after a purchase in
    /// OnRechargeSuccess.
    /// </summary>
    public void OpenMonCardSgin()
    {
        UICenter.instance.HideUI(thisUIType);
        UICenter.instance.ShowUI(UICtrlType.MonthlySign);
    }
    #endregion
}
