/*
 * Runs the main-menu scene: it animates between the menu, settings, shop, level-select and
 * vehicle-select pages, and records the shown page in a string that back navigation and the shop's
 * return path switch on. Each page change hides the current page with an iTween and then uses
 * Invoke to start the next page's tween-in after a delay about as long as the hide animation.
 * Vehicle browsing keeps one index per car mode, and CheckPlayerDetail redraws the shown car, the
 * price label and the remaining video count from them. Rewarded-video and purchase results come
 * back through OnCallBackVideo and OnCallBackPurchasedItem, with rewardFor naming the pending
 * video reward. In the editor these callbacks are called straight away after each request.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Scene controller reached by other scripts through the static instance. All navigation state
/// lives in currentPage, lastPage, the two car indexes and the video counters.
/// </summary>
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so a Menu that wakes later replaces an earlier one.
    /// </summary>
    public static Menu instance;

    #region public variables
    /// <summary>
    /// Rewarded videos a locked level needs, indexed by level number, for example level 2 needs 2
    /// and level 5 needs 4. OnCallBackVideo compares the saved watch count against this.
    /// </summary>
    [HideInInspector]
    public int[] levelWatchCount = new int[] { 0, 0, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 9, 9, 9, 9, 9, 9 };

    //player buying price

    int[] price = new int[] { 0, 0, 50000, 80000, 120000, 140000, 150000, 200000, 250000, 300000, 320000, 380000, 400000, 420000, 450000,500000 };
    string[] priceInString = new string[] { "0", "0", "50,000", "80,000", "1,20,000", "1,40,000", "1,50,000", "2,00,000", "2,50,000", "3,00,000", "3,20,000", "3,80,000", "4,00,000", " 4,50,000", "50,00,000" };

    /// <summary>
    /// Stat tables with a zero first slot, which matches the car indexes that start at 1.
    /// </summary>
    float[] speed = new float[] { 0f, 0.40f, 0.6f, 0.75f, 0.8f, 0.9f };
    float[] brake = new float[] { 0f, 0.9f, 0.7f, 0.5f, 0.65f, 0.8f };
    float[] handling = new float[] { 0f, 0.6f, 0.4f, 0.8f, 0.6f, 0.7f };
    float[] topSpeed = new float[] { 0f, 50f, 60f, 75f, 78f, 40f };
    #endregion
    #region Public Varibles
    [Header("Menu")]
    public Text coinsTxt;
    public AudioSource bgSource;

    public GameObject title_Menu;
    public GameObject playBtn_Menu;
    public GameObject store_Menu;
    public GameObject settings_Menu;
    public GameObject rate_Menu;
    public GameObject moreGame_Menu;

    public GameObject settingPanel;
    public GameObject storePage;
    public GameObject levelSelectPage;
    /// <summary>
    /// Scroll content whose anchored x position SetPosition chooses from the saved level.
    /// </summary>
    public RectTransform contentLevelSelection;
    /// <summary>
    /// Guards SetPosition so the scroll position is set only once per Menu instance, and later
    /// visits keep where the player scrolled.
    /// </summary>
    bool isSetAlready;
    public GameObject cam;
    /// <summary>
    /// Level button that was last clicked, refreshed after each level video so its lock display
    /// follows the watch count.
    /// </summary>
    LevelButtons CurrentlevelBtn;


    [Header("Player Selection")]
    public Text priceText;
    public GameObject[] cars;

    public GameObject playerselectionPage;
    public GameObject topBa_Playerr;
    public GameObject unlockItem;
    public GameObject lockItem;
    public GameObject[] unlockSubItem;
    public GameObject[] lockSubItem;


    public GameObject nextPlayerBtn;
    public GameObject prePlayerBtn;

    public GameObject defaultCar;
    public GameObject messagePlayerUnlock;

    public GameObject playBtn_PS;
    /// <summary>
    /// One tab object per car mode, indexed by mode number. Only the current mode's tab is left
    /// active.
    /// </summary>
    public GameObject[] tapType;
    /// <summary>
    /// Car models indexed by the rally browse index. The next and previous buttons keep that index
    /// at 1 or higher, so slot 0 is never picked by browsing.
    /// </summary>
    public GameObject[] rallyCars;
    public GameObject[] retroCars;

    public GameObject exitPage;
    public GameObject loadingPage;
    public Text loadingMsg;

    /// <summary>
    /// Holds "Coins", "Level", "Car" or empty, and selects the branch OnCallBackVideo runs when a
    /// video finishes.
    /// </summary>
    string rewardFor;
    /// <summary>
    /// carWatchesLeft is the remaining view count captured when a car unlock starts. watchCount
    /// counts the views since then, and the Car branch unlocks once it reaches carWatchesLeft.
    /// </summary>
    int carWatchesLeft, watchCount = 0;
    /// <summary>
    /// Level number from the last locked-level click. The video callbacks and
    /// CallBackUnlockLevelByVideo unlock this level.
    /// </summary>
    int levelToUnlock;
    /// <summary>
    /// Start at 1 to match the browse range. SetCarIndex overwrites the index of the saved mode
    /// only.
    /// </summary>
    int indexRallycar = 1, indexRetroCar = 1;

    int currentPlayerIndex = 0;

    /// <summary>
    /// Loading-screen tips. LoadGame shows one chosen at random.
    /// </summary>
    string[] msg = {
        "Always choose fastest vehicles to complete on time","Use of Seat Belt Safety Restraint Saves Lives","Wearing your seat belt is legally required and for good reason",
        "Wear Your Seat Belt While Driving","Upgrade your  vehicle for better performance ", "Rate if you like the game, Rating will help improve the game ","Follow us on facebook to get new free games",
        "Subscribe to our channel for tip and trick for game play"
    };
    /// <summary>
    /// Videos needed to unlock each vehicle index, for example index 3 needs 8. CheckPlayerDetail
    /// subtracts the saved watch count to get the remaining number.
    /// </summary>
    int[] watchNTime = new int[] { 0, 5, 6, 8, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };

    public Text watchToUnlockCarNText;

    //#################Advance ad#############
    public static int countSBig = 0;

    /// <summary>
    /// Static, so it keeps counting across scene reloads. LoadInAppPopup shows the deal popup
    /// whenever the count is odd before it increments.
    /// </summary>
    public static int dealShowCount = 0;
    #endregion
    #region Unity Delegates
    /// <summary>
    /// Sets the singleton before any Start runs, so other scripts can reach the menu during their
    /// own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Schedules the next reward notification 86400 seconds (24 hours) ahead, then replays the
    /// current page's tween-in. Only level selection keeps its page, and every other page value
    /// falls back to the menu.
    /// </summary>
    public void OnClaimDailyReward()
    {
        // The null check lets the scene run without the notification object.
        if (JNotification.instance) JNotification.instance.SetDailyRewardNotification(24 * 60 * 60);
        if (currentPage == "Menu")
        {
            TweenMenu();
        }
        else if (currentPage == "LevelSelection")
        {
            TweenLevelSelection();
        }
        else
        {
            TweenMenu();
        }
        // Refreshes the coin label, which the reward has changed.
        UpdateCurrency();
    }
    /// <summary>
    /// Startup order: music setting, coin label, the first page, then vehicle state, then ads. The
    /// car index must be restored before SetCarMode, so the first CheckPlayerDetail shows the saved
    /// vehicle.
    /// </summary>
    void Start()
    {
        CheckBgMusic();
        UpdateCurrency();
        // A come-from value of "Com" opens level selection directly instead of the menu.
        if (GameData.GetComeFrom() == "Com")
        {
            TweenLevelSelection();
        }
        else
        {
            TweenMenu();
        }

        currentPlayerIndex = GameData.GetVehicleNo();
        SetCarIndex();
        SetCarMode();
        SetAvailablityList();

        HideBanner();
        HideGPlus();
        // Clears the value so the next menu load starts at the menu again unless it is set once
        // more.
        GameData.SetComeFrom(string.Empty);
    }
    /// <summary>
    /// Puts the saved vehicle number into the index of the saved mode only. The other mode keeps
    /// its index of 1.
    /// </summary>
    void SetCarIndex()
    {
        if (GameData.GetCarMode() == 1)
        {
            indexRallycar = GameData.GetVehicleNo();
        }
        else
        {
            indexRetroCar = GameData.GetVehicleNo();
        }
    }

    /// <summary>
    /// Hides every tab and then shows the saved mode's tab.
    /// </summary>
    void SetCarMode()
    {
        try
        {
            for (int i = 0; i < tapType.Length; i++)
            {
                tapType[i].SetActive(false);
            }
            tapType[GameData.GetCarMode()].SetActive(true);
        }
        catch
        {
            // Reached when the saved mode is outside the tapType array. All tabs are already
            // hidden, so only tab 1 ends up shown.
            tapType[1].SetActive(true);
        }
    }

    #endregion
    #region Normal Methods

    public void UpdateCurrency()
    {
        // Concatenating an empty string turns the stored coin count into text.
        coinsTxt.text = GameData.GetCoins() + string.Empty;
    }

    /// <summary>
    /// Music plays only when the "Music" pref is exactly "On". A missing key returns an empty
    /// string, which disables the source.
    /// </summary>
    public void CheckBgMusic()
    {
        bgSource.loop = true;
        if (bgSource)
        {
            if (PlayerPrefs.GetString("Music") != "On")
            {
                bgSource.enabled = false;
            }
            else
            {
                bgSource.enabled = true;
            }
        }

    }
    /// <summary>
    /// Sets currentPage before the animations so back navigation and the shop see the menu at once.
    /// Items grow in over 0.25 s with delays from 0 to 0.7 s.
    /// </summary>
    void TweenMenu()
    {
        currentPage = "Menu";
        // Each menu visit counts toward the ad rotation in ShowAdvanceAd.
        ShowAdvanceAd();
        iTween.ScaleTo(title_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));

        iTween.ScaleTo(moreGame_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0.5f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(settings_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0.55f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(playBtn_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0.6f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(store_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0.65f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(rate_Menu.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0.7f, "easetype", iTween.EaseType.easeInCirc));
    }
    /// <summary>
    /// Shrinks each item in 0.15 s with delays up to 0.45 s, so the last item is gone at 0.6 s.
    /// </summary>
    void DeTweenMenu()
    {
        iTween.ScaleTo(title_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(moreGame_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0.25f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(settings_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0.30f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(playBtn_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0.35f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(store_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0.4f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(rate_Menu.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0.45f, "easetype", iTween.EaseType.easeInCirc));
    }

    public void OnPlayAtMenu()
    {
        if (!IsClickAble()) return;
        //tweenTo
        DeTweenMenu();
        // The 0.6 s delay matches the end of the last shrink in DeTweenMenu.
        Invoke("TweenLevelSelection", 0.6f);
    }

    void TweenSettings()
    {
        currentPage = "Settings";
        // The ad request names its placement and passes a delay range of 1 to 1.45 s.
        StartCoroutine(ShowAd("other", 1f, 1.45f));
        iTween.ScaleTo(settingPanel.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }

    void DeTweenSettings()
    {
        iTween.ScaleTo(settingPanel.gameObject, iTween.Hash("x", 0f, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }

    public void OnSettingOpen()
    {
        if (!IsClickAble()) return;
        DeTweenMenu();
        Invoke("TweenSettings", 0.25f);
    }

    /// <summary>
    /// Reached only through HandleBackEvent when the settings page is current.
    /// </summary>
    void OnSettingsClose()
    {
        DeTweenSettings();
        Invoke("TweenMenu", 0.25f);
    }
    /// <summary>
    /// Routes the back action by currentPage. On the menu it does nothing, and a null or unknown
    /// page also falls through with no action.
    /// </summary>
    public void HandleBackEvent()
    {
        if (!IsClickAble()) return;
        switch (currentPage)
        {
            case "Menu":

                break;

            case "Settings":
                OnSettingsClose();
                break;
            case "Shop":
                OnShopClose();
                break;
            case "LevelSelection":
                OnLevelSeletionClose();
                break;
            case "PlayerSelection":
                OnPlayerSelectionClose();
                break;
        }
    }
    /// <summary>
    /// Activates the store before it slides in from x 2500 to 0, so the first visit is visible.
    /// </summary>
    void TweenStore()
    {
        if (JAllCalls.instance) JAllCalls.instance.InitStore();
        currentPage = "Shop";
        StartCoroutine(ShowAd("storepage", 1f, 1.45f));
        storePage.SetActive(true);
        iTween.MoveTo(storePage.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }

    void DeTweenStore()
    {
        // Slides the store back to x 2500 and leaves it active.
        iTween.MoveTo(storePage.gameObject, iTween.Hash("x", 2500, "y", 0, "z", 0, "islocal", true, "time", 0.15, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }

    /// <summary>
    /// Stores the current page in lastPage so OnShopClose can return to it. When opened from any
    /// other page, no hide tween runs.
    /// </summary>
    public void OnShop()
    {
        Debug.Log("Shop Click");
        if (!IsClickAble()) return;
        lastPage = currentPage;
        switch (currentPage)
        {
            case "Menu":
                DeTweenMenu();
                break;
            case "LevelSelection":
                DeTweenLevelSelection();
                break;
            case "PlayerSelection":
                DeTweenPlayerSelection();
                break;
        }
        Invoke("TweenStore", 0.6f);
    }

    /// <summary>
    /// Has no click guard. If lastPage is not one of the three listed pages, the store closes and
    /// nothing tweens in.
    /// </summary>
    public void OnShopClose()
    {
        DeTweenStore();
        switch (lastPage)
        {
            case "Menu":
                Invoke("TweenMenu", 0.25f);
                break;
            case "LevelSelection":
                Invoke("TweenLevelSelection", 0.30f);
                break;
            case "PlayerSelection":
                Invoke("TweenPlayerSelection", 0.30f);
                break;
        }
    }

    void TweenLevelSelection()
    {
        // Calls InitStore on each entry to level selection and to the store.
        if (JAllCalls.instance) JAllCalls.instance.InitStore();
        currentPage = "LevelSelection";
        StartCoroutine(ShowAd("levelcom", 1f, 1.45f));
        levelSelectPage.SetActive(true);
        // Runs before the slide-in so the list is already scrolled when it appears.
        SetPosition();
        iTween.MoveTo(levelSelectPage.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }
    /// <summary>
    /// Maps level pairs to fixed scroll offsets, for example level 9 or 10 gives x -2675 and level
    /// 15 or 16 gives x -4600. Levels 1 and 2 and those above 16 leave the position unchanged.
    /// </summary>
    void SetPosition()
    {

        if (isSetAlready)
        {
            return;
        }
        isSetAlready = true;
        int LEVEL = GameData.GetLevel();
        if (LEVEL == 3 || LEVEL == 4)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-700f, 0f);
        }

        if (LEVEL == 5 || LEVEL == 6)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-1419f, 0f);

        }

        if (LEVEL == 7 || LEVEL == 8)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-2055f, 0f);


        }
        if (LEVEL == 9 || LEVEL == 10)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-2675f, 0f);

        }
        if (LEVEL == 11 || LEVEL == 12)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-3411f, 0f);

        }
        if (LEVEL == 13 || LEVEL == 14)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-3988f, 0f);

        }
        if (LEVEL == 15 || LEVEL == 16)
        {
            contentLevelSelection.anchoredPosition = new Vector2(-4600f, 0f);

        }

    }

    void DeTweenLevelSelection()
    {
        // Moves the page to x 7000 to take it off screen, and the page stays active.
        iTween.MoveTo(levelSelectPage.gameObject, iTween.Hash("x", 7000, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
    }

    public void OnLevelSeletionClose()
    {
        DeTweenLevelSelection();
        Invoke("TweenMenu", 0.35f);
    }

    /// <summary>
    /// A locked level starts a video chain with rewardFor set to "Level" instead of opening vehicle
    /// selection. levelToUnlock and CurrentlevelBtn are kept for the callback.
    /// </summary>
    public void OnLevelClick(int levelNo, LevelButtons lb)
    {
        if (!IsClickAble()) return;
        levelToUnlock = levelNo;
        CurrentlevelBtn = lb;
        if (!GameData.IsLevelUnlock(levelNo, 1))
        {
            rewardFor = "Level";
            ShowRewardVideo();
            return;
        }
        // Saves the chosen level before leaving, so the vehicle page and the game scene read it.
        GameData.SetLevel(levelNo);
        DeTweenLevelSelection();
        Invoke("TweenPlayerSelection", 0.65f);
    }

    /// <summary>
    /// Hides both current models before changing the index, then redraws the new car. Rally stops
    /// at index 14 and retro at index 5.
    /// </summary>
    public void OnNextPlayer()
    {
        if (!IsClickAble()) return;
        if (GameData.GetCarMode() == 1)
        {
            if (indexRallycar < 14)
            {
                // Deactivating the model in the other mode as well clears any car left visible by
                // a mode switch.
                rallyCars[indexRallycar].SetActive(false);
                retroCars[indexRetroCar].SetActive(false);
                indexRallycar++;
                CheckPlayerDetail();
            }
        }
        else
        {
            if (indexRetroCar < 5)
            {
                rallyCars[indexRallycar].SetActive(false);
                retroCars[indexRetroCar].SetActive(false);
                indexRetroCar++;
                CheckPlayerDetail();
            }
        }
    }
    /// <summary>
    /// Mirror of OnNextPlayer, with a lower bound of 1 in both modes.
    /// </summary>
    public void OnPrePlayer()
    {
        if (!IsClickAble()) return;
        if (GameData.GetCarMode() == 1)
        {
            if (indexRallycar > 1)
            {
                rallyCars[indexRallycar].SetActive(false);
                retroCars[indexRetroCar].SetActive(false);
                indexRallycar--;
                CheckPlayerDetail();
            }
        }
        else
        {
            if (indexRetroCar > 1)
            {
                rallyCars[indexRallycar].SetActive(false);
                retroCars[indexRetroCar].SetActive(false);
                indexRetroCar--;
                CheckPlayerDetail();
            }
        }
    }
    /// <summary>
    /// Order matters: the deal popup and ad are requested first, then the camera Animator moves to
    /// Index 1, and CheckPlayerDetail shows the car last.
    /// </summary>
    void TweenPlayerSelection()
    {
        playBtn_PS.SetActive(true);
        LoadInAppPopup();
        StartCoroutine(ShowAd("upgradepage", 1f, 1.45f));
        // Hides the default model so only the selected car is shown.
        defaultCar.SetActive(false);
        cam.GetComponent<Animator>().SetInteger("Index", 1);
        currentPage = "PlayerSelection";
        iTween.MoveTo(topBa_Playerr.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));

        iTween.ScaleTo(nextPlayerBtn.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(prePlayerBtn.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));

        CheckPlayerDetail();
    }

    /// <summary>
    /// Chooses among three states. Retro mode (2) shows the unlock message until level 5 in mode 1
    /// or vehicle 18 in mode 2 is unlocked. Otherwise the unlocked or locked button set is shown
    /// according to the current vehicle.
    /// </summary>
    void SetPlayerButtons()
    {
        if (GameData.GetCarMode() == 2 && !GameData.IsLevelUnlock(5, 1) && !GameData.IsVehicleUnlock(18, 2))
        {
            messagePlayerUnlock.SetActive(true);
            unlockItem.SetActive(false);
            lockItem.SetActive(false);

        }
        else if (GameData.IsVehicleUnlock(GetCurrentPlayerIndex(), GameData.GetCarMode()))
        {
            messagePlayerUnlock.SetActive(false);
            unlockItem.SetActive(true);
            lockItem.SetActive(false);

            // The shown set grows in, while the other set snaps to scale zero, so the two sets
            // never overlap.
            foreach (GameObject butn in unlockSubItem)
            {
                iTween.ScaleTo(butn.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
            }

            foreach (GameObject butn in lockSubItem)
            {
                butn.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            messagePlayerUnlock.SetActive(false);
            unlockItem.SetActive(false);
            lockItem.SetActive(true);
            foreach (GameObject butn in lockSubItem)
            {
                iTween.ScaleTo(butn.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
            }

            foreach (GameObject butn in unlockSubItem)
            {
                butn.transform.localScale = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Reverse of TweenPlayerSelection. It moves the camera back to Index 0, raises the top bar to
    /// y 850 and shrinks the buttons of whichever set matches the vehicle's lock state.
    /// </summary>
    void DeTweenPlayerSelection()
    {
        playBtn_PS.SetActive(false);
        cam.GetComponent<Animator>().SetInteger("Index", 0);
        iTween.MoveTo(topBa_Playerr.gameObject, iTween.Hash("x", 0, "y", 850, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));

        iTween.ScaleTo(nextPlayerBtn.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
        iTween.ScaleTo(prePlayerBtn.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));

        if (GameData.IsVehicleUnlock(GetCurrentPlayerIndex(), GameData.GetCarMode()))
        {
            unlockItem.SetActive(true);
            lockItem.SetActive(false);
            foreach (GameObject butn in unlockSubItem)
            {

                iTween.ScaleTo(butn.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
            }

            foreach (GameObject butn in lockSubItem)
            {
                butn.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            unlockItem.SetActive(false);
            lockItem.SetActive(true);
            foreach (GameObject butn in lockSubItem)
            {
                iTween.ScaleTo(butn.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.25, "delay", 0f, "easetype", iTween.EaseType.easeInCirc));
            }

            foreach (GameObject butn in unlockSubItem)
            {
                butn.transform.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Gives the browse index of the current mode, or 1 when that index is past the end of the
    /// array. For example, a saved vehicle 20 in rally mode with 15 rally models gives 1.
    /// </summary>
    int GetCurrentPlayerIndex()
    {
        if (GameData.GetCarMode() == 1)
        {
            if (indexRallycar < rallyCars.Length)
            {
                return indexRallycar;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if (indexRetroCar < retroCars.Length)
            {
                return indexRetroCar;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Clamps both indexes into range before deactivating models, so a saved vehicle number beyond
    /// an array's length cannot index past its end. It then switches mode and shows that mode's
    /// tab.
    /// </summary>
    public void OnTapCars(int mode)
    {
        if (!IsClickAble()) return;
        if (indexRallycar < rallyCars.Length)
        { }
        else
        {
            indexRallycar = 1;
        }
        if (indexRetroCar < retroCars.Length)
        { }
        else
        {
            indexRetroCar = 1;
        }
        rallyCars[indexRallycar].SetActive(false);
        retroCars[indexRetroCar].SetActive(false);

        GameData.SetCarMode(mode);

        for (int i = 0; i < tapType.Length; i++)
        {
            tapType[i].SetActive(false);
        }
        tapType[GameData.GetCarMode()].SetActive(true);

        CheckPlayerDetail();
    }
    /// <summary>
    /// Sets the buttons first, then places the selected model at a fixed local position, shows it
    /// and fills the price and watch labels.
    /// </summary>
    void CheckPlayerDetail()
    {
        SetPlayerButtons();

        if (GameData.GetCarMode() == 1)
        {
            rallyCars[GetCurrentPlayerIndex()].transform.localPosition = new Vector3(0.2f, 1.48f, 0.69f);
            rallyCars[GetCurrentPlayerIndex()].SetActive(true);
        }
        else
        {
            retroCars[GetCurrentPlayerIndex()].transform.localPosition = new Vector3(0.2f, 1.48f, 0.69f);
            retroCars[GetCurrentPlayerIndex()].SetActive(true);
        }
        // Shows the raw integer price, for example index 2 shows 50000.
        priceText.text = string.Empty + price[GetCurrentPlayerIndex()];

        // Stored in carWatchesLeft because the "Car" video callback compares its session count
        // against this remaining value.
        carWatchesLeft = watchNTime[GetCurrentPlayerIndex()] - GameData.AlreadyWatchVideo(GetCurrentPlayerIndex(), "Car");

        watchToUnlockCarNText.text = carWatchesLeft + "X";

    }

    /// <summary>
    /// The 0.465 s delay lets the 0.25 s hide tweens finish before level selection slides in.
    /// </summary>
    void OnPlayerSelectionClose()
    {
        DeTweenPlayerSelection();
        Invoke("TweenLevelSelection", 0.465f);
    }

    /// <summary>
    /// An unlocked vehicle is saved and the game loads. A locked one goes to purchase item 3, which
    /// in OnCallBackPurchasedItem unlocks every vehicle.
    /// </summary>
    public void OnPlayAt_Player()
    {
        if (!IsClickAble()) return;
        if (GameData.IsVehicleUnlock(GetCurrentPlayerIndex(), GameData.GetCarMode()))
        {
            GameData.SetVehicleNo(GetCurrentPlayerIndex());
            DeTweenPlayerSelection();
            StartCoroutine(LoadGame());
        }
        else
        {
            PurchaseItem(3);
        }
    }
    void ShowExitPage()
    {
        exitPage.SetActive(true);
        // Opens both the local exit panel and the helper's own exit page.
        if (JAllCalls.instance) JAllCalls.instance.ShowExitPage();
    }
    public void HideExitPage()
    {

        exitPage.SetActive(false);
        if (JAllCalls.instance) JAllCalls.instance.HideAll();
    }
    /// <summary>
    /// Shows the loading page with a random tip, hides the helper's overlays, shows a banner,
    /// requests ads after 0.5 s, waits 4 s more, then hides the banner and loads the "InGame" scene
    /// by name.
    /// </summary>
    IEnumerator LoadGame()
    {
        loadingPage.SetActive(true);
        loadingMsg.text = msg[UnityEngine.Random.Range(0, msg.Length)];
        if (JAllCalls.instance) JAllCalls.instance.HideAll();
        ShowBanner();
        yield return new WaitForSeconds(.5f);
        if (JAllCalls.instance) JAllCalls.instance.ShowDirectAds();
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(3f);
        HideBanner();
        Application.LoadLevel("InGame");
    }

    /// <summary>
    /// Plays the click sound without the double-tap guard. In the editor the reward is granted
    /// before the video request.
    /// </summary>
    public void OnWatchToGetCoins()
    {
        OnClick();
        rewardFor = "Coins";
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
        if (JAllCalls.instance) JAllCalls.instance.GiveRewards();
    }


    //Vedio callBacks
    public void OnCallBackVideo()
    {
        // Each branch applies the reward named by rewardFor. Empty or unknown values do nothing.
        switch (rewardFor)
        {
            case "Coins":
                // Each coin video adds 500 coins. The label updates 0.8 s later through Invoke.
                GameData.SetCoins(GameData.GetCoins() + 500);
                if (JNotification.instance) JNotification.instance.ToastMessage("Successfully get coins");
                Invoke("UpdateCurrency", 0.8f);
                break;
            case "Level":
                // Level branch: every view adds 1 to the saved count for levelToUnlock. Once that
                // count reaches levelWatchCount the level unlocks, otherwise another video starts
                // after 0.5 s. Example: level 3 needs 3, so views 1 and 2 chain again and view 3
                // unlocks.
                watchCount++;
                // Saves the watched count per level so progress is kept between sessions. The
                // saved count is what gets compared against levelWatchCount.
                GameData.SetAlreadyWatchVideo(levelToUnlock, GameData.AlreadyWatchVideo(levelToUnlock, "Level") + 1, "Level");

                // The null check covers a missing button, since a Unity object compares as false
                // once destroyed.
                if (CurrentlevelBtn)
                    CurrentlevelBtn.CheckLock();
                if (GameData.AlreadyWatchVideo(levelToUnlock, "Level") >= levelWatchCount[levelToUnlock])
                {
                    CallBackUnlockLevelByVideo();
                }
                else
                {
                    Invoke("ShowRewardVideo", .5f);
                }



                break;
            // Car branch: if the saved count is 2 of 8, carWatchesLeft is 6, so views 1 to 5 chain
            // again and view 6 unlocks the car.
            case "Car":
                watchCount++;
                // carWatchesLeft holds the remaining count when the unlock was pressed, and
                // watchCount the views since then, so the car unlocks once they reach it.
                if (watchCount >= carWatchesLeft)
                {
                    // On the final view the popup closes and the car unlocks. rewardFor and
                    // watchCount are cleared so a late callback grants nothing more.
                    PopUpManager.instance.OnClosePopUP();
                    GameData.UnLockVehicle(GetCurrentPlayerIndex(), GameData.GetCarMode());
                    rewardFor = string.Empty;
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
                    watchCount = 0;
                    CheckPlayerDetail();
                }
                else
                {
                    // The saved count is raised only on views that do not unlock, so an
                    // interrupted chain resumes from the saved progress.
                    GameData.SetAlreadyWatchVideo(GetCurrentPlayerIndex(), GameData.AlreadyWatchVideo(GetCurrentPlayerIndex(), "Car") + 1, "Car");
                    Invoke("ShowRewardVideo", .5f);
                }
                // Recomputes the label from the saved count after either outcome.
                watchToUnlockCarNText.text = (watchNTime[GetCurrentPlayerIndex()] - GameData.AlreadyWatchVideo(GetCurrentPlayerIndex(), "Car")) + "X";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Used by the callbacks through Invoke to chain the next video. In the editor it loops
    /// straight back into OnCallBackVideo.
    /// </summary>
    void ShowRewardVideo()
    {
        if (JAllCalls.instance) JAllCalls.instance.GiveRewards();
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }
    public void OnQuit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Unlocks levelToUnlock in GameData.currentMode, refreshes every LevelButtons in the scene and
    /// shows the success popup.
    /// </summary>
    public void CallBackUnlockLevelByVideo()
    {
        if (ZalviLinHandler.instance) ZalviLinHandler.instance.ShowExitPage();
        GameData.UnlockLevel(levelToUnlock, GameData.currentMode);
        foreach (LevelButtons b in FindObjectsOfType<LevelButtons>())
        {
            b.CheckLock();
        }
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.levelisUnlock_Succ);
        ShowExitPage2();

    }
    /// <summary>
    /// Deducts the current vehicle's price only when coins cover it. For example, 60000 coins buys
    /// index 2 (50000) and leaves 10000. The car is then unlocked and the view redrawn.
    /// </summary>
    public void BuyCarusingCoins()
    {
        if (GameData.GetCoins() >= price[GetCurrentPlayerIndex()])
        {
            GameData.SetCoins(GameData.GetCoins() - price[GetCurrentPlayerIndex()]);
            GameData.UnLockVehicle(GetCurrentPlayerIndex(), GameData.GetCarMode());
            CheckPlayerDetail();
            UpdateCurrency();
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
        }
        else
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.insufficentCoins);
        }
    }

    /// <summary>
    /// The editor path calls the callback before carWatchesLeft is refreshed below, so it compares
    /// against the value set by CheckPlayerDetail.
    /// </summary>
    public void OnWatchToUnlockCar()
    {
        rewardFor = "Car";
        if (JAllCalls.instance) JAllCalls.instance.GiveRewards();
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
        // Recomputed after the request, and watchCount is reset so the new chain counts from zero
        // against the remaining views.
        carWatchesLeft = watchNTime[GetCurrentPlayerIndex()] - GameData.AlreadyWatchVideo(GetCurrentPlayerIndex(), "Car");
        watchCount = 0;
        watchToUnlockCarNText.text = carWatchesLeft + "X";
        // Shows a wait popup with a retry button while the video request is pending.
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.retry, PopUpManager.TypeOfMessage.pleaseWait);
    }


    void CheckTap()
    {
    }

    /// <summary>
    /// Holds "Menu", "Settings", "Shop", "LevelSelection" or "PlayerSelection", and is null until
    /// the first tween-in sets it.
    /// </summary>
    string currentPage;
    /// <summary>
    /// Set only by OnShop and read only by OnShopClose.
    /// </summary>
    string lastPage;

    /// <summary>
    /// Escape toggles the exit page, except while the loading page is active.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !loadingPage.activeInHierarchy)
        {
            HandleExitPage();
        }
    }

    void HandleExitPage()
    {
        if (exitPage.activeInHierarchy)
        {
            HideExitPage();
        }
        else
        {
            ShowExitPage();
        }
    }
    void ShowExitPage2()
    {
        if (JAllCalls.instance) JAllCalls.instance.ShowExitPage2();
    }

    public void OnRate()
    {
        if (JAllCalls.instance) JAllCalls.instance.OnRate();
    }
    public void OnMoreGame()
    {
        if (ZalviLinHandler.instance) ZalviLinHandler.instance.ShowMoreGame();
    }


    void ShowCBigAd()
    {
        if (ZalviLinHandler.instance) ZalviLinHandler.instance.ShowCBigAds();
    }

    public void OnLeaderBoard()
    {
        if (JAllCalls.instance) JAllCalls.instance.ShowLeaderboard();
    }
    public void OnAchievements()
    {
        if (JAllCalls.instance) JAllCalls.instance.ShowAchivements();

    }
    void ShowAdvanceAd()
    {
        // A big ad is shown on the first menu visit and on every visit from the fifth on. Visits
        // 2 to 4 use the smaller "menu" placement. The counter is static, so it counts across
        // reloads.
        if (countSBig == 0 || countSBig >= 4)
        {
            ShowCBigAd();
        }
        else
        {
            StartCoroutine(ShowAd("menu", 2f, 2.45f));
        }
        countSBig++;
    }

    /// <summary>
    /// Waiting zero seconds defers the call to at least the next frame, then passes the placement
    /// name and delay range to the helper.
    /// </summary>
    IEnumerator ShowAd(string at, float minDelay, float maxDelay)
    {
        yield return new WaitForSeconds(0f);
        if (JAllCalls.instance) JAllCalls.instance.ShowAdAt(at, minDelay, maxDelay);
    }

    void SendDataToGoogle()
    {
    }

    #endregion
    #region game services
    public void SignInGoogle()
    {
        if (JAllCalls.instance) JAllCalls.instance.SignInGoogle();

    }
    public void SignInFacebook()
    {
        if (JAllCalls.instance) JAllCalls.instance.SignInFacebook();

    }
    public void OnCallBackSignWithGoogle()
    {

    }
    public void OnCallBackSignWithFacebook()
    {
    }
    public void CallBackInvite()
    {
    }

    void ShowGPlus()
    {
        if (JAllCalls.instance) JAllCalls.instance.ShowGPlus();
    }

    void HideGPlus()
    {
        if (JAllCalls.instance) JAllCalls.instance.HideGPlus();
    }
    void ShowBanner()
    {
        if (JAdController.instance) JAdController.instance.ShowBanner();
    }
    void HideBanner()
    {
        if (JAdController.instance) JAdController.instance.HideBanner();
    }

    #endregion
    #region store methods

    public void OnNoAds()
    {
        if (JInApp.instance) JInApp.instance.PurchaseItem(1);
    }

    /// <summary>
    /// In the editor the purchase callback runs at once with the same item number.
    /// </summary>
    public void PurchaseItem(int ItemNo)
    {
        if (JAllCalls.instance) JAllCalls.instance.PurchaseItem(ItemNo);
        if (Application.isEditor)
        {
            OnCallBackPurchasedItem(ItemNo);
        }
    }

    public void OnVip()
    {
        if (JInApp.instance) JInApp.instance.PurchaseItem(5);
    }

    public void OnUnlockVechiclePurchase()
    {
        if (JInApp.instance) JInApp.instance.PurchaseItem(2);
    }
    public void OnCoinsPurchase()
    {
        if (JInApp.instance) JInApp.instance.PurchaseItem(3);
    }


    /// <summary>
    /// Unlocks vehicle ids 0 to 19 in both modes, then redraws the selection so the buttons switch
    /// to the unlocked set.
    /// </summary>
    public void CallBackUnlockAllVehiclePurchased()
    {
        for (int i = 0; i < 20; i++)
        {
            GameData.UnLockVehicle(i, 1);
            GameData.UnLockVehicle(i, 2);
        }
        CheckPlayerDetail();
    }
    /// <summary>
    /// Handles each item number on its own: 1 shows a message, 2 unlocks levels 0 to 20 in both
    /// modes, 3 unlocks all vehicles, 4 to 8 add coin packs, and 9 sets VIP. Other numbers do
    /// nothing.
    /// </summary>
    public void OnCallBackPurchasedItem(int _itemNo)
    {
        if (_itemNo == 1)//No ads
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.noAdsPurchased);
        }
        if (_itemNo == 2)
        {
            //unlock level
            for (int i = 0; i <= 20; i++)
            {
                GameData.UnlockLevel(i, 1);
                GameData.UnlockLevel(i, 2);
            }

            // Refreshes every level button so the new unlocks show without reloading the scene.
            foreach (LevelButtons b in GameObject.FindObjectsOfType<LevelButtons>())
            {
                b.CheckLock();
            }
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllLevelPurchased);
        }
        if (_itemNo == 3)
        {
            //unlock cars
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllPlayerPurchased);
            // The unlock runs 0.35 s after the message.
            Invoke("CallBackUnlockAllVehiclePurchased", 0.35f);
        }
        if (_itemNo == 4)
        {
            //pack 1   //15000 coins
            GameData.SetCoins(GameData.GetCoins() + 15000 * GameData.vipBonus);
            Invoke("UpdateCurrency", 1f);
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        }
        if (_itemNo == 5)
        {
            //pack 2   //40k coins
            GameData.SetCoins(GameData.GetCoins() + 40000 * GameData.vipBonus);
            Invoke("UpdateCurrency", 1f);
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        }
        if (_itemNo == 6)
        {
            //pack 3  //100k coins
            GameData.SetCoins(GameData.GetCoins() + 100000 * GameData.vipBonus);
            Invoke("UpdateCurrency", 1f);
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        }
        if (_itemNo == 7)
        {
            //pack 4//200k coins
            GameData.SetCoins(GameData.GetCoins() + 200000 * GameData.vipBonus);
            Invoke("UpdateCurrency", 1f);
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        }
        if (_itemNo == 8)
        {
            //pack 5//350k coins
            GameData.SetCoins(GameData.GetCoins() + 350000 * GameData.vipBonus);
            Invoke("UpdateCurrency", 1f);
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        }
        if (_itemNo == 9)
        {
            GameData.SetVIPTo(1);
        }
    }
    public void CallBackPurchasedCoins()
    {
        // Adds 10500 coins times the VIP bonus and updates the label at once.
        GameData.SetCoins(GameData.GetCoins() + 10500 * GameData.vipBonus);
        UpdateCurrency();
    }

    void LoadInAppPopup()
    {
        // Counts 0, 2, 4 skip the popup and counts 1, 3, 5 show it, so the deal appears on every
        // second entry to vehicle selection.
        if (dealShowCount % 2 != 0)
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.inAppDealAvailable);
        }
        dealShowCount++;
    }

    public void OnShare()
    {
        if (JFacebook.instance) JFacebook.instance.PostMsg();
    }

    #endregion
    #region utility
    /// <summary>
    /// Time of the last accepted click. Starting at 0 means taps in the first 0.35 s after scene
    /// start are rejected.
    /// </summary>
    float clicktime = 0;

    /// <summary>
    /// prevent multiople touch at a time
    /// </summary>
    /// <returns></returns>
    bool IsClickAble()
    {
        // The click sound plays even for taps that are then rejected.
        OnClick();
        // Accepts a tap only 0.35 s after the last accepted one. For example, with an accepted tap
        // at 1.0 s, a tap at 1.2 s is rejected and one at 1.4 s is accepted. Rejected taps do not
        // move the window.
        if (Time.time >= clicktime + 0.35f)
        {
            clicktime = Time.time;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Spawns the "ButtonClick" resource at the main camera when the "Sound" pref is "On".
    /// DontDestroyOnLoad keeps it through a scene change.
    /// </summary>
    void OnClick()
    {
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            GameObject sound = Instantiate(Resources.Load("ButtonClick")) as GameObject;
            sound.transform.position = Camera.main.transform.position;
            GameObject.DontDestroyOnLoad(sound);
        }
    }

    #endregion
    #region game promotion

    public GameObject freecredit_LS;
    public GameObject youtubeSubs_LS;

    public void YouTubeScribeClick()
    {
        if (JAllCalls.instance) JAllCalls.instance.OnYoutubeSubscribeClick();
    }

    /// <summary>
    /// Exactly one of the two level-select buttons is shown, depending on the subscription state.
    /// </summary>
    public void SetAvailablityList()
    {
        if (JAllCalls.IsSubscribeChannel())
        {
            youtubeSubs_LS.SetActive(false);
            freecredit_LS.SetActive(true);
        }
        else
        {
            youtubeSubs_LS.SetActive(true);
            freecredit_LS.SetActive(false);
        }
    }

    /// <summary>
    /// Re-runs the button swap, shows the success popup and refreshes the coin label after 0.8 s.
    /// </summary>
    public void CallBackOnYouTubeSubscripe()
    {
        SetAvailablityList();
        if (PopUpManager.instance) PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.youtubsubsSucc);
        Invoke("UpdateCurrency", 0.8f);
    }
    public void OnCallBackWhatsAppGroupShare()
    {
        Invoke("UpdateCurrency", 0.8f);
    }

    #endregion

    public void FreeCredit()
    {
        if (JAllCalls.instance) JAllCalls.instance.ShowFreeCredit();
    }
}
