/*
 * Runs one play session in the in-game scene. On Start it reads the level, car mode and vehicle
 * index from GameData, activates that level, spawns the car at the level's start point and hands
 * it to the RCC_Camera. StartGame begins a countdown that Update drives; running out of time
 * offers a save-me panel, while the parking sensors with OnParkGear, or OnFinished, lead to
 * OnLevelCompleted, which scores, unlocks the next level and animates the results. The private
 * isPageThere flag is shared by these paths: once a result or save-me page is up, it blocks
 * further failure and completion pages and changes what the back key does. Rewarded-video results
 * return through OnCallBackVideo, which acts on the rewardFor string set by the button that asked
 * for the video. LoadMenu and LoadLevelAgain change scenes after showing a loading panel with a
 * random tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    #region Public Variables
    /// <summary>
    /// Starts true, so TimerHandler does nothing until StartTimer or SaveFor20Sec clears it.
    /// </summary>
    [HideInInspector]
    public bool stopTimer=true;

    /// <summary>
    /// Assigned in Start, not Awake, so a script that reads it in its own Awake runs before this
    /// scene's manager has set it.
    /// </summary>
    public static GameManager instance;
    public GameObject canvasPages;
	public Material skybox1;
    public Material skybox2;
    public GameObject startCarSound;

    /// <summary>
    /// Levels and carPos are both indexed by GameData.GetLevel(), so they need an entry for every
    /// level. rally and retro are indexed by GameData.GetVehicleNo(), and the car mode chooses
    /// between them.
    /// </summary>
    public GameObject[] Levels;
    public GameObject[] rally;
    public GameObject[] retro;
    public GameObject[] carPos;
    private GameObject player;

    public RawImage directionImage;

    /// <summary>
    /// Indexed directly by the argument of ShowDirection.
    /// </summary>
    public Texture2D[] dImage;

    public GameObject pausePanel;

    /// <summary>
    /// For InGameContent the whole object is switched on and off, while for ingameImages only the
    /// Image component is toggled.
    /// </summary>
    public Image[] InGameContent;
    public GameObject inview;

    public Image[] ingameImages;

    /// <summary>
    /// Time.time at which the current countdown began. StartTimer and SaveFor20Sec reset it, and
    /// SetScore measures play time from it.
    /// </summary>
    private float _startTime=0;
    /// <summary>
    /// Shared by two readers: TimerHandler stores the seconds left in it, and GetTimeTaken stores
    /// the seconds elapsed.
    /// </summary>
    private float currentTime = 0;
    /// <summary>
    /// Countdown length in seconds. SetTimer sets it per level, and SaveFor20Sec sets it to 60.
    /// </summary>
    private float levelTime = 60f;
    public Text timerText;
    private Coroutine beapCoroutine;
    /// <summary>
    /// Set once by BeapFiveSecond and never cleared in this class, so the five-second warning runs
    /// at most once per scene load.
    /// </summary>
    private bool isStartedBeap = false;

    public Text scoreTxt, scoreBorderTxt, levelbestborderTxt, totalborderTxt, levelbestTxt, totalTxt;
    public GameObject[] stars;
    /// <summary>
    /// Names the reward a requested video pays out. OnCallBackVideo reads "Coins", "Time",
    /// "SavePlayer" and "XCoins".
    /// </summary>
    private string rewardFor = string.Empty;

    public GameObject saveMePanel;

    public GameObject[] rewardNo;
    public GameObject[] luckyBoxes;
    public GameObject[] exploder;
    /// <summary>
    /// Index of the box picked in ShowRewards; OnLucky and OnUnlucky use it to hide that box's
    /// reward text.
    /// </summary>
    private int luckyNo = 0;
    public GameObject middlePos;
    public GameObject[] luckyBtns;
    public GameObject[] unluckyBtns;
    public Text textForBetterThenNExtTime;
    public GameObject titeLuckyPanel, bottomTextLuckyPanel;


    public GameObject levelFailedObj;
    public AudioSource crashSound;

    public GameObject saveMeCrash;

    /// <summary>
    /// One tip is picked at random for the loading panel on each scene change.
    /// </summary>
    private string[] msg = new string[]{"Always choose fastest vehicles to complete on time",
                                        "Use of Seat Belt Safety Restraint Saves Lives",
                                        "Wearing your seat belt is legally required and for good reason",
                                        "Wear Your Seat Belt While Driving",
                                        "Upgrade your  vehicle for better performance ",
                                        "Rate if you like the game, Rating will help improve the game " ,
                                        "Follow us on facebook to get new free games",
                                        "Subscribe to our channel for tip and trick for game play",
                                        };

    public GameObject LevelCompletedPanel;
    public GameObject levelcleared;
    public GameObject gamewin;
    public GameObject ratebyWin;
    public GameObject blackFadeCom;

    public GameObject fireEffectPref;
    public GameObject middleContent,bottomContent;

    /// <summary>
    /// Target values that Scoring, BestScoring and TotalScoring count up to; SetScore fills them.
    /// </summary>
    private int animatedScore=0,animatedBestScore=0,animatedTotalScore=0;

    public GameObject ifNoVip, ifVip;

    /// <summary>
    /// Set by UnLockNextLevel only when the next level was still locked, that is on a first clear.
    /// It decides between the lucky-box panel and going straight to the menu.
    /// </summary>
    private bool canShowLuckyPanel = false;
    public GameObject minutesRewards;
    public GameObject coinsAnimationPack;
    public GameObject luckyPanel;

    //Car Controlling
    private bool isFront = false;
    /// <summary>
    /// isFront, isback and isMiddle are sensor flags. OnPark sets each one and OnNotPark clears it.
    /// </summary>
    private bool isback = false;
    private bool isMiddle = false;
    /// <summary>
    /// Becomes true once all three sensor flags are set, and only StopParking clears it. OnParkGear
    /// does nothing while it is false.
    /// </summary>
    private bool isStay = false;
    public GameObject brakeNormal;
    public Button steeringBtn;
    public Button accelBtn,arrowBtn;

    //ParkingCar STuff
    private float parkStartTime;
    public Image parkingImage;
    /// <summary>
    /// The running CheckForParking, kept so that StopParking or a repeated OnParkGear can stop it.
    /// </summary>
    private Coroutine parkingRoutine;

    //Loading
    public GameObject loadingPanel;
    public Text loadingMsg;

    //Break
    public AudioSource brakeSource;

    //Accel
    public AudioSource acceleration;
    private bool isPressedAccel;
    private Coroutine accelRoutine;

    /// <summary>
    /// True while a save-me, failed or completed page is open. It makes the timer's failure check,
    /// LevelFailedByCrash, ShowLevelFailed and OnLevelCompleted return early, and it sends the back
    /// key to OnHomeCom.
    /// </summary>
    private bool isPageThere;

    public GameObject freecredit_LS,youtubeSubs_LS;

    #endregion


    #region Unity_Callbacks
    /// <summary>
    /// The order matters. Stars are reset to 3 and the save-player flag to "false" on every load,
    /// SetCar needs the level arrays, and the in-game controls stay hidden until StartGame shows
    /// them.
    /// </summary>
    void Start()
    {
        GameData.starCollected = 3;
        GameData.SetCanSavePlayerTo("false");
        SetSkyBox();
        canvasPages.SetActive(true);
        instance = this;
        HideGPlus();
        HideBanner();
        SetCar();
        HideAllInGameContent();
        SetAvailablityList();
    }

    public void SetSkyBox()
    {
        // An even level index uses skybox1 and an odd one skybox2; for example, level 4 gets
        // skybox1 and level 7 gets skybox2.
        if ((GameData.GetLevel() % 2 == 0))
        {
            RenderSettings.skybox = skybox1;
        }
        else
        {
            RenderSettings.skybox = skybox2;
        }
    }
    /// <summary>
    /// Called from outside this class. It starts the countdown and reveals the controls together.
    /// </summary>
    public void StartGame()
    {
        StartTimer();
        ShowAllInGameContent();
    }
    public void SetCar()
    {
        GameObject startPoint = null;
        
        // GetLevel() must be a valid index into both Levels and carPos, or this throws.
        Levels[GameData.GetLevel()].SetActive(true);
        startPoint = carPos[GameData.GetLevel()];
        // Car mode 1 spawns from rally; every other mode spawns from retro, using the same vehicle
        // index.
        if (GameData.GetCarMode() == 1)
        {
            player = Instantiate(rally[GameData.GetVehicleNo()]) as GameObject;
        }
        else
        {
            player = Instantiate(retro[GameData.GetVehicleNo()]) as GameObject;
        }
        player.transform.position = startPoint.transform.position;
        player.transform.localEulerAngles = startPoint.transform.localEulerAngles;
        player.SetActive(true);
        // FindObjectOfType returns the first RCC_Camera found, and this line throws if the scene
        // has none.
        FindObjectOfType<RCC_Camera>().playerCar=player.transform;
    }
    private void CheckExtraComponentToActive()
    {
    }
    /// <summary>
    /// d must be a valid index into dImage. The image stays enabled after this and only its texture
    /// changes on later calls.
    /// </summary>
    public void ShowDirection(int d)
    {
        directionImage.enabled = true;
        directionImage.texture = dImage[d];
    }
    void Update()
    {
        // Runs every frame. The timer is updated before back-key handling.
        TimerHandler();
        HandleBackEvent();
    }

    /// <summary>
    /// Back key behaviour: with no result page showing, it toggles pause, unless loading is under
    /// way. On a result page it goes home, unless loading is already under way.
    /// </summary>
    void HandleBackEvent()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Once a page is up, the back key no longer opens pause; it uses the third branch and
            // leaves for the menu.
            if (!isPageThere && pausePanel.activeInHierarchy)
            {
                OnHidePause();
            }
            else if (!isPageThere && !pausePanel.activeInHierarchy && !loadingPanel.activeInHierarchy)
            {
                OnPauseBtn();
            }
            else if(isPageThere && !loadingPanel.activeInHierarchy)
            {
                OnHomeCom();
            }

        }
    }


    #endregion

    #region ButtonsEvents

    /// <summary>
    /// Setting timeScale to 0 also stops Time.time, so the countdown in TimerHandler freezes while
    /// paused. Setting AudioListener.volume to 0 mutes everything.
    /// </summary>
    public void OnPauseBtn()
    {
        OnClick();
        pausePanel.SetActive(true);
        AudioListener.volume = 0;
        Time.timeScale = 0;
        HideAllInGameContent();
        ShowBanner();
        StartCoroutine(ShowAd("levelpas", 0, 0));
    }
    /// <summary>
    /// The volume is only raised when the "Sound" pref is "On", and CheckSound then applies the
    /// pref again in either case.
    /// </summary>
    public void OnHidePause()
    {
        OnClick();
        HideBanner();
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            AudioListener.volume = 1;
        }
        Time.timeScale = 1;
        ShowAllInGameContent();
        pausePanel.SetActive(false);
        CheckSound();
    }
    /// <summary>
    /// timeScale must go back to 1 before LoadMenu starts, because its WaitForSeconds uses scaled
    /// time and would never finish while paused.
    /// </summary>
    public void OnHomePause()
    {
        OnClick();
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            AudioListener.volume = 1;
        }
        StartCoroutine(LoadMenu());
    }
    /// <summary>
    /// timeScale is restored here for the same reason, so that the waits in LoadLevelAgain can
    /// elapse.
    /// </summary>
    public void OnRetryPause()
    {
        OnClick();
        Time.timeScale = 1;
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            AudioListener.volume = 1;
        }
        pausePanel.SetActive(false);
        StartCoroutine(LoadLevelAgain());
    }


    public void OnSwitchCamera()
    {
        OnClick();
    }

    #endregion

    #region Init

    /// <summary>
    /// Switches off the whole InGameContent objects but only disables the Image components in
    /// ingameImages, leaving those objects active.
    /// </summary>
    void HideAllInGameContent()
    {
        for (int i = 0; i < InGameContent.Length; i++)
        {
            InGameContent[i].gameObject.SetActive(false);
        }
        foreach (Image img in ingameImages)
        {
            img.enabled=false;
        }
    }
    void ShowAllInGameContent()
    {
        for (int i = 0; i < InGameContent.Length; i++)
        {
            InGameContent[i].gameObject.SetActive(true);
        }
        foreach (Image img in ingameImages)
        {
            img.enabled = true;
        }
    }

   /// <summary>
   /// Reads the "Level" pref directly. The switch picks a base time for each level, and every level
   /// then gets 120 seconds more; for example, level 4 gets 120 + 120 = 240 s, and any level above
   /// 20 gets 220 + 120 = 340 s.
   /// </summary>
   void SetTimer()
    {
        switch (PlayerPrefs.GetInt("Level"))
        {

            case 0:
                levelTime = 25f;
                break;
            case 1:
            case 2:
            case 3:
                levelTime = 60f;
                break;
            case 4:
                levelTime = 120f;
                break;
            case 5:
            case 6:
            case 7:
                levelTime = 100f;
                break;
            case 8:
                levelTime = 80f;
                break;
            case 9:
                levelTime = 160f;
                break;
            case 10:
                levelTime = 240;
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                levelTime = 160f;
                break;
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                levelTime = 180f;
                break;
            default:
                levelTime = 220f;
                break;
        }
        levelTime = levelTime + 120;

    }
    /// <summary>
    /// SetTimer runs before stopTimer is cleared, so the first TimerHandler frame already sees the
    /// new levelTime.
    /// </summary>
    public void StartTimer()
    {
        SetTimer();
        stopTimer = false;
        _startTime = Time.time;
    }
    /// <summary>
    /// Returns elapsed time as m:ss; for example, 75.4 s gives t = 1 and s = 15, so "1:15". It also
    /// overwrites currentTime with the elapsed value.
    /// </summary>
    string GetTimeTaken()
    {
        currentTime = Time.time - _startTime;

        var t = Mathf.FloorToInt(currentTime / 60F);
        var s = Mathf.FloorToInt(currentTime - t * 60);
        return string.Format("{0:0}:{1:00}", t, s);
    }
    void TimerHandler()
    {
        if (stopTimer)
            return;

        // Time left equals levelTime minus the time elapsed. For example, levelTime 180 with 61.5
        // s elapsed leaves 118.5, so t = 1, s = 58 and the text is "1:58".
        currentTime =levelTime- (Time.time - _startTime);
        var t = Mathf.FloorToInt(currentTime / 60F);
        var s = Mathf.FloorToInt(currentTime - t * 60);
        var timeString = string.Format("{0:0}:{1:00}", t, s);

        // From five seconds left, this fires every frame while no page is open; BeapFiveSecond's
        // flag keeps the warning to one run.
        if (currentTime <= 5&& !isPageThere)
        {
            BeapFiveSecond();
        }
        // Once time is up the text stays at "00:00" and the failure check runs every frame, but
        // CheckForLevelFailedByTime returns early after its first call.
        if (currentTime <= 0)
        {
            timerText.text = "00:00";
            // Failure also requires more than 2 seconds since the countdown began.
            if (Time.time - _startTime > 2f)
            {
                CheckForLevelFailedByTime();
            }

            
        }
        else
        {
            timerText.text = timeString;
        }


    }
    void BeapFiveSecond()
    {
        if (isStartedBeap)
            return;
        isStartedBeap = true;
        beapCoroutine = StartCoroutine(BeapNow());
    }
    /// <summary>
    /// Turns the timer red, then spawns five "BeapSound" objects from Resources at the camera, one
    /// second apart, covering the last five seconds. The spawned objects are not destroyed here.
    /// </summary>
    IEnumerator BeapNow()
    {
        timerText.color = Color.red;
        for (int i = 0; i < 5; i++)
        {
            GameObject newBeap = Instantiate(Resources.Load("BeapSound")) as GameObject;
            if (Camera.main)
            {
                newBeap.transform.position = Camera.main.transform.position;
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// isPageThere is set before the panel opens, so later frames stop here.
    /// </summary>
    void CheckForLevelFailedByTime()
    {
        if (isPageThere)
            return;
        isPageThere = true;
        OnSaveMe();
    }
    /// <summary>
    /// In mode 2 the stars are forced to 3 before being stored. The score is whole seconds times 20
    /// times stars times the VIP factor, because the cast truncates timeTaken alone. For example,
    /// 87.9 s with 2 stars and VIP gives 87 × 20 × 2 × 2 = 6960. Time counts from _startTime, so
    /// after a continue only the time since that continue counts. The level best is replaced on a
    /// tie or better, while the total always grows.
    /// </summary>
    void SetScore()
    {
        if(GameData.currentMode==2)
        {
            Debug.Log("Is It");
            GameData.starCollected = 3;
        }
        GameData.SetCurrentLevelStar(GameData.GetLevel(), GameData.starCollected, GameData.currentMode);
        float timeTaken = Time.time - _startTime;
        int vipBonus = 1;
        if (GameData.IsVIP() || GameData.IsVIPSession())
        {
            vipBonus = 2;
        }
        int pointsPerSecond = 20;
        int myScore = (int)timeTaken*pointsPerSecond * GameData.starCollected*vipBonus;
        Debug.Log("Score is " + myScore);
        if (myScore >= GameData.GetLevelBest(GameData.GetLevel(),GameData.currentMode))
        {
            GameData.SetLevelBest(myScore, GameData.GetLevel(), GameData.currentMode);
        }
        GameData.SetTotalScore(GameData.GetTotalScore() + myScore);
        Debug.Log("Happing this ");
        animatedScore = myScore;
        animatedBestScore = GameData.GetLevelBest(GameData.GetLevel(), GameData.currentMode);
        animatedTotalScore = GameData.GetTotalScore();
    }
    #endregion


    #region SaveMe
    /// <summary>
    /// Hides the controls and scales the panel up to 1 with a bounce. The timer is not stopped
    /// here.
    /// </summary>
    void OnSaveMe()
    {
        HideAllInGameContent();
        iTween.ScaleTo(saveMePanel.gameObject, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
    }
    /// <summary>
    /// isPageThere must be cleared first, because ShowLevelFailed returns at once while it is set.
    /// </summary>
    public void OnCloseSaveMe()
    {
        OnClick();
        iTween.ScaleTo(saveMePanel.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        isPageThere = false;
        ShowLevelFailed();
    }
    /// <summary>
    /// A continue costs 200 coins; for example, 350 coins leaves 150. With fewer than 200, only a
    /// toast is shown, if a notifier exists.
    /// </summary>
    public void OnUseCoinsToContinue()
    {
        if (GameData.GetCoins() >= 200)
        {
            GameData.SetCoins(GameData.GetCoins() - 200);
            iTween.ScaleTo(saveMePanel.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
            SaveFor20Sec();
            ShowAllInGameContent();
            isPageThere = false;
        }
        else
        {
            if (JNotification.instance)
            {
                JNotification.instance.ToastMessage("Not Enough Coins");
            }
        }
    }
    /// <summary>
    /// Grants 60 seconds from now and turns the timer text white again. It restarts the countdown
    /// without calling SetTimer, so the level's own table time is not used.
    /// </summary>
    private void SaveFor20Sec()
    {
        timerText.color = Color.white;
        levelTime = 60f;
        _startTime = Time.time;
        stopTimer = false;
        startCarSound.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Outside the editor this only requests the video, and the reward is applied when
    /// OnCallBackVideo runs. In the editor the callback runs immediately.
    /// </summary>
    public void OnWatchToContinue()
    {
        OnClick();
        rewardFor = "Time";
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }
    public void OnWatchToGetCoins()
    {
        rewardFor = "Coins";
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }
    /// <summary>
    /// The checks are separate ifs on rewardFor. "SavePlayer" and "XCoins" clear it before acting,
    /// while "Coins" and "Time" leave it set.
    /// </summary>
    public void OnCallBackVideo()
    {
        if (rewardFor == "Coins")
        {
            GameData.SetCoins(GameData.GetCoins() + 500);
            if (JNotification.instance)
            {
                JNotification.instance.ToastMessage("Successfully get 500 coins");
            }
        }
        if (rewardFor == "Time")
        {
            rewardFor = "Time";
            iTween.ScaleTo(saveMePanel.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
            SaveFor20Sec();
            ShowAllInGameContent();
            isPageThere = false;
        }
        if (rewardFor == "SavePlayer")
        {
            rewardFor = string.Empty;
            OnSaveMeCallBackContinue();
        }
        if (rewardFor == "XCoins")
        {
            rewardFor = string.Empty;
            // The coins scale with GameData.vipBonus; for example, a bonus of 2 gives 400.
            GameData.SetCoins(GameData.GetCoins() + 200 * GameData.vipBonus);
            StartCoroutine(AnimateCoins());
            if (JNotification.instance)
            {
                JNotification.instance.ToastMessage("Successfully get coins");
            }
        }
    }
    #endregion

    #region GameCompleted

    public void OnUnlockyClaim()
    {
    }
    /// <summary>
    /// Boxes are used at indices 1 to 3, and slot 0 is skipped. Picking 3 plays the losing
    /// sequence. Any other pick hides the other two boxes, moves the picked one to middlePos after
    /// a 0.25 s delay and shows the lucky buttons.
    /// </summary>
    public void ShowRewards(int currentNo)
    {
        luckyNo = currentNo;
        rewardNo[currentNo].SetActive(true);
        if (currentNo == 3)
        {
            StartCoroutine(ShowLuckyReward());
        }
        else
        {
            for (int i = 1; i < 4; i++)
            {
                if (i != currentNo)
                {
                    luckyBoxes[i].SetActive(false);
                }
            }
            iTween.MoveTo(luckyBoxes[currentNo].gameObject, iTween.Hash("x", middlePos.gameObject.transform.localPosition.x, "y", middlePos.gameObject.transform.localPosition.y, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "bounce"));
            foreach (GameObject btn in luckyBtns)
            {
                btn.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Boxes 1 to 3 explode one after another. The unlucky buttons appear after 0.55 + 3 × 0.55 + 1
    /// = 3.2 s.
    /// </summary>
    IEnumerator ShowLuckyReward()
    {
        yield return new WaitForSeconds(0.55f);
        for (int i = 1; i < 4; i++)
        {
            yield return new WaitForSeconds(0.55f);
            exploder[i].SendMessage("ExplodeNow", SendMessageOptions.DontRequireReceiver);
            rewardNo[i].SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        foreach (GameObject btn in unluckyBtns)
        {
            btn.SetActive(true);
        }
        textForBetterThenNExtTime.text = "Better Luck Next Time";
    }
    /// <summary>
    /// Shrinks the parents of all three boxes over 0.2 s and leaves for the menu.
    /// </summary>
    public void OnUnlucky()
    {
        rewardNo[luckyNo].GetComponent<Text>().enabled = false;
        for (int i = 1; i < 4; i++)
        {
            iTween.ScaleTo(luckyBoxes[i].transform.parent.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.2f, "easetype", "linear"));
        }
        StartCoroutine(LoadMenu());
      
    }
    /// <summary>
    /// Grows the picked reward 100-fold over 3 s and slides the title and bottom text out to y =
    /// 470 and y = -470. The buttons are disabled before the menu load starts.
    /// </summary>
    public void OnLucky()
    {
        rewardNo[luckyNo].GetComponent<Text>().enabled = false;
        iTween.ScaleTo(rewardNo[luckyNo].gameObject, iTween.Hash("x", 100, "y", 100, "z", 100, "time", 3, "easetype", "linear"));
        iTween.MoveTo(titeLuckyPanel.gameObject, iTween.Hash("y", 470, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        iTween.MoveTo(bottomTextLuckyPanel.gameObject, iTween.Hash("y", -470, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        DisableLuckButtons();
        StartCoroutine(LoadMenu());
    }
    private void ShowAgainToTryLuck()
    {

    }
    #endregion

    #region LevelFailed
    /// <summary>
    /// Plays the crash sound and, after 2 s, opens either the crash save-me panel or the failed
    /// page. isPageThere is only set later, when ShowLevelFailed runs.
    /// </summary>
    public void LevelFailedByCrash()
    {
        if (isPageThere)
            return;
        HideBanner();
        crashSound.Play();
        if (GameData.canSavePlayer())
        {
            // Invoke finds these methods by their string names, so renaming TweenSaveMeCrash or
            // ShowLevelFailed stops these calls without a compile error.
            Invoke("TweenSaveMeCrash", 2f);
        }
        else
        {
            Invoke("ShowLevelFailed", 2f);
        }
    }

    void TweenSaveMeCrash()
    {
        iTween.ScaleTo(saveMeCrash.gameObject, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
    }

    void DeTweenSaveMeCrash()
    {
        iTween.ScaleTo(saveMeCrash.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
    }
    /// <summary>
    /// Requests the video through JUnityAds rather than JAllCalls. The reward arrives in
    /// OnCallBackVideo as "SavePlayer".
    /// </summary>
    public void OnSaveMeCrash()
    {
        rewardFor = "SavePlayer";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }
    public void OnCancleSaveMeCrash()
    {
        DeTweenSaveMeCrash();
        ShowLevelFailed();
    }
    /// <summary>
    /// Replaces the crashed car with a new one of the same mode and index. It is placed 5 units
    /// above GameData.savedposition with savedRotation, and the camera is pointed at it again. A
    /// star is taken only while more than 2 remain, so 3 drops to 2 and then stays there.
    /// </summary>
    public void OnSaveMeCallBackContinue()
    {
        DeTweenSaveMeCrash();
        if (player)
        {
            Destroy(player);
        }
        if (GameData.GetCarMode() == 1)
        {
            player = Instantiate(rally[GameData.GetVehicleNo()]) as GameObject;
        }
        else
        {
            player = Instantiate(retro[GameData.GetVehicleNo()]) as GameObject;
        }
        player.transform.position = GameData.savedposition+new Vector3(0,5,0);
        player.transform.rotation = GameData.savedRotation;
        player.SetActive(true);
        FindObjectOfType<RCC_Camera>().playerCar = player.transform;
        if (GameData.starCollected > 2)
        {
            GameData.starCollected--;
        }
    }

    /// <summary>
    /// Stops the beep warning, shows a banner after 0.35 s and asks for an ad with a 0.45 to 0.65 s
    /// delay range. The panel's music plays only when the "Music" pref is "On".
    /// </summary>
    private void ShowLevelFailed()
    {
        if (isPageThere)
            return;
        if (beapCoroutine != null)
            StopCoroutine(beapCoroutine);
        Invoke("ShowCBannerAd", 0.35f);
        StartCoroutine(ShowAd("levelfail", 0.45f, 0.65f));
        isPageThere = true;
        HideAllInGameContent();
        if (PlayerPrefs.GetString("Music") == "On")
        {
            levelFailedObj.GetComponent<AudioSource>().enabled = true;
        }
        iTween.ScaleTo(levelFailedObj.gameObject, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
    }
    /// <summary>
    /// Shrinks the failed page and reloads the level.
    /// </summary>
    public void OnRetryFail()
    {
        OnClick();
        iTween.ScaleTo(levelFailedObj.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        StartCoroutine(LoadLevelAgain());
    }
    public void OnHomeFail()
    {
        OnClick();
        iTween.ScaleTo(levelFailedObj.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        StartCoroutine(LoadMenu());
    }
    #endregion

    #region Completed
    /// <summary>
    /// UnLockNextLevel must run before anything else is unlocked, because it reads whether the next
    /// level was still locked. SetScore runs right away because it measures time from _startTime.
    /// Levels 16 and up show the game-win and rate objects instead of levelcleared.
    /// </summary>
    private void OnLevelCompleted()
    {
        if (isPageThere)
            return;

        if (beapCoroutine != null)
            StopCoroutine(beapCoroutine);

        UnLockNextLevel();
        isPageThere = true;
        SetScore();
        HideAllInGameContent();
        blackFadeCom.SetActive(true);
        LevelCompletedPanel.SetActive(true);
        TweenLevelCompleted();
        levelcleared.SetActive(true);
        if (GameData.GetLevel() >= 16)
        {
            levelcleared.SetActive(false);
            gamewin.SetActive(true);
            ratebyWin.SetActive(true);
        }
    }
    /// <summary>
    /// Spawns the fire effect at the first RCC_CarControllerV3 in the scene.
    /// </summary>
    void LoadEffect()
    {
        GameObject bestEffect = Instantiate(fireEffectPref) as GameObject;
        bestEffect.transform.position = FindObjectOfType<RCC_CarControllerV3>().transform.position;
    }
    /// <summary>
    /// The three counters run in parallel. TotalScoring also drives the rest of the results
    /// sequence once its count ends.
    /// </summary>
    void TweenLevelCompleted()
    {
        if (PlayerPrefs.GetString("Music") == "On")
        {
            LevelCompletedPanel.GetComponent<AudioSource>().enabled = true;
        }
        iTween.ScaleTo(LevelCompletedPanel.gameObject, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 1.5, "delay", 0, "easetype", "bounce"));
        StartCoroutine(Scoring());
        StartCoroutine(BestScoring());
        StartCoroutine(TotalScoring());
    }
    void DeTweenLevelCompleted()
    {
        iTween.ScaleTo(LevelCompletedPanel.gameObject, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 1.5, "delay", 0, "easetype", "bounce"));
    }

    IEnumerator Scoring()
    {
        Debug.Log("Scoreing ");
        yield return new WaitForSeconds(1.5f);
        // Only the first 100 steps yield, each waiting about 0.0001/score seconds, which in
        // practice means one frame each. The rest of the count finishes in a single frame. With a
        // score of 0 the one step waits 0.0001/0 s, which is endless, so the count never ends.
        for (int i = 0; i <= animatedScore; i++)
        {
            if (i <= 100)
            {
                yield return new WaitForSeconds(0.0001f / animatedScore);
            }
            scoreTxt.text = i + string.Empty;
            scoreBorderTxt.text = i + string.Empty;
        }
        Debug.Log("End Scoreing ");

    }
    /// <summary>
    /// Uses the same counting scheme as Scoring, but with up to 121 yielding steps.
    /// </summary>
    IEnumerator BestScoring()
    {
        Debug.Log("Best Scoreing ");
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i <= animatedBestScore; i++)
        {
            if (i <= 120)
            {
                yield return new WaitForSeconds(0.0001f / animatedBestScore);
            }
            levelbestTxt.text = i + string.Empty;
            levelbestborderTxt.text = i + string.Empty;
        }
        Debug.Log("End Scoreing ");

    }
    /// <summary>
    /// After counting, it reveals stars one per 0.75 s, so stars needs at least starCollected
    /// entries. It then slides bottomContent in, shows the VIP or non-VIP block and submits the
    /// total score. Below level 16 it shows the small banner, the completion ad and achievements;
    /// from level 16 up it shows only the game-win ad.
    /// </summary>
    IEnumerator TotalScoring()
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i <= animatedTotalScore; i++)
        {
            if (i <= 150)
            {
                yield return new WaitForSeconds(0.0001f / animatedTotalScore);
            }
            totalTxt.text = i + string.Empty;
            totalborderTxt.text = i + string.Empty;
        }
        for (int i = 0; i < GameData.starCollected; i++)
        {
            stars[i].SetActive(true);
            yield return new WaitForSeconds(0.75f);
        }
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(bottomContent.gameObject, iTween.Hash("y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        yield return new WaitForSeconds(1.2f);
        if (GameData.IsVIP() || GameData.IsVIPSession())
        {
            ifVip.SetActive(true);
        }
        else
        {
            ifNoVip.SetActive(true);
        }
        yield return new WaitForSeconds(1.2f);
        SubmitScoreToLead();
        if (GameData.GetLevel() >= 16)
        {
            StartCoroutine(ShowAd("gamewin", 2f, 2.45f));
        }
        else
        {
            Invoke("ShowCBannerAd", 0f);
            StartCoroutine(ShowAd("levelcom", 0.45f, 0.85f));
            UnLockAch();
        }
    }
    private void SubmitScoreToLead()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.SubmitScore(GameData.GetTotalScore());
        }
    }
    /// <summary>
    /// Each condition is checked on its own, so one call can unlock several ids; for example, at
    /// level 4 with vehicle (3, 1) unlocked and VIP active, it unlocks 6, 7 and 8.
    /// </summary>
    private void UnLockAch()
    {
        if (!JAllCalls.instance)
            return;

        if (PlayerPrefs.GetInt("Level") == 1)
        {
            JAllCalls.instance.UnlockAchivments(1);
        }
        if (PlayerPrefs.GetInt("Level") == 12)
        {
            JAllCalls.instance.UnlockAchivments(2);
        }
        if (PlayerPrefs.GetInt("Level") == 15)
        {
            JAllCalls.instance.UnlockAchivments(3);
        }
        if (PlayerPrefs.GetInt("Level") == 10)
        {
            JAllCalls.instance.UnlockAchivments(3);
        }
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            JAllCalls.instance.UnlockAchivments(4);
        }
        if (PlayerPrefs.GetInt("Level") == 6)
        {
            JAllCalls.instance.UnlockAchivments(5);
        }
        if (PlayerPrefs.GetInt("Level") == 4)
        {
            JAllCalls.instance.UnlockAchivments(6);
        }
        if (GameData.IsVehicleUnlock(3,1))
        {
            JAllCalls.instance.UnlockAchivments(7);
        }
        if (GameData.IsVIP() || GameData.IsVIPSession())
        {
            JAllCalls.instance.UnlockAchivments(8);
        }
    }
    /// <summary>
    /// For example, clearing level 5 for the first time finds level 6 locked, so canShowLuckyPanel
    /// becomes true. Replaying level 5 leaves the flag false.
    /// </summary>
    private void UnLockNextLevel()
    {
        if (!GameData.IsLevelUnlock((GameData.GetLevel() + 1),GameData.currentMode))
        {
            canShowLuckyPanel = true;
        }
        GameData.UnlockLevel((GameData.GetLevel() + 1), GameData.currentMode);
    }
    /// <summary>
    /// Also reached by the back key while a page is open.
    /// </summary>
    public void OnHomeCom()
    {
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.HideAll();
        }
        OnClick();
        DeTweenLevelCompleted();
        StartCoroutine(LoadMenu());
    }
    /// <summary>
    /// Advances the stored level before anything else, so the next scene loads the following level.
    /// The VIP or non-VIP block's animator is disabled before that block is tweened to zero.
    /// </summary>
    public void OnPlayCom()
    {
        OnClick();
        DeTweenLevelCompleted();
        GameData.SetLevel((GameData.GetLevel() + 1));

        ifVip.GetComponent<Animator>().enabled = false;
        ifNoVip.GetComponent<Animator>().enabled = false;

        if (GameData.IsVIP() || GameData.IsVIPSession())
        {
            iTween.ScaleTo(ifVip, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", "linear"));
        }
        else
        {
            iTween.ScaleTo(ifNoVip, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", "linear"));
        }
        GameData.SetComeFrom("Com");
        // If at least 60 s have passed since GameData.startTime, it resets that time and shows the
        // minutesRewards panel, whose buttons continue through AnimateCoins. Otherwise it goes
        // straight to the lucky panel or the menu.
        if (Time.time >= GameData.startTime + 60)
        {
            GameData.startTime = Time.time;
            if (JAllCalls.instance)
            {
                JAllCalls.instance.ShowExitPage2();
            }
            iTween.ScaleTo(minutesRewards, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "easetype", "linear"));
        }
        else
        {
            CheckForLuckyPanelElseLoadMenu();
        }
    }

    /// <summary>
    /// Shows the shuffled lucky boxes only on a first clear; otherwise it loads the menu.
    /// </summary>
    private void CheckForLuckyPanelElseLoadMenu()
    {
        if (canShowLuckyPanel)
        {
            if (ZalviLinHandler.instance)
            {
                ZalviLinHandler.instance.HideAll();
            }
            ShowBanner();
            SwipeTheLuckyBoxes();
            iTween.MoveTo(luckyPanel.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "bounce"));
        }
        else
        {
            StartCoroutine(LoadMenu());
        }
    }
    /// <summary>
    /// Pays 100 × vipBonus coins at once, then continues through AnimateCoins.
    /// </summary>
    public void OnClaim10Min()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();
        }
        GameData.SetCoins(GameData.GetCoins() + 100*GameData.vipBonus);
        StartCoroutine(AnimateCoins());
    }
    /// <summary>
    /// The coins and the move to the next screen come only when OnCallBackVideo handles "XCoins".
    /// </summary>
    public void XCoinsClaim()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();
        }
        rewardFor = "XCoins";
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
    }
    /// <summary>
    /// Shows the coin animation, waits 1 s, shrinks minutesRewards after a 0.25 s delay and moves
    /// on.
    /// </summary>
    IEnumerator AnimateCoins()
    {
        coinsAnimationPack.SetActive(true);
        
        yield return new WaitForSeconds(1f);
        iTween.ScaleTo(minutesRewards, iTween.Hash("x", 0, "y", 0, "time", 0.5f,"delay",0.25f, "easetype", "linear"));
        CheckForLuckyPanelElseLoadMenu();
    }
    /// <summary>
    /// Saves the positions of boxes 1 up to Length - 1, so luckyBoxes may have at most 4 entries.
    /// Random.Range with int bounds excludes 7, so it yields 1 to 6, one case for each ordering of
    /// the three positions, with case 1 keeping the layout.
    /// </summary>
    private void SwipeTheLuckyBoxes()
    {
        Vector3[] positions = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
        for (int i = 1; i < luckyBoxes.Length; i++)
        {
            positions[i] = luckyBoxes[i].transform.localPosition;
        }
        switch (UnityEngine.Random.Range(1, 7))
        {
            case 1:
                luckyBoxes[1].transform.localPosition = positions[1];
                luckyBoxes[2].transform.localPosition = positions[2];
                luckyBoxes[3].transform.localPosition = positions[3];
                break;
            case 2:
                luckyBoxes[1].transform.localPosition = positions[2];
                luckyBoxes[2].transform.localPosition = positions[1];
                luckyBoxes[3].transform.localPosition = positions[3];
                break;
            case 3:
                luckyBoxes[1].transform.localPosition = positions[3];
                luckyBoxes[2].transform.localPosition = positions[2];
                luckyBoxes[3].transform.localPosition = positions[1];
                break;
            case 4:
                luckyBoxes[1].transform.localPosition = positions[3];
                luckyBoxes[2].transform.localPosition = positions[1];
                luckyBoxes[3].transform.localPosition = positions[2];
                break;
            case 5:
                luckyBoxes[1].transform.localPosition = positions[1];
                luckyBoxes[2].transform.localPosition = positions[3];
                luckyBoxes[3].transform.localPosition = positions[2];
                break;
            case 6:
                luckyBoxes[1].transform.localPosition = positions[2];
                luckyBoxes[2].transform.localPosition = positions[3];
                luckyBoxes[3].transform.localPosition = positions[1];
                break;
        }
    }
    void DisableLuckButtons()
    {
        foreach (GameObject btn in luckyBtns)
        {
            btn.SetActive(false);
        }
        foreach (GameObject btn in unluckyBtns)
        {
            btn.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the completed panel at once, without tweening it, and reloads the level.
    /// </summary>
    public void OnRetryCom()
    {
        OnClick();
        LevelCompletedPanel.SetActive(false);
        StartCoroutine(LoadLevelAgain());
    }
    public void OnLeaderBoard()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowLeaderboard();
        }
    }
    public void OnAchievements()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAchivements();
        }
    }
    public void OnShare()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.Share();
        }
    }
    public void OnMoreGame()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowMoreGames();
        }
    }
    void ShowCBannerAd()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowCSmallBanner();
        }
    }
    /// <summary>
    /// Yields once, then passes the place tag and the delay range to the ad call.
    /// </summary>
    IEnumerator ShowAd(string at, float minDelay, float maxDelay)
    {
        yield return new WaitForSeconds(0);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAdAt(at, minDelay, maxDelay);
        }
    }
    void SendDataToGoogle()
    {

    }
    void ShowGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowGPlus();
        }
    }
    void HideGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideGPlus();
        }
    }
    /// <summary>
    /// Only "Fail" and "Com" are forwarded; any other value is ignored.
    /// </summary>
    void ChangeCBannerPos(string type)
    {
        if (!ZalviLinHandler.instance)
            return;
        switch (type)
        {
            case "Fail":
                ZalviLinHandler.instance.ChangePositionOfCBanner("Fail");
                break;
            case "Com":
                ZalviLinHandler.instance.ChangePositionOfCBanner("Com");
                break;
        }
    }

    void ShowBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowBanner();
        }
    }
    void HideBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideBanner();
        }
    }
    public void OnRateByWin()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.OnRate();
        }
    }
    public void OnRateNormal()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.OnRate();
        }
    }
#endregion

    #region Control
    /// <summary>
    /// Each sensor reports its own name. Once Front, Back and Middle have all been reported, in any
    /// order, isStay latches true.
    /// </summary>
    public void OnPark(string currentCol)
    {
        switch (currentCol)
        {
            case "Front":
                isFront = true;
                break;
            case "Back":
                isback = true;
                break;
            case "Middle":
                isMiddle = true;
                break;
        }
        if (isFront && isback && isMiddle)
        {
            if (!isStay)
            {
                isStay = true;

            }
        }
    }
    /// <summary>
    /// Index 0 puts the brake at the bottom right, with steering and accelerate on and the arrow
    /// off. Index 1 moves it to the bottom left and turns accelerate off. Index 2 puts it back at
    /// the bottom right with steering off. Any other index changes nothing.
    /// </summary>
    public void CheckControl(int index)
    {

        switch (index)
        {


            case 0:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-373, 117);
                accelBtn.interactable = true;
                steeringBtn.interactable = true;
                arrowBtn.interactable = false;
                break;

            case 1:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 117);
                accelBtn.interactable = false;
                steeringBtn.interactable = true;
                arrowBtn.interactable = true;
                break;

            case 2:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-373, 117);
                steeringBtn.interactable = false;
                accelBtn.interactable = true;
                arrowBtn.interactable = true;
                break;
           
        }


    }
    /// <summary>
    /// Places the brake button for the chosen layout. CheckControl then sets the same anchors again
    /// along with the buttons' interactivity.
    /// </summary>
    public void ChangeController(int index)
    {

        switch (index)
        {

            case 0:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-373, 117);
                break;

            case 1:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 117);
                break;

            case 2:
                brakeNormal.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                brakeNormal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-373, 117);
                break;

        }
        CheckControl(index);
    }
    /// <summary>
    /// Any sensor leaving clears its flag and cancels the parking fill. isStay becomes true again
    /// only when OnPark next sees all three flags set.
    /// </summary>
    public void OnNotPark(string currentCol)
    {
        switch (currentCol)
        {
            case "Front":
                isFront = false;
                StopParking();
                break;
            case "Back":
                isback = false;
                StopParking();
                break;
            case "Middle":
                isMiddle = false;
                StopParking();
                break;
        }

    }
    /// <summary>
    /// Each call starts CheckForParking afresh, stopping the one before, so StopParking can always
    /// stop the one that runs.
    /// </summary>
    public void OnParkGear()
    {
        if (isStay)
        {
            if (parkingRoutine != null)
                StopCoroutine(parkingRoutine);
            parkingRoutine = StartCoroutine(CheckForParking());
            parkingImage.gameObject.SetActive(true);
            parkingImage.fillAmount = 0;
           
        }
    }
    /// <summary>
    /// Resets the fill to 0 and hides it, so the next OnParkGear starts from empty.
    /// </summary>
    public void StopParking()
    {
        isStay = false;
        if (parkingRoutine != null)
        {
            StopCoroutine(parkingRoutine);
        }
        parkingImage.gameObject.SetActive(false);
        parkingImage.fillAmount = 0;
    }
    #endregion

    /// <summary>
    /// Completes the level without parking, through the same delayed effect and OnLevelCompleted.
    /// </summary>
    public void OnFinished()
    {
        StartCoroutine(LoadLevelCompleteWithEffect());
    }

    #region Coroutines
    IEnumerator LoadLevelCompleteWithEffect()
    {
        LoadEffect();
        HideAllInGameContent();
        yield return new WaitForSeconds(1f);
        OnLevelCompleted();
    }
    /// <summary>
    /// The fill steps to 0.35, 0.7 and 1 at one-second intervals, then the effect plays and
    /// completion follows 1 s later, about 4 s in all. StopParking during this time cancels
    /// completion.
    /// </summary>
    IEnumerator CheckForParking()
    {
        yield return new WaitForSeconds(1);
        parkingImage.fillAmount = 0.35f;
        yield return new WaitForSeconds(1);
        parkingImage.fillAmount = 0.7f;
        yield return new WaitForSeconds(1);
        parkingImage.fillAmount = 1;
        LoadEffect();
        HideAllInGameContent();
        yield return new WaitForSeconds(1f);
        OnLevelCompleted();
    }
    /// <summary>
    /// Waits 4.5 s of scaled time in total before reloading "InGame", so timeScale must be 1. The
    /// pause and fail callers set it or leave it at 1.
    /// </summary>
    IEnumerator LoadLevelAgain()
    {
        ShowGPlus();
        ShowBanner();
        luckyPanel.SetActive(false);
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.HideAll();
        }
        loadingPanel.SetActive(true);
        loadingMsg.text = msg[UnityEngine.Random.Range(0, msg.Length)];
        yield return new WaitForSeconds(0.5f);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowDirectAds();
        }
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("InGame");
    }
    /// <summary>
    /// Waits 0.65 + 0.45 + 1 + 3 = 5.1 s before loading "Menu". LoadScene does not take effect
    /// until the end of the frame, so the HideAll call after it still runs in this scene.
    /// </summary>
    IEnumerator LoadMenu()
    {
        ShowBanner();
        ShowGPlus();
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.HideAll();
        }
        luckyPanel.SetActive(false);
        loadingPanel.SetActive(true);
        loadingMsg.text = msg[UnityEngine.Random.Range(0, msg.Length)];
        yield return new WaitForSeconds(0.65f);
        yield return new WaitForSeconds(0.45f);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowDirectAds();
        }
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(3f);
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.HideAll();
        }
        SceneManager.LoadScene("Menu");
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.HideAll();
        }
    }
    #endregion

    public void OnBrake()
    {
        brakeSource.Play();
    }
    /// <summary>
    /// The click object is kept across scene loads, so its sound survives the load that many
    /// buttons start right after. Camera.main must exist.
    /// </summary>
    void OnClick()
    {
        GameObject newClick = Instantiate(Resources.Load("ButtonClick")) as GameObject;
        newClick.transform.position = Camera.main.transform.position;
        DontDestroyOnLoad(newClick);
    }

    private void CheckSound()
    {
        if (PlayerPrefs.GetString("Sound") == "On")
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
    }
    /// <summary>
    /// Runs only while the "OneTimeSoundCheck" pref is 0; it then turns sound on and sets the flag
    /// to 1.
    /// </summary>
    void FirstTimeSoundOn()
    {
        if (PlayerPrefs.GetInt("OneTimeSoundCheck") == 0)
        {
            PlayerPrefs.SetString("Sound", "On");
            PlayerPrefs.SetInt("OneTimeSoundCheck", 1);
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// Acts only when GearManager.gearisIn is 1. It replaces any running ramp with one that raises
    /// the volume by 0.01 per step for 30 steps, up to 0.3 in all, at least 0.01 s apart.
    /// </summary>
    public void Accelerat()
    {
        if (GearManager.gearisIn != 1)
        {
            return;
        }
        isPressedAccel = true;
        if(accelRoutine!=null)
        StopCoroutine(accelRoutine);
        accelRoutine=StartCoroutine(IncreaseVolume());
    }
    IEnumerator IncreaseVolume()
    {
        for (int i = 0; i < 30; i++)
        {
            acceleration.volume = acceleration.volume + 0.01f;
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Ignored unless GearManager.gearisIn is 1. It lowers the volume with the same 30 steps of
    /// 0.01 each.
    /// </summary>
    public void OnReleaseAccel()
    {
        if (GearManager.gearisIn != 1)
            return;
        isPressedAccel=false;
        if (accelRoutine != null)
        StopCoroutine(accelRoutine);
        accelRoutine = StartCoroutine(DownVolume());
    }
    IEnumerator DownVolume()
    {
        for (int i = 0; i < 30; i++)
        {
            acceleration.volume = acceleration.volume - 0.01f;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void FreeCredit()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowFreeCredit();
        }
    }


    public void YouTubeScribeClick()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.OnYoutubeSubscribeClick();
        }
    }

    /// <summary>
    /// Refreshes which button shows, then shows the success popup if a PopUpManager exists.
    /// </summary>
    public void CallBackOnYouTubeSubscripe()
    {
        SetAvailablityList();
        if (PopUpManager.instance)
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.youtubsubsSucc);
        }
    }

    /// <summary>
    /// Exactly one of the two buttons is active: free credit once the channel subscription check
    /// passes, and the subscribe button otherwise.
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
}
