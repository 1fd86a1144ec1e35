/*
 * Runs the main menu screen. InitUI wires each button to a handler, and most handlers just ask
 * UICenter to open another panel. Each OnShow also shows the Top panel and refreshes the badges,
 * module locks and timed offers, and OnHide hides Top again. The refresh reads shared singletons
 * such as InspectData, SignInDataManager and BuyGoodInfoData, and mostly only toggles objects
 * here. It can also open the mystical store or a module unlock panel over the menu. Claiming the
 * first-recharge gift grants a fixed reward array and updates the gift flags through
 * BuyGoodInfoDataManager.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UICtrlBase
{
    public Button btnSetting;
    public Button btnShop;
    public Button btnDecorate;
    public Button btnIllstrations;
    public Button btnStudy;
    public Button btnWork;
    public Button btnCustomer;
    public Button btnAd;
    public Button btnSign;
    public Button btnMonthlySign;
    public Button btnFastRecharge;
    public Button btnFastRechargeToShop;

    public Button btnMoreMenu;
    public Button btnCloseMoreMenu;
    public Transform tranNewManual;
    public Transform tranNewStudy;
    public Transform tranNewCustomer;
    public Transform tranNewLevel;
    public Transform tranNewSign;
    public Transform tranMonthlyNewSign;
    public Transform tranQQPanel;

    public ModLockItem customerLockItem;
    public ModLockItem decorate;

    public override void InitUI()
    {
        // thisUIType is assigned before base.InitUI runs, the same order the other panels here
        // use.
        thisUIType = UICtrlType.MainMenu;
        base.InitUI();
        UITool.ResetBtnEvent(btnStudy, delegate { Study(); });
        UITool.ResetBtnEvent(btnWork, delegate { ChangeLevel(); });
        UITool.ResetBtnEvent(btnIllstrations, delegate { OpenIllustrations(); });
        UITool.ResetBtnEvent(btnShop, delegate { Shop(); });
        // The quick-recharge-to-shop button opens the same shop page as btnShop.
        UITool.ResetBtnEvent(btnFastRechargeToShop, delegate { Shop(); });
        UITool.ResetBtnEvent(btnDecorate, delegate { Decotrate(); });
        UITool.ResetBtnEvent(btnCustomer, delegate { Customer(); });
        UITool.ResetBtnEvent(btnSign, delegate { Sign(); });
        UITool.ResetBtnEvent(btnAd, delegate { Ad(); });
        UITool.ResetBtnEvent(btnMonthlySign, delegate { MonthlySign(); });
        UITool.ResetBtnEvent(btnFastRecharge, delegate { FirstRchargeGift(); });

        // Only these two handlers play the click sound in this class; the others only open panels.
        UITool.ResetBtnEvent(btnMoreMenu, delegate
        {
            OpenQQPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnCloseMoreMenu, delegate
        {
            ClosseQQPanel();
            SoundManager.GetInstance().PlayBtnSound();
        });
        UITool.ResetBtnEvent(btnSetting, OpenSettingPanel);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Top is shown with the menu and hidden in OnHide, which keeps the two paired. InitView
        // then refreshes everything, because its sources may have changed while another panel was
        // open.
        UICenter.instance.ShowUI(UICtrlType.Top);
        InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
        UICenter.instance.HideUI(UICtrlType.Top);
      
    }

    private void OpenSettingPanel()
    {
        UICenter.instance.ShowUI(UICtrlType.Set);
    }

    public void SetSettingBtn(bool value)
    {
        UITool.SetGameObjectActive(btnSetting, value);
    }

    private void OpenQQPanel()
    {
        UITool.SetGameObjectActive(tranQQPanel, true);
        SingleInstance<UIAni>.GetInstance().SetTransOpenAni(tranQQPanel);
    }

    private void ClosseQQPanel()
    {
        // The panel is deactivated only in the close animation's callback, so it stays visible
        // while the animation plays.
        SingleInstance<UIAni>.GetInstance().SetTransCloseAni(tranQQPanel, () =>
        {
            UITool.SetGameObjectActive(tranQQPanel, false);
        });
    }

    private void ChangeLevel()
    {
        // The menu is hidden before the level picker is shown, so its OnHide also hides the Top
        // panel.
        UICenter.instance.HideUI(UICtrlType.MainMenu);
        UICenter.instance.ShowUI(UICtrlType.ChangeLevel);
    }

    private void OpenIllustrations()
    {
        UICenter.instance.ShowUI(UICtrlType.Illustrations);
    }

    private void Study()
    {
        UICenter.instance.ShowUI(UICtrlType.UpdateRecipe);
    }

    private void Decotrate()
    {
        UICenter.instance.ShowUI(UICtrlType.Decorate);
    }

    private void Shop()
    {
        // The shop opens with a UIDataGoods built from 1, passed as that panel's data.
        UICenter.instance.ShowUIWithData(UICtrlType.Shop, new UIDataGoods(1));
    }

    private void Customer()
    {
        UICenter.instance.ShowUI(UICtrlType.Role);
    }

    private void Ad()
    {
        UICenter.instance.ShowUI(UICtrlType.Ad);
    }

    private void Sign()
    {
        UICenter.instance.ShowUI(UICtrlType.Sign);
    }

    private void MonthlySign()
    {
        UICenter.instance.ShowUI(UICtrlType.MonthlySign);
    }

    private void FirstRchargeGift()
    {
        // The button is hidden first, so it cannot be pressed again while the reward panel is up.
        UITool.SetGameObjectActive(btnFastRecharge, false);

        int[] result = new int[5]
        {
            935,
            936,
            937,
            938,
            939,
        };

        // The same array is granted through PlayerDataManager, tagged as CashFrom.Recharge, and is
        // shown by the Reward panel, so what is granted and what is displayed match.
        SingleInstance<PlayerDataManager>.GetInstance().GetReward(result, CashFrom.Recharge);
        UICenter.instance.ShowUIWithData(UICtrlType.Reward, new UIDataReward(result));

        // The gift flags are updated last. On the next refresh, CheckSpecialEvents reads
        // FastRchargeGiftIsShow and FastRchargeGiftIsRecevie from BuyGoodInfoData to choose
        // between the two recharge buttons.
        SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckFastRchargeGiftIsRecevie(true);
        SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckFastRchargeGiftIsShow(false);
    }

    private void InitView()
    {
        // Badges are set first. CheckModLock and CheckSpecialEvents may then open the unlock panel
        // or the mystical store over the menu.
        CheckNew();
        CheckModLock();
        CheckSpecialEvents();
    }

    public void CheckNew()
    {
        // Each badge shows when its source has pending entries. For example, 2 new recipes and 0
        // new furniture make 2, so tranNewManual is active. NewLevelRcipe and NewLevelId count as
        // pending when they are non-zero.
        UITool.SetGameObjectActive(tranNewManual, (SingleInstance<InspectData>.GetInstance().NewRecipe.Count + SingleInstance<InspectData>.GetInstance().NewFurniture.Count) > 0);
        UITool.SetGameObjectActive(tranNewCustomer, (SingleInstance<InspectData>.GetInstance().NewCustomer.Count + SingleInstance<InspectData>.GetInstance().NewChapterReward.Count) > 0);
        UITool.SetGameObjectActive(tranNewStudy, SingleInstance<InspectData>.GetInstance().NewLevelRcipe != 0 || SingleInstance<InspectData>.GetInstance().NewRecipeStudy.Count > 0);
        UITool.SetGameObjectActive(tranNewLevel, SingleInstance<InspectData>.GetInstance().NewLevelId != 0);
        UITool.SetGameObjectActive(tranNewSign, SingleInstance<SignInDataManager>.GetInstance().CanSign);
        UITool.SetGameObjectActive(tranMonthlyNewSign, SingleInstance<BuyGoodInfoDataManager>.GetInstance().CanSign);
    }

    public void CheckSpecialEvents()
    {

        // The flag is cleared before the store opens, so the store appears once per time the flag
        // is raised, not on every return to the menu.
        if (SingleInstance<MainGameManager>.GetInstance().MysticalStoreIsOpen)
        {
            SingleInstance<MainGameManager>.GetInstance().MysticalStoreIsOpen = false;
            UICenter.instance.ShowUI(UICtrlType.MysticalStore);
        }

        // The button shows only when the card is bought and at most 31 whole days have passed
        // since BuyTime, which keeps its time of day, so it still shows on the 32nd and 33rd days.
        UITool.SetGameObjectActive(btnMonthlySign, 
            (SingleInstance<BuyGoodInfoDataManager>.GetInstance().CheckMonthlyCardIsBuy()
            && !((SingleInstance<CoreData>.GetInstance().CurrNetTime.Date - SingleInstance<BuyGoodInfoData>.GetInstance().BuyTime).Days > 31)));

        // At most one of the two recharge buttons shows. If IsShow is true, only btnFastRecharge
        // shows. If IsShow is false and the gift is not received, only the shop shortcut shows. If
        // both are settled, neither shows.
        UITool.SetGameObjectActive(btnFastRecharge, SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsShow);
        UITool.SetGameObjectActive(btnFastRechargeToShop, !SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsShow && !SingleInstance<BuyGoodInfoData>.GetInstance().FastRchargeGiftIsRecevie);
    }


    private void CheckModLock()
    {
        //若顾客界面解锁
        SetModLockState(customerLockItem, SingleInstance<ModLockDataManager>.GetInstance().GetModLockState(1), 1);
        //若装修界面解锁
        SetModLockState(decorate, SingleInstance<ModLockDataManager>.GetInstance().GetModLockState(2), 2);
    }

    /// <summary>
    /// A module in the ShowUnlock state is handed to the ModUnlock panel with its id and item, and
    /// that panel plays the unlock on the item. Every other state is applied to the item directly.
    /// </summary>
    private void SetModLockState(ModLockItem item, ModLockState state, int id)
    {
        if (state == ModLockState.ShowUnlock)
        {
            UICenter.instance.ShowUIWithData(UICtrlType.ModUnlock, new UIDataModUnlock(id, item));
        }
        else
        {
            item.ShowUnlockState(state);
        }
    }
}
