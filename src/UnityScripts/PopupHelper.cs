/*
 * Builds modal popups from prefabs and keeps at most one on screen, tracked in the static
 * activePopup. Each show method clones a prefab, gets its PopupController, and passes Setup the
 * texts, the ButtonAction callbacks and an optional texture. The callbacks re-enable the input
 * flags that the show method turned off, destroy the popup and clear activePopup. Many show
 * methods toggle: if any popup is already open, they close it instead. All show methods read
 * prefabs through _instance, so a PopupHelper must have run Start first.
 */
using UnityEngine;
using System;

public class PopupHelper : MonoBehaviour
{
    /// <summary>
    /// popupBase is used for two-button prompts, popupRating for the three-answer rating prompt,
    /// and popupInfo for single-OK messages. inHouse1 and inHouse2 are promo layouts that contain a
    /// ToShopButton child.
    /// </summary>
    public GameObject popupBase, popupRating, popupInfo, inHouse1, inHouse2;
    /// <summary>
    /// The one open popup, or null. Because of Unity's overloaded null check, a destroyed object
    /// also reads as absent here, but only after Destroy completes at the end of the frame.
    /// </summary>
    static GameObject activePopup;

    /// <summary>
    /// Answer from the VIP or water confirm prompts. Opening either prompt resets it to false, only
    /// their OK callbacks set it to true, and ClosePopup resets it, so a stale true from an earlier
    /// prompt never carries over.
    /// </summary>
    public static bool vipWaterConfirm;

    /// <summary>
    /// Optional last argument to Setup; only the in-house popups pass one.
    /// </summary>
    public Texture waterImage, vipImage, waterVipImage;

    /// <summary>
    /// Callbacks get the popup's root through tr.gameObject. This one resumes gameplay input and
    /// closes the pause popup.
    /// </summary>
    static PopupController.ButtonAction onOkPause = (tr =>
    {
        GamePlayController.inputEnabled = true;
        Destroy(tr.gameObject);
        activePopup = null;
    });
    /// <summary>
    /// Re-enables input on both controllers because these are static flags that persist beyond the
    /// popup. It stops the crowd loop, reports the level end with -1, counts a loss and then loads
    /// scene 6.
    /// </summary>
    static PopupController.ButtonAction onReturnPause = (tr =>
    {
        GamePlayController.inputEnabled = true;
        MainMenuController.inputEnabled = true;
        MainMenuController.escapeEnabled = true;
        SoundControler.Instance.StopSound("msc_stadiumCrowdIdle_01");

        AnalGooglePlug.SendLevelsEndEvent(GameDataHolder.instance.currentLevelID, -1);
        AdManager.Instance.IncrementLosesCount();

        AnalyticsOnEnable.dontSendFlag = true;
		
        Application.LoadLevel(6);

        Destroy(tr.gameObject);
        activePopup = null;

    });
    /// <summary>
    /// Quits without closing the popup or restoring input.
    /// </summary>
    static PopupController.ButtonAction onOkExit = (tr =>
    {
        Application.Quit();
    });
    static PopupController.ButtonAction onCacnelExit = (tr =>
    {
        MainMenuController.inputEnabled = true;
        Destroy(tr.gameObject);
        activePopup = null;
    });
    /// <summary>
    /// Restores menu input and then requests the video ad for the zone. It does not wait on the
    /// ad's outcome.
    /// </summary>
    static PopupController.ButtonAction onOkAdDirect = (tr =>
    {
        MainMenuController.inputEnabled = true;

        AdColonyManager.ShowAd("YOUR_ADCOLONY_ZONE_ID", false, false);

        Destroy(tr.gameObject);
        activePopup = null;
    });
    static PopupController.ButtonAction onCancelAdDirect = (tr =>
    {
        MainMenuController.inputEnabled = true;

        Destroy(tr.gameObject);
        activePopup = null;
    });
    /// <summary>
    /// Shared by AdColonyThanks and by the "no videos" message in AdColonyConfirm.
    /// </summary>
    static PopupController.ButtonAction onAdColonyInfo = (tr =>
       {
           Destroy(tr.gameObject);
           activePopup = null;

           MainMenuController.inputEnabled = true;
       });
    /// <summary>
    /// OK for VipUnlockConfirm; the true value is read by code elsewhere.
    /// </summary>
    static PopupController.ButtonAction onVipWaterConfirmClick = (tr =>
       {
           vipWaterConfirm = true;
           Destroy(tr.gameObject);
           activePopup = null;

           MainMenuController.inputEnabled = true;
       });
    static PopupController.ButtonAction onVipWaterRejectClick = (tr =>
         {
             MainMenuController.inputEnabled = true;
             Destroy(tr.gameObject);
             activePopup = null;
         });
    /// <summary>
    /// Same behaviour as onVipWaterConfirmClick, but wired to WaterSkipConfirm.
    /// </summary>
    static PopupController.ButtonAction onVipWaterConfirmClick2 = (tr =>
    {
        vipWaterConfirm = true;
        Destroy(tr.gameObject);
        activePopup = null;

        MainMenuController.inputEnabled = true;
    });
    static PopupController.ButtonAction onVipWaterRejectClick2 = (tr =>
    {
        MainMenuController.inputEnabled = true;

        Destroy(tr.gameObject);
        activePopup = null;
    });

    /// <summary>
    /// Assigned in Start; every static show method dereferences it.
    /// </summary>
    static PopupHelper _instance = null;

    void Start()
    {
        // Keeps the helper and its prefab and texture references across scene loads, so the static
        // methods keep working after scene changes.
        DontDestroyOnLoad(this);
        _instance = this;
    }
    /// <summary>
    /// Toggle. With no popup open, it blocks gameplay input and shows Resume or Back to menu. With
    /// any popup open, including a non-pause one, it destroys that popup and re-enables gameplay
    /// input only.
    /// </summary>
    public static void PauseMenu()
    {
        if (!activePopup)
        {
            GamePlayController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupBase) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("Game Paused", "Resume game", "Back to menu", onOkPause, onReturnPause, null);

            activePopup = baseClone;
        }
        else
        {
            GamePlayController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// The same toggle as PauseMenu, but for the main menu input flag, with OK quitting the app.
    /// </summary>
    public static void ExitPopup()
    {
        if (!activePopup)
        {
            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupBase) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("Do you want to quit?", "OK", "Cancel", onOkExit, onCacnelExit, null);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Shows no popup while another is open. Example: lastV4VCAmount 5 gives "You've earned\n5
    /// water bottles".
    /// </summary>
    public static void AdColonyThanks()
    {
        if (!activePopup)
        {
            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupInfo) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("You've earned\n" + AdColonyManager.lastV4VCAmount + " water bottles",
                "OK", null, onAdColonyInfo, null, null);

            activePopup = baseClone;
        }
    }

    public static void AdColonyConfirm()
    {
        if (!activePopup)
        {
            // The reward amount is queried first because zero is taken to mean that no video is
            // available.
            int v4vcAmount = AdColony.GetV4VCAmount("YOUR_ADCOLONY_ZONE_ID");

            // Disabled in both branches; each branch's callbacks re-enable it.
            MainMenuController.inputEnabled = false;

            if (v4vcAmount != 0)
            {
                var baseClone = Instantiate(_instance.popupBase) as GameObject;

                var popupController = baseClone.GetComponent<PopupController>();

                popupController.Setup("Watch video\n to earn " + v4vcAmount + " water bottles?",
                    "OK", "Cancel", onOkAdDirect, onCancelAdDirect, null);

                activePopup = baseClone;
            }
            else
            {
                var baseClone = Instantiate(_instance.popupInfo) as GameObject;

                var popupController = baseClone.GetComponent<PopupController>();

                popupController.Setup("Sorry, currently there are\nno videos for your region.",
                   "OK", null, onAdColonyInfo, null, null);

                activePopup = baseClone;
            }
        }
    }

    /// <summary>
    /// The reset comes before the prompt opens, so until the player presses OK the flag reads as
    /// not confirmed.
    /// </summary>
    public static void VipUnlockConfirm()
    {
        if (!activePopup)
        {
            vipWaterConfirm = false;
            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupBase) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("Do you want to unlock this level\nusing VIP cards?",
                "OK", "Cancel", onVipWaterConfirmClick, onVipWaterRejectClick, null);

            activePopup = baseClone;
        }
    }

    public static void WaterSkipConfirm()
    {
        if (!activePopup)
        {
            vipWaterConfirm = false;
            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupBase) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("Do you want to skip waiting time\nusing water bottles?",
                "OK", "Cancel", onVipWaterConfirmClick2, onVipWaterRejectClick2, null);

            activePopup = baseClone;
        }
    }

    public static void RatingPopup()
    {
        if (!activePopup)
        {
            // Returns before touching input or activePopup when the manager says not to show.
            if (!RatingManager.ShouldShow())
            {
                return;
            }

            // Recorded as shown as soon as the popup is decided on, not when the player answers.
            RatingManager.HasShown();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupRating) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            // Overload with three labels and three callbacks. "1-3" calls DontEverRate and then
            // shows thanks, "4-5" calls Rate, and "Not now" only closes.
            popupController.Setup("How would you rate the game?", "1-3", "4-5", "Not now",
                (tr) =>
                {
                    RatingManager.DontEverRate();
                    MainMenuController.inputEnabled = true;
                    Destroy(tr.gameObject);
                    // Cleared before ThanksPopup is called, because Destroy is deferred. Without
                    // this, ThanksPopup would still see the live object and show nothing.
                    activePopup = null;

                    ThanksPopup();
                },
                (tr) =>
                {
                    RatingManager.Rate();
                    MainMenuController.inputEnabled = true;
                    Destroy(tr.gameObject);
                    activePopup = null;
                },
                (tr) =>
                {
                    MainMenuController.inputEnabled = true;
                    Destroy(tr.gameObject);
                    activePopup = null;
                }, null);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Opens only when no popup is open; it is reached from the low-rating answer.
    /// </summary>
    public static void ThanksPopup()
    {
        Debug.Log("thanks popup");

        if (!activePopup)
        {
            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.popupInfo) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            popupController.Setup("Thanks!", "OK", null, tr =>
            {
                Destroy(tr.gameObject);
                activePopup = null;

                MainMenuController.inputEnabled = true;
            }, null, null);

            activePopup = baseClone;
        }
    }

    #region inhouse

    public static void PopupWater1()
    {
        if (!activePopup)
        {
            // Banners are hidden while an in-house popup is open. This popup's OK callback does
            // not re-show them.
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse1) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();
            // The popup's shop button is configured to go from the shop main page to shopPages[2].
            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[2];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("Water bottles allow you to skip waiting time." + Environment.NewLine +
                                  "You can get them for VIP cards.",
                "OK", null, tr =>
                {
                    MainMenuController.inputEnabled = true;
                    activePopup = null;

                    Destroy(tr.gameObject);

                }, null, _instance.waterImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Same flow as PopupWater1, but the shop button targets shopPages[1] and the VIP image is
    /// shown.
    /// </summary>
    public static void PopupVip1()
    {
        if (!activePopup)
        {
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse1) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();

            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[1];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("If you have problems with a challenge," + Environment.NewLine +
                                  "you can unlock another one by using VIP cards.",
                "OK", null, tr =>
                {
                    MainMenuController.inputEnabled = true;
                    activePopup = null;

                    Destroy(tr.gameObject);

                }, null, _instance.vipImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Uses the two-button inHouse2 layout. CLOSE re-shows the banner only when the shop is not
    /// open and clears activePopup.
    /// </summary>
    public static void PopupVip2()
    {
        if (!activePopup)
        {
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse2) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();
            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[1];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("If you want to skip waiting time " + Environment.NewLine +
                                  "you can use water bottles bought with VIP cards.",
                "CLOSE", "SHOP", tr =>
                {
                    if (!ShopEnableDisable.shopEnabled)
                    {
                        AdManager.Instance.TryShowBanner();
                    }

                    MainMenuController.inputEnabled = true;

                    Destroy(tr.gameObject);
                    activePopup = null;
                }, tr =>
                {
                    MainMenuController.inputEnabled = true;

                    tr.GetComponentInChildren<ToShopButton>().OnClick();

                    Destroy(tr.gameObject);
                }, _instance.vipImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Same as PopupVip2 except for the message and the combined water and VIP image; the shop
    /// button also targets shopPages[1].
    /// </summary>
    public static void PopupVipWater()
    {
        if (!activePopup)
        {
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse2) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();
            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[1];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("If you want to play more get VIP cards or water bottles.",
                "CLOSE", "SHOP", tr =>
                {
                    if(!ShopEnableDisable.shopEnabled)
                    {
                        AdManager.Instance.TryShowBanner();
                    }

                    MainMenuController.inputEnabled = true;

                    Destroy(tr.gameObject);
                    activePopup = null;
                }, tr =>
                {
                    MainMenuController.inputEnabled = true;

                    tr.GetComponentInChildren<ToShopButton>().OnClick();

                    Destroy(tr.gameObject);
                }, _instance.waterVipImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Same two-button flow, with NOT NOW and BUY; BUY opens shopPages[2].
    /// </summary>
    public static void PopupNotEnoughWater()
    {
        if (!activePopup)
        {
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse2) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();
            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[2];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("You don't have enough water bottles." + Environment.NewLine +
                                  "Do you want to buy more now?",
                "NOT NOW", "BUY", tr =>
                {
                    if(!ShopEnableDisable.shopEnabled)
                    {
                        AdManager.Instance.TryShowBanner();
                    }

                    MainMenuController.inputEnabled = true;

                    Destroy(tr.gameObject);
                    activePopup = null;
                }, tr =>
                {
                    MainMenuController.inputEnabled = true;

                    tr.GetComponentInChildren<ToShopButton>().OnClick();

                    Destroy(tr.gameObject);
                }, _instance.waterImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }

    /// <summary>
    /// Same as PopupNotEnoughWater, but BUY opens shopPages[1] and the VIP image is shown.
    /// </summary>
    public static void PopupNotEnoughVips()
    {
        if (!activePopup)
        {
            AdManager.Instance.HideAllBanners();

            MainMenuController.inputEnabled = false;

            var baseClone = Instantiate(_instance.inHouse2) as GameObject;

            var popupController = baseClone.GetComponent<PopupController>();
            var openShop = baseClone.GetComponentInChildren<ToShopButton>();

            openShop.firstPage = false;
            openShop.pageGroupID = 0;
            openShop.prevPage = null;
            openShop.shopPage = ShopUIController.instance.shopPages[1];
            openShop.targetPage = ShopUIController.instance.shopMainPage;

            popupController.Setup("You don't have enough vip cards." + Environment.NewLine +
                                  "Do you want to buy more now?",
                "NOT NOW", "BUY", tr =>
                {
                    if (!ShopEnableDisable.shopEnabled)
                    {
                        AdManager.Instance.TryShowBanner();
                    }

                    MainMenuController.inputEnabled = true;

                    Destroy(tr.gameObject);
                    activePopup = null;
                }, tr =>
                {
                    MainMenuController.inputEnabled = true;

                    tr.GetComponentInChildren<ToShopButton>().OnClick();

                    Destroy(tr.gameObject);
                }, _instance.vipImage);

            activePopup = baseClone;
        }
        else
        {
            MainMenuController.inputEnabled = true;
            Destroy(activePopup);
            activePopup = null;
        }
    }
    #endregion

    /// <summary>
    /// External close that does nothing when no popup is open. It clears vipWaterConfirm so a
    /// dismissed confirm prompt reads as a rejection. It restores main-menu input only, not
    /// gameplay input, and re-shows the banner unless the shop is open.
    /// </summary>
    public static void ClosePopup()
    {
        if(activePopup)
        {
            vipWaterConfirm = false;

            Destroy(activePopup);
            activePopup = null;
            MainMenuController.inputEnabled = true;

            if (!ShopEnableDisable.shopEnabled)
            {
                AdManager.Instance.TryShowBanner();
            }
        }
    }

    public static bool PopupIsActive()
    {
        // Converts through UnityEngine.Object's bool operator, which is false both for null and
        // for a destroyed popup.
        return activePopup;
    }
}
