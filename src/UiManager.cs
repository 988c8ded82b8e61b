/*
 * Runs the interface for the menu, mission-select and gameplay scenes. At Awake it switches on the
 * canvas and its top-level panels so GameObject.Find can reach them, caches panels and controls by
 * object name, hides everything again and shows the panels that suit the active scene. In gameplay
 * scenes Start caches player components from ScManager, and Update handles the back key, two delay
 * timers and the mission clock. Buttons and sliders come in through FncBtnPress and
 * FncSliderInput, while gameplay code reports damage, breath, kills, death and mission end through
 * the public Fnc methods. Settings, money and per-scene unlock counts live in PlayerPrefs, and ads
 * go through the Heyzap SDK.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using TMPro;
using Heyzap;

public class UiManager : GenericSingleton<UiManager>
{
    /// <summary>
    /// Falls back to the AudioSource on this object when nothing is assigned in the inspector; it
    /// plays when a level button is accepted.
    /// </summary>
    [SerializeField]
    private AudioSource myAudioSource;

    private GameObject player;
    private GameObject pnlMainMenu;
    private GameObject pnlSelectMission;
    private GameObject pnlSelectLevel;
    private GameObject pnlLevelButtons;
    private GameObject pnlMissionMapTopBar;
    private GameObject pnlLevelIntro;
    private GameObject pnlGamePlay;
    private GameObject pnlSplashScreen;
    private GameObject pnlSettings;
    private GameObject pnlMission;
    private GameObject pnlMissionPass;
    private GameObject pnlMissionFail;
    private GameObject pnlPause;
    private GameObject pnlSceneFader;
    private GameObject pnlQuit;
    private GameObject pnlAdLoading;
    private GameObject pnlScreenTransitioner;
    private GameObject imgSniperScope;

    private Transform playerHurtEffectsHolder;
    /// <summary>
    /// Pool of hurt overlays under PlayerHurtEffectsHolder. Each damage report activates the first
    /// inactive one, and once every one is active no further overlay appears.
    /// </summary>
    private GameObject[] playerHurtImages;
    private AudioSource gameAudioSource;

    private Button btnMission1;
    private Button btnMission2;
    private Button btnMission3;

    private Image imgFgPlayerHealth;
    private Image imgFgBreath;
    private Image imgHeadShot;

    private RawImage rImgVignette;

    private Scrollbar scrollbarHorizontal;
    private Scrollbar scrollbarVertical;

    private Slider sdrZoom;
    private Slider sdrSettingsTouchPad;
    private Slider sdrSettingsSfx;
    private Slider sdrSettingsMusic;
    private Slider sdrSettingsVignette;
    private Slider sdrSettingsColorSat;

    private Toggle tglRain;

    private Text[] txtsMoneyInBank;
    private TMP_Text[] tmpTxtsMoneyInBank;

    private Text txtMissionTime;
    private Text txtCurEnemies;
    private Text txtCurMoney;
    private Text txtMissionComplete;
    private Text txtMoneyEarned;
    private Text txtTimeSaved;
    private Text txtRewardVal;
    private Text txtHeadShotsVal;
    private Text txtTotalRewardVal;

    private Text txtLevelIntro;
    private Text txtAdStatus;

    private TMP_Text tmpTxtMissionTime;
    private TMP_Text tmpTxtCurEnemies;
    private TMP_Text tmpTxtCurMoney;
    private TMP_Text tmpTxtMissionComplete;
    private TMP_Text tmpTxtRewardVal;
    private TMP_Text tmpTxtHeadShotsVal;
    private TMP_Text tmpTxtTotalRewardVal;

    /// <summary>
    /// Seconds left on the mission clock. MissionTime counts it down, and it is reloaded from
    /// ScManager.TotalMissionTime by ResetMissionTime and Btn_NextLevel.
    /// </summary>
    private float missionTime = 120;
    private string strWatchTime = "00:00";
    private bool IsMissionStarted = false;

    /// <summary>
    /// Draining breath is allowed only while this is true. Releasing before the bar is full clears
    /// it, and only FncPlayerInhale sets it again once the bar is full.
    /// </summary>
    private bool isBreathFull = true;

    private string sceneName;

    private int totalEnemies = 5;
    private int curEnemies = 5;
    /// <summary>
    /// Zero-based index of the chosen level, taken from the level button's sibling index. It is
    /// used to build the PlayerPrefs keys for completion and unlocking.
    /// </summary>
    private int levelId = 0;

    private TouchPad touchPadScript;
    private PlayerHandler playerHandlerScript;
    private FPSController fpsControllerScript;
    private GunHandle gunHandleScript;
    private LevelIntro levelIntroScript;

    private List<AudioSource> sfxAudioSources = new List<AudioSource>();
    private List<ColorCorrectionCurves> colorCorrectionCurvesScripts = new List<ColorCorrectionCurves>();

    private float curPlayerHealth;
    private float totalPlayerHealth;

    private float curBreathVal;

    private float sdrZoomVal = 0.0f;

    public static bool IsBannerAdLoaded;
    public static bool IsInterstitialAdLoaded;

    /// <summary>
    /// Both timers are in seconds and are counted down in CustomTimer. timerPlayerDied ends the
    /// mission as failed when it runs out; the other timer only counts down to zero.
    /// </summary>
    private float timerPnlMissionCompleteDelay;
    private float timerPlayerDied;

    //Awake checks are here
    private void Awake()
    {
        // The order matters. Children must be active before lookup because GameObject.Find only
        // returns active objects, and FirstGameRun reads the sliders, toggle and touch pad cached
        // in the step before it.
        AwakeEnableAllChildObjects();
        AwakeGetGameObjects();
        AwakeEnableDisableGameObjects();
        FirstGameRun();
        SetIds();
    }

    private void Start()
    {
        StartBody();
    }

    //The actual start function has body in this function
    private void StartBody()
    {
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        sceneName = SceneManager.GetActiveScene().name;
        SetIds();
        IntializeHeyzap();

        ShowBannerAd(true);
        FncGoogleAnalyticsLogScreen(sceneName);

        // The two menu scenes have no player, so player components and health are fetched only in
        // gameplay scenes. ResetLevel and the breath methods depend on this.
        if (sceneName != "S1_MainMenu" && sceneName != "S2_SelectLevel")
        {
            StartGetGamePlayObjects();
        }

        UpdateMoneyInBank();
    }

    private void StartGetGamePlayObjects()
    {
        player = ScManager.Instance.Player;
        playerHandlerScript = player.GetComponent<PlayerHandler>();
        fpsControllerScript = player.GetComponent<FPSController>();
        gunHandleScript = player.GetComponent<GunHandle>();
        levelIntroScript = GetComponent<LevelIntro>();

        // Health comes from the player's DamageHandler, and health bar fills are computed as
        // current / total from these two fields.
        curPlayerHealth = ScManager.Instance.Player.GetComponent<DamageHandler>().CurrentHealth;
        totalPlayerHealth = ScManager.Instance.Player.GetComponent<DamageHandler>().TotalHealth;

        curBreathVal = ScManager.Instance.TotalBreath;

        totalEnemies = ScManager.Instance.TotalEnemyCount;
        curEnemies = totalEnemies;
        // The counter shows remaining over total, for example "5/5" at the start.
        tmpTxtCurEnemies.text = curEnemies + "/" + totalEnemies;

        UpdateMoneyInBank();
    }

    private void Update()
    {
        Quitting();
        CustomTimer();

        // The mission clock only runs in gameplay scenes.
        if (sceneName != "S1_MainMenu" && sceneName != "S2_SelectLevel")
        {
            MissionTime();
        }
    }

    private void ShowAdmobAdStatus()
    {
        //Nothing to do here now
    }

    private void AwakeEnableAllChildObjects()
    {
        GetComponent<Canvas>().enabled = true;

        // The first child is the root that holds every panel. Only its direct children are
        // switched on; deeper objects keep their own active state.
        transform.GetChild(0).gameObject.SetActive(true);

        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
    }

    private void AwakeGetGameObjects()
    {
        if (!myAudioSource)
        {
            myAudioSource = GetComponent<AudioSource>();
        }

        // PlayerHurtEffectsHolder must exist and be active in every scene that uses this canvas,
        // because taking .transform of a null Find result throws.
        playerHurtEffectsHolder = GameObject.Find("PlayerHurtEffectsHolder").transform;
        playerHurtImages = new GameObject[playerHurtEffectsHolder.childCount];

        for (int i = 0; i < playerHurtEffectsHolder.childCount; i++)
        {
            playerHurtImages[i] = playerHurtEffectsHolder.transform.GetChild(i).gameObject;
        }

        touchPadScript = GetComponentInChildren<TouchPad>();

        // Panels are matched by exact object name. If a panel is renamed in the scene, its field
        // is left null and the first SetActive on it throws.
        pnlMainMenu = GameObject.Find("Pnl_MainMenu");
        pnlSelectMission = GameObject.Find("Pnl_SelectMission");
        pnlSelectLevel = GameObject.Find("Pnl_SelectLevel");
        pnlLevelButtons = GameObject.Find("Pnl_LevelButtons");
        pnlMissionMapTopBar = GameObject.Find("Pnl_MissionMapTopBar");
        pnlLevelIntro = GameObject.Find("Pnl_LevelIntro");
        pnlGamePlay = GameObject.Find("Pnl_GamePlay");
        pnlSplashScreen = GameObject.Find("Pnl_SplashScreen");
        pnlSettings = GameObject.Find("Pnl_Settings");
        pnlMission = GameObject.Find("Pnl_Mission");
        pnlMissionPass = GameObject.Find("Pnl_MissionPass");
        pnlMissionFail = GameObject.Find("Pnl_MissionFail");
        pnlPause = GameObject.Find("Pnl_Pause");
        pnlSceneFader = GameObject.Find("Pnl_SceneFader");
        pnlQuit = GameObject.Find("Pnl_Quit");
        pnlAdLoading = GameObject.Find("Pnl_AdLoading");

        // The mission buttons are looked up in every scene, so they must be present and active in
        // each scene's hierarchy at this point, even where they are later hidden.
        btnMission1 = GameObject.Find("Btn_Mission (1)").GetComponent<Button>();
        btnMission2 = GameObject.Find("Btn_Mission (2)").GetComponent<Button>();
        btnMission3 = GameObject.Find("Btn_Mission (3)").GetComponent<Button>();

        imgSniperScope = GameObject.Find("Img_SniperScope");
        imgFgPlayerHealth = GameObject.Find("Img_FgPlayerHealth").GetComponent<Image>();
        imgHeadShot = GameObject.Find("Img_HeadShot").GetComponent<Image>();

        rImgVignette = GameObject.Find("RImg_Vignette").GetComponent<RawImage>();

        sdrZoom = GameObject.Find("Sdr_Zoom").GetComponent<Slider>();
        sdrSettingsTouchPad = GameObject.Find("Sdr_SettingTouchPad").GetComponent<Slider>();
        sdrSettingsSfx = GameObject.Find("Sdr_SettingSfx").GetComponent<Slider>();
        sdrSettingsMusic = GameObject.Find("Sdr_SettingMusic").GetComponent<Slider>();
        sdrSettingsVignette = GameObject.Find("Sdr_SettingVignette").GetComponent<Slider>();
        sdrSettingsColorSat = GameObject.Find("Sdr_SettingColorSat").GetComponent<Slider>();

        tglRain = GameObject.Find("Tgl_SettingRain").GetComponent<Toggle>();

        tmpTxtMissionTime = GameObject.Find("Txt_MissionTime").GetComponent<TMP_Text>();
        tmpTxtCurEnemies = GameObject.Find("Txt_CurEnemies").GetComponent<TMP_Text>();
        tmpTxtCurMoney = GameObject.Find("Txt_CurMoney").GetComponent<TMP_Text>();

        txtLevelIntro = GameObject.Find("Txt_LevelIntro").GetComponent<Text>();

        //Store the tags in an array
        GameObject[] tempObj = GameObject.FindGameObjectsWithTag("TxtMoneyInBank");
        // Every object tagged TxtMoneyInBank needs a TMP_Text. UpdateMoneyInBank writes the bank
        // total into all of them.
        tmpTxtsMoneyInBank = new TMP_Text[tempObj.Length];

        for (int i = 0; i < tmpTxtsMoneyInBank.Length; i++)
        {
            tmpTxtsMoneyInBank[i] = tempObj[i].GetComponent<TMP_Text>();
        }

        // The ad status text, the horizontal scrollbar and the music source are optional, so each
        // is searched for before its component is read.
        if (GameObject.Find("Txt_AdStatus"))
        {
            txtAdStatus = GameObject.Find("Txt_AdStatus").GetComponent<Text>();
        }

        if (GameObject.Find("Scrollbar Horizontal"))
        {
            scrollbarHorizontal = GameObject.Find("Scrollbar Horizontal").GetComponent<Scrollbar>();
        }

        if (GameObject.FindGameObjectWithTag("GameBgMusic"))
        {
            gameAudioSource = GameObject.FindGameObjectWithTag("GameBgMusic").GetComponent<AudioSource>();
        }
    }

    private void AwakeEnableDisableGameObjects()
    {
        // Hides every panel again after lookup. The scene fader is switched back on inside
        // EnableAllChildPanels.
        EnableAllChildPanels(false);

        imgSniperScope.SetActive(false);
        imgHeadShot.gameObject.SetActive(false);

        sdrZoom.gameObject.SetActive(false);

        if (SceneManager.GetActiveScene().name == "S1_MainMenu")
        {
            pnlMainMenu.SetActive(true);
            pnlSplashScreen.SetActive(true);
        }

        if (SceneManager.GetActiveScene().name == "S2_SelectLevel")
        {
            // The mission-select scene shows mission 1 as always open and then reads the unlock
            // counts to set up the other missions.
            pnlSelectMission.SetActive(true);

            //Hide the lock images and tick image
            btnMission1.transform.Find("Img_Lock").gameObject.SetActive(false);
            btnMission1.transform.Find("Img_Tick").gameObject.SetActive(false);
            btnMission2.transform.Find("Img_Tick").gameObject.SetActive(false);
            btnMission3.transform.Find("Img_Tick").gameObject.SetActive(false);

            //Disable and Enable buttons as per levels unlocked
            if (PlayerPrefs.GetInt("S3_JungleBase 2TotalLevelsUnlocked") >= 10)
            {
                btnMission2.interactable = true;

                btnMission1.transform.Find("Img_Tick").gameObject.SetActive(true);
                btnMission2.transform.Find("Img_Lock").gameObject.SetActive(false);
            }
            else
            {
                btnMission2.interactable = false;

                btnMission2.transform.Find("Img_Lock").gameObject.SetActive(true);
            }

            // Mission 3 opens, and mission 2 gets its tick, once 10 levels are unlocked in the
            // second mission's scene.
            if (PlayerPrefs.GetInt("S4_Island 3TotalLevelsUnlocked") >= 10)
            {
                btnMission3.interactable = true;

                btnMission2.transform.Find("Img_Tick").gameObject.SetActive(true);
                btnMission3.transform.Find("Img_Lock").gameObject.SetActive(false);
            }
            else
            {
                btnMission3.interactable = false;

                btnMission3.transform.Find("Img_Lock").gameObject.SetActive(true);
            }

            // Ten unlocked levels in the third mission's scene tick mission 3 and keep it open.
            if (PlayerPrefs.GetInt("S5_DesertBase 2TotalLevelsUnlocked") >= 10)
            {
                btnMission3.interactable = true;

                btnMission3.transform.Find("Img_Tick").gameObject.SetActive(true);
                btnMission3.transform.Find("Img_Lock").gameObject.SetActive(false);
            }
        }

        // Gameplay scenes open on the level map, which also refreshes each level button's lock
        // state.
        if (SceneManager.GetActiveScene().name != "S1_MainMenu" && SceneManager.GetActiveScene().name != "S2_SelectLevel")
            ShowPnlSelectLevel(true);
    }

    private void EnableAllChildPanels(bool isOn)
    {
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(isOn);
        }

        // The scene fader is turned back on whatever isOn is, so it stays active after every other
        // panel is hidden.
        if (pnlSceneFader)
            pnlSceneFader.SetActive(true);
    }

    private void FirstGameRun()
    {
        // GetInt returns 0 for a missing key, so this branch runs only until the flag is stored as
        // 1. The default touch sensitivity and vignette strength are read from the touch pad and
        // the vignette image's alpha, not from constants.
        if (PlayerPrefs.GetInt("FirstGameRun") == 0)
        {
            PlayerPrefs.SetInt("FirstGameRun", 1);

            //Update Ui to default settings
            sdrSettingsTouchPad.value = touchPadScript.TouchSensMult;
            sdrSettingsSfx.value = 1.0f;
            sdrSettingsMusic.value = 1.0f;
            sdrSettingsVignette.value = rImgVignette.color.a;
            sdrSettingsColorSat.value = 1.0f;

            //Save Default Settings in Prefs Too
            PlayerPrefs.SetFloat("SdrTouchPadSenitivityVal", sdrSettingsTouchPad.value);
            PlayerPrefs.SetFloat("SdrSfxVal", sdrSettingsSfx.value);
            PlayerPrefs.SetFloat("SdrMusicVal", sdrSettingsMusic.value);
            PlayerPrefs.SetFloat("SdrVignetteVal", sdrSettingsVignette.value);
            PlayerPrefs.SetFloat("SdrColorSatVal", sdrSettingsColorSat.value);
            tglRain.isOn = false;
            PlayerPrefs.SetInt("TglRain", 0);
        }
        else
        {
            // On later launches the controls are restored from the values saved in PlayerPrefs.
            ResetUiToLastSettings();
        }
    }

    private void SetIds()
    {
        // Fills in the analytics component's identification fields, and only when that component
        // exists in the scene. It is called from both Awake and Start.
        if (GoogleAnalyticsV3.instance)
        {
            GoogleAnalyticsV3.instance.androidTrackingCode = "UA-XXXXXXXX-X";
            GoogleAnalyticsV3.instance.productName = "Ghost Warrior: Sniper Gorilla Hitman";
            GoogleAnalyticsV3.instance.bundleIdentifier = "com.dralavex.us.elite.commando.special.sniper.mission";
            GoogleAnalyticsV3.instance.bundleVersion = "1.0.0";
        }
    }

    //Exit game functions
    private void Quitting()
    {
        // In Unity the Escape key also reports the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            //Let HeyzapAds handle it
            if (HeyzapAds.OnBackPressed())
            {
                return;
            }

            //If in main menu, ask to quit the game
            if (SceneManager.GetActiveScene().name == "S1_MainMenu")
            {
                // In the main menu, back toggles the quit panel on or off.
                ExitGame();
            }
            //go back to main menu from select level screen
            else if (SceneManager.GetActiveScene().name == "S2_SelectLevel")
            {
                SceneFader.Instance.FncLoadScene("S1_MainMenu");
            }
            //in active game scene, bring up pause menu
            else
            {
                // In gameplay scenes, back opens the pause panel and pauses the game.
                pnlPause.SetActive(true);
                FncPauseGame(true);
            }
        }
    }

    private void ExitGame()
    {
        // Pressing again while the quit panel is open closes it and resumes.
        if (pnlQuit.activeInHierarchy)
        {
            pnlQuit.SetActive(false);
            FncPauseGame(false);
        }
        else
        {
            pnlQuit.SetActive(true);
            FncPauseGame(true);
        }
    }

    private void FncPauseGame(bool isGamePaused)
    {
        // ScManager's pause flag is only written outside the two menu scenes.
        if (SceneManager.GetActiveScene().name != "S1_MainMenu" && SceneManager.GetActiveScene().name != "S2_SelectLevel")
            ScManager.Instance.IsGamePaused = isGamePaused;

        // Every AudioSource in the scene is disabled on pause and every one found is enabled on
        // resume. A timeScale of 0 makes Time.deltaTime 0, which freezes the mission clock, breath
        // and CustomTimer.
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        if (isGamePaused)
        {
            for (int i = 0; i < audios.Length; i++)
            {
                audios[i].enabled = false;
            }

            Time.timeScale = 0.0f;
        }
        else
        {
            for (int i = 0; i < audios.Length; i++)
            {
                audios[i].enabled = true;
            }

            Time.timeScale = 1.0f;
        }
    }

    private void OldMissionTime()
    {
        if (ScManager.Instance.IsMissionStarted)
        {
            if (missionTime > 0.0f)
            {
                missionTime -= Time.deltaTime;
                int min = (int)(missionTime / 60.0f);
                int sec = (int)(missionTime % 60.0f);

                if (min >= 10)
                {
                    if (sec >= 10)
                    {
                        tmpTxtMissionTime.text = min + ":" + sec;
                    }
                    else
                    {
                        tmpTxtMissionTime.text = min + ":0" + sec;
                    }
                }
                else
                {
                    if (sec >= 10)
                    {
                        tmpTxtMissionTime.text = "0" + min + ":" + sec;
                    }
                    else
                    {
                        tmpTxtMissionTime.text = "0" + min + ":0" + sec;
                    }
                }
            }
            else
            {
                //Stop Mission Time and Finish the game
                ScManager.Instance.IsMissionStarted = false;
                tmpTxtMissionTime.text = "00:00";
                FncMissionComplete(false, 0, 0);
            }
        }
    }

    /// <summary>
    /// The clock runs only while ScManager has both the mission and level flags set. The text shows
    /// the value before this frame's subtraction. When time runs out both flags are cleared, so the
    /// failure call happens once.
    /// </summary>
    private void MissionTime()
    {
        if (ScManager.Instance.IsMissionStarted && ScManager.Instance.IsLevelStarted)
        {
            tmpTxtMissionTime.text = ConvertToWatchTime(missionTime);

            if (missionTime > 0.0f)
            {
                missionTime -= Time.deltaTime;
            }
            else
            {
                ScManager.Instance.IsLevelStarted = false;

                //Stop Mission Time and Finish the game
                ScManager.Instance.IsMissionStarted = false;

                //Lose the game
                FncMissionComplete(false, 0, 0);
            }
        }
    }

    /// <summary>
    /// Example: 125.7 s gives min 2 and sec 5, shown as "02:05", and 605 s gives "10:05". Minutes
    /// have no cap, so 6000 s gives "100:00", and anything at or below 0 gives "00:00". The result
    /// is also kept in strWatchTime.
    /// </summary>
    private string ConvertToWatchTime(float timeInSeconds)
    {
        if (timeInSeconds > 0.0f)
        {
            int min = (int)(timeInSeconds / 60.0f);
            int sec = (int)(timeInSeconds % 60.0f);
            if (min >= 10)
            {
                if (sec >= 10)
                {
                    strWatchTime = min + ":" + sec;
                }
                else
                {
                    strWatchTime = min + ":0" + sec;
                }
            }
            else
            {
                if (sec >= 10)
                {
                    strWatchTime = "0" + min + ":" + sec;
                }
                else
                {
                    strWatchTime = "0" + min + ":0" + sec;
                }
            }
        }
        else
        {
            strWatchTime = "00:00";
        }

        return strWatchTime;
    }

    /// <summary>
    /// Leaves pnlSelectLevel, the scene fader, the splash screen and the ad-loading panel as they
    /// are; callers switch those separately.
    /// </summary>
    private void HideAllPanels()
    {
        pnlMainMenu.SetActive(false);
        pnlSelectMission.SetActive(false);
        pnlMissionMapTopBar.SetActive(false);
        pnlLevelIntro.SetActive(false);
        pnlGamePlay.SetActive(false);
        pnlMission.SetActive(false);
        pnlSettings.SetActive(false);
        pnlPause.SetActive(false);
        pnlQuit.SetActive(false);
    }

    /// <summary>
    /// If no money has been saved yet, GetInt returns 0 and every bank label shows 0.
    /// </summary>
    private void UpdateMoneyInBank()
    {
        for (int i = 0; i < tmpTxtsMoneyInBank.Length; i++)
        {
            tmpTxtsMoneyInBank[i].text = string.Empty + PlayerPrefs.GetInt("MoneyInBank");
        }
    }

    /// <summary>
    /// Each button's lock and tick state is recomputed from PlayerPrefs by its sibling index,
    /// whether the panel is being shown or hidden.
    /// </summary>
    private void ShowPnlSelectLevel(bool isOn)
    {
        pnlSelectLevel.SetActive(isOn);

        for (int i = 0; i < pnlLevelButtons.transform.childCount; i++)
        {
            Transform levelBtn = pnlLevelButtons.transform.GetChild(i);
            CheckLevelStatus(levelBtn, levelBtn.GetSiblingIndex());
        }
    }

    private void ApplySettings(bool isApply)
    {
        if (isApply)
        {
            SaveCurrentSettingsInPrefs();
        }
        else
        {
            SaveDefaultSettingsInPrefs();
        }
    }

    private void SaveCurrentSettingsInPrefs()
    {
        // The sliders already took effect live through FncSliderInput; this only stores their
        // positions so ResetUiToLastSettings and later launches can restore them.
        PlayerPrefs.SetFloat("SdrTouchPadSenitivityVal", sdrSettingsTouchPad.value);
        PlayerPrefs.SetFloat("SdrSfxVal", sdrSettingsSfx.value);
        PlayerPrefs.SetFloat("SdrMusicVal", sdrSettingsMusic.value);
        PlayerPrefs.SetFloat("SdrVignetteVal", sdrSettingsVignette.value);
        PlayerPrefs.SetFloat("SdrColorSatVal", sdrSettingsColorSat.value);

        if (tglRain.isOn)
        {
            PlayerPrefs.SetInt("TglRain", 1);
        }
        else
        {
            PlayerPrefs.SetInt("TglRain", 0);
        }
    }

    private void SaveDefaultSettingsInPrefs()
    {
        // These values match the ones ResetUiToDefaultSettings puts on the controls.
        PlayerPrefs.SetFloat("SdrTouchPadSenitivityVal", 0.05f);
        PlayerPrefs.SetFloat("SdrSfxVal", 1.0f);
        PlayerPrefs.SetFloat("SdrMusicVal", 1.0f);
        PlayerPrefs.SetFloat("SdrVignetteVal", 0.5f);
        PlayerPrefs.SetFloat("SdrColorSatVal", 1.0f);

        PlayerPrefs.SetInt("TglRain", 0);
    }

    private void ResetUiToDefaultSettings()
    {
        // Only the controls move here. PlayerPrefs keep the previous values until Apply saves
        // them.
        sdrSettingsTouchPad.value = 0.05f;
        sdrSettingsSfx.value = 1.0f;
        sdrSettingsMusic.value = 1.0f;
        sdrSettingsVignette.value = 0.5f;
        sdrSettingsColorSat.value = 1.0f;
        tglRain.isOn = false;
    }

    private void ResetUiToLastSettings()
    {
        // Restores the last applied values: at each scene start after the first launch, and when
        // the panel is closed, which discards unapplied slider changes.
        sdrSettingsTouchPad.value = PlayerPrefs.GetFloat("SdrTouchPadSenitivityVal");
        sdrSettingsSfx.value = PlayerPrefs.GetFloat("SdrSfxVal");
        sdrSettingsMusic.value = PlayerPrefs.GetFloat("SdrMusicVal");
        sdrSettingsVignette.value = PlayerPrefs.GetFloat("SdrVignetteVal");
        sdrSettingsColorSat.value = PlayerPrefs.GetFloat("SdrColorSatVal");
        // Rain is stored as an int, where 0 means off and any other value means on.
        if (PlayerPrefs.GetInt("TglRain") == 0)
            tglRain.isOn = false;
        else
            tglRain.isOn = true;
    }

    /// <summary>
    /// Sets the countdown in seconds directly. MissionTime decides whether it runs by reading
    /// ScManager's flags.
    /// </summary>
    public void FncMissionTime(float time, bool isMissionStarted)
    {
        missionTime = time;
        IsMissionStarted = isMissionStarted;
    }

    /// <summary>
    /// Clearing ScManager's mission flag first stops MissionTime from counting or ending the
    /// mission a second time.
    /// </summary>
    public void FncMissionComplete(bool isMissionPassed, int totalEnemiesKilled, int totalHeadShots)
    {
        ScManager.Instance.IsMissionStarted = false;

        if (isMissionPassed)
        {
            //Update ui
            pnlMission.SetActive(true);

            //Set update money in bank
            int totalReward = totalEnemiesKilled * 200 + totalHeadShots * 100;

            PlayerPrefs.SetInt("MoneyInBank", PlayerPrefs.GetInt("MoneyInBank") + totalReward);
            UpdateMoneyInBank();
            pnlMissionPass.SetActive(true);
            pnlMissionFail.SetActive(false);

            // Marks this level index as completed under a key built from the scene name.
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "LevelId" + levelId.ToString(), 1);

            // The unlock count only grows. Passing index 3 while the count is 2 raises it to 4,
            // and replaying index 0 with a count of 4 leaves it at 4.
            if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked") < levelId + 1)
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked", levelId + 1);
            }

            FncGoogleAnalyticsLogScreen(sceneName + " Level Passed: " + levelId);
        }
        else
        {
            // A failure shows the fail panel and leaves money and unlocks unchanged.
            pnlMission.SetActive(true);
            pnlMissionPass.SetActive(false);
            pnlMissionFail.SetActive(true);

            FncGoogleAnalyticsLogScreen(sceneName + " Level Failed: " + levelId);
        }

        tmpTxtMissionTime.text = string.Empty;
    }

    /// <summary>
    /// The scope overlay and the zoom slider are shown and hidden together.
    /// </summary>
    public void FncWeaponAim(bool isAiming)
    {
        imgSniperScope.SetActive(isAiming);
        sdrZoom.gameObject.SetActive(isAiming);
    }

    /// <summary>
    /// The intro text is filled in right away, while the level itself is entered through
    /// FncGoToLevelIntro once the screen transition calls back.
    /// </summary>
    public void FncSelectLevel(int lvlId)
    {
        levelId = lvlId;

        SceneFader.Instance.FncStartScreenTransition(FncGoToLevelIntro, true);
        txtLevelIntro.text = GetComponent<LevelIntro>().FncGetLevelIntro(levelId);

        FncGoogleAnalyticsLogScreen(sceneName + " Level Selected: " + levelId);
    }

    public void FncStartLevel()
    {
        pnlMissionMapTopBar.SetActive(false);
        pnlLevelIntro.SetActive(true);

        curBreathVal = ScManager.Instance.TotalBreath;
        totalEnemies = ScManager.Instance.TotalEnemyCount;
        curEnemies = totalEnemies;
        tmpTxtCurEnemies.text = curEnemies + "/" + totalEnemies;

        tmpTxtCurMoney.text = PlayerPrefs.GetInt("MoneyInBank").ToString();
    }

    public void FncGoToLevelMap()
    {
        // Level indices 0 to 8 return to this scene's map, which matches the ten-level unlock
        // threshold. Index 9 and above load the mission-select scene instead.
        if (levelId < 9)
        {
            HideAllPanels();
            pnlSelectLevel.SetActive(true);
            ResetLevel();
            ScManager.Instance.FncBackToMap();
        }
        else
        {
            SceneFader.Instance.FncLoadScene("S2_SelectLevel");
        }
    }

    /// <summary>
    /// Goes straight on to FncGotoLevelStart; the intro panel is not shown on this path.
    /// </summary>
    public void FncGoToLevelIntro()
    {
        ShowPnlSelectLevel(false);
        ScManager.Instance.FncSelectLevel(levelId);
        pnlMissionMapTopBar.SetActive(false);

        FncGotoLevelStart();
    }

    public void FncGotoLevelStart()
    {
        // ResetLevel uses the player cached in Start, so this only works in gameplay scenes.
        ResetLevel();
        pnlLevelIntro.SetActive(false);
        pnlGamePlay.SetActive(true);
        pnlMission.SetActive(false);

        tmpTxtCurMoney.text = PlayerPrefs.GetInt("MoneyInBank").ToString();

        ScManager.Instance.FncStartLevel();
    }

    public void FncShowHeadShot()
    {
        imgHeadShot.gameObject.SetActive(true);
    }

    private void ResetLevel()
    {
        ResetMissionTime();
        ResetPlayer();
        ResetEnemy();
    }

    private void ResetMissionTime()
    {
        missionTime = ScManager.Instance.TotalMissionTime;
    }

    private void ResetPlayer()
    {
        player.GetComponent<DamageHandler>().FncRevive();
        // If the scope overlay is still showing, Zoom is called on the gun before the zoom slider
        // goes back to its minimum.
        if (imgSniperScope.gameObject.activeSelf)
            gunHandleScript.Zoom();
        sdrZoom.value = sdrZoom.minValue;

        // The chained assignment copies TotalHealth into the DamageHandler's CurrentHealth and
        // both local fields, so the bar fill becomes exactly 1.
        curPlayerHealth = totalPlayerHealth = player.GetComponent<DamageHandler>().CurrentHealth = player.GetComponent<DamageHandler>().TotalHealth;
        imgFgPlayerHealth.fillAmount = curPlayerHealth / totalPlayerHealth;
        curBreathVal = ScManager.Instance.TotalBreath;

        for (int i = 0; i < playerHurtImages.Length; i++)
        {
            playerHurtImages[i].SetActive(false);
        }
    }

    private void ResetEnemy()
    {
        totalEnemies = ScManager.Instance.TotalEnemyCount;
        curEnemies = totalEnemies;
        tmpTxtCurEnemies.text = curEnemies + "/" + totalEnemies;
    }

    public void FncUpdatePlayerHealth(float damage)
    {
        // Damage is subtracted before clamping so the zero check also catches overkill. Example:
        // total 100, current 30, damage 50 gives -20, which starts the 2 s timer, and the value is
        // then clamped to 0 for a fill of 0. Negative damage heals, up to the total.
        curPlayerHealth -= damage;

        //Start a timer so that the mission complete conditions are not done immediately once player is dead
        if (curPlayerHealth <= 0.0f)
        {
            timerPnlMissionCompleteDelay = 2.0f;
        }

        curPlayerHealth = Mathf.Clamp(curPlayerHealth, 0, totalPlayerHealth);
        imgFgPlayerHealth.fillAmount = curPlayerHealth / totalPlayerHealth;

        GameObject go = GetPlayerHurtEffect();

        if (go == null)
            return;

        go.SetActive(true);
    }

    /// <summary>
    /// activeInHierarchy is used, so overlays look inactive whenever their holder is inactive.
    /// </summary>
    private GameObject GetPlayerHurtEffect()
    {
        for (int i = 0; i < playerHurtImages.Length; i++)
        {
            if (!playerHurtImages[i].activeInHierarchy)
            {
                return playerHurtImages[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The drain and refill rates use Time.deltaTime, so they are per second when this is called
    /// every frame. Holding with breath left drains only while isBreathFull is set and refills
    /// otherwise. Holding with an empty bar keeps full sensitivity and refills.
    /// </summary>
    public void FncHoldingBreath(bool isHoldingBreath)
    {
        if (isHoldingBreath)
        {
            if (curBreathVal > 0.0f)
            {
                if (isBreathFull)
                {
                    BreathUi(true);
                }
                else
                {
                    BreathUi(false);
                }
            }
            else
            {
                fpsControllerScript.Holdbreath(1.0f);
                BreathUi(false);
            }
        }
        else
        {
            // Releasing before the bar is full clears isBreathFull, so draining can't resume until
            // FncPlayerInhale sees a full bar.
            if (curBreathVal < ScManager.Instance.TotalBreath)
            {
                isBreathFull = false;
            }

            BreathUi(false);
        }
    }

    private void BreathUi(bool isBreathBarLowering)
    {
        // Breath only changes on mobile. On other platforms the bar stays at whatever value it
        // has.
        if (ScManager.Instance.IsMobile)
        {
            if (isBreathBarLowering)
            {
                //Slow down sensitivity as we breath out slowly
                fpsControllerScript.Holdbreath(0.0f);

                // Draining runs at BreathUseSpeed and refilling at half that speed. Example:
                // TotalBreath 10 and speed 2 give 5 s to empty and 10 s to refill.
                curBreathVal -= ScManager.Instance.BreathUseSpeed * Time.deltaTime;

                // An empty bar triggers the exhale on the player and blocks draining until a full
                // refill.
                if (curBreathVal <= 0.0f)
                {
                    curBreathVal = 0.0f;
                    playerHandlerScript.FncExhale();
                    isBreathFull = false;
                }
            }
            else
            {
                //Full sensitivity as we inhale with new speed
                fpsControllerScript.Holdbreath(1.0f);

                curBreathVal += ScManager.Instance.BreathUseSpeed * 0.5f * Time.deltaTime;

                if (curBreathVal >= ScManager.Instance.TotalBreath)
                {
                    curBreathVal = ScManager.Instance.TotalBreath;
                }
            }
            curBreathVal = Mathf.Clamp(curBreathVal, 0, ScManager.Instance.TotalBreath);
        }
    }

    public void FncPlayerInhale()
    {
        // Inhaling only counts when the bar is full, and only on mobile.
        if (ScManager.Instance.IsMobile && curBreathVal >= ScManager.Instance.TotalBreath)
        {
            isBreathFull = true;
            playerHandlerScript.FncInhale();
        }
    }

    public void FncEnemyKilled()
    {
        // The counter reads ScManager's remaining and total counts, not the local fields.
        tmpTxtCurEnemies.text = ScManager.Instance.EnemiesRemaining + "/" + ScManager.Instance.TotalEnemyCount;
    }

    public void FncActionCameraActive(bool isActionCameraActive)
    {
        // The whole canvas is hidden while the action camera is active.
        if (isActionCameraActive)
            GetComponent<Canvas>().enabled = false;
        else
            GetComponent<Canvas>().enabled = true;
    }

    public void FncPlayerDied()
    {
        // The fail screen waits 3 s, counted down in CustomTimer. Because panels are hidden right
        // away, nothing interactive shows meanwhile.
        timerPlayerDied = 3.0f;
        HideAllPanels();
    }

    private void CheckLevelStatus(Transform btnTransform, int btnSiblingIndex)
    {
        // Example with a count of 3: indices 0 to 2 are ticked and playable, index 3 is playable
        // without a tick, and index 4 and up are locked. If no count is saved, only index 0 is
        // open.
        int totalLevelsUnlocked = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked");

        if (btnSiblingIndex < totalLevelsUnlocked)
        {
            btnTransform.Find("Img_Tick").gameObject.SetActive(true);
            btnTransform.Find("Img_Lock").gameObject.SetActive(false);

            btnTransform.GetComponent<Button>().interactable = true;
        }
        else if (btnSiblingIndex == totalLevelsUnlocked)
        {
            btnTransform.Find("Img_Tick").gameObject.SetActive(false);
            btnTransform.Find("Img_Lock").gameObject.SetActive(false);

            btnTransform.GetComponent<Button>().interactable = true;
        }
        else
        {
            btnTransform.Find("Img_Tick").gameObject.SetActive(false);
            btnTransform.Find("Img_Lock").gameObject.SetActive(true);

            btnTransform.GetComponent<Button>().interactable = false;
        }
    }

    /////////////////Btn Press////////////////////
    public void FncBtnPress(Button btn)
    {
        // Buttons are dispatched by GameObject name with no default case, so a renamed button
        // silently does nothing.
        switch (btn.name)
        {
            case "Btn_MainMenu":
                SceneFader.Instance.FncLoadScene("S1_MainMenu");
                break;

            case "Btn_SelectLevel":
                // Checks for a ready interstitial before the scene loads;
                // FncCheckForAdmobInterstitialAd decides whether the load waits for the ad.
                FncCheckForAdmobInterstitialAd("S2_SelectLevel");
                Debug.Log("start playing level");
                break;

            case "Btn_Scene1":
                SceneFader.Instance.FncLoadScene("S3_JungleBase 2");
                break;

            case "Btn_SceneNext":
                // Loads the neighbouring scene by build index, so the build order defines next and
                // previous.
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
                break;

            case "Btn_ScenePrev":
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
                break;

            case "Btn_Mission (1)":
                // A locked mission button can still receive the press, so interactable is checked
                // before loading.
                if (btn.interactable)
                {
                    SceneFader.Instance.FncLoadScene("S3_JungleBase 2");

                    FncGoogleAnalyticsLogScreen("Mission Selected: 1");
                }
                break;

            case "Btn_Mission (2)":
                if (btn.interactable)
                {
                    SceneFader.Instance.FncLoadScene("S4_Island 3");

                    FncGoogleAnalyticsLogScreen("Mission Selected: 2");
                }
                break;

            case "Btn_Mission (3)":
                if (btn.interactable)
                {
                    SceneFader.Instance.FncLoadScene("S5_DesertBase 2");

                    FncGoogleAnalyticsLogScreen("Mission Selected: 3");
                }
                break;

            case "Btn_ScrollLeft":
                // Moves by half the scroll range; Unity's Scrollbar keeps its value between 0 and
                // 1.
                scrollbarHorizontal.value -= 0.5f;
                break;

            case "Btn_ScrollRight":
                scrollbarHorizontal.value += 0.5f;
                break;

            case "Btn_Fire":
                // Every shot also alerts all enemies through ScManager.
                gunHandleScript.Shoot();
                ScManager.Instance.FncAlertAllEnemies();
                break;

            case "Btn_Aim":
                gunHandleScript.Zoom();
                break;

            case "Btn_Pause":
                pnlPause.SetActive(true);
                FncPauseGame(true);
                break;

            case "Btn_Resume":
                pnlPause.SetActive(false);
                FncPauseGame(false);
                break;

            case "Btn_PlayLevel":
                SceneFader.Instance.FncStartScreenTransition(FncGotoLevelStart, true);
                break;

            case "Btn_NextLevel":
                // Only the mission panel, the pause state and the clock are reset here; the level
                // itself is not restarted.
                pnlMission.SetActive(false);
                FncPauseGame(false);
                missionTime = ScManager.Instance.TotalMissionTime;
                break;

            case "Btn_BackToLevelMap":
                // Unpausing first restores timeScale and audio before the transition starts.
                FncPauseGame(false);

                // An interstitial is offered only when leaving a mission still in progress. The
                // empty scene name means no scene load follows the ad, because the transition
                // below handles navigation.
                if (ScManager.Instance.IsMissionStarted)
                {
                    ScManager.Instance.IsMissionStarted = false;
                    FncCheckForAdmobInterstitialAd(string.Empty);
                }

                //Go to level map
                SceneFader.Instance.FncStartScreenTransition(FncGoToLevelMap, true);
                break;

            case "Btn_ContinueToLevelMap":
                // After a finished mission the level list is refreshed first, so a newly unlocked
                // level shows as open.
                FncPauseGame(false);

                //Go to level map
                ShowPnlSelectLevel(true);
                FncCheckForAdmobInterstitialAd(string.Empty);
                SceneFader.Instance.FncStartScreenTransition(FncGoToLevelMap, true);
                break;

            case "Btn_Replay":
                FncPauseGame(false);

                // Clearing the flag stops the clock before FncGotoLevelStart resets it.
                if (ScManager.Instance.IsMissionStarted)
                {
                    ScManager.Instance.IsMissionStarted = false;
                }

                FncCheckForAdmobInterstitialAd(string.Empty);
                SceneFader.Instance.FncStartScreenTransition(FncGotoLevelStart, true);
                break;

            case "Btn_Settings":
                Debug.Log("Open settings");
                pnlSettings.SetActive(true);
                break;

            case "Btn_HidePnlSettings":
                // Closing without Apply puts the controls back to the last saved values.
                ResetUiToLastSettings();

                pnlSettings.SetActive(false);
                break;

            case "Btn_ApplySettings":
                ApplySettings(true);

                pnlSettings.SetActive(false);
                break;

            case "Btn_ResetSettings":
                // Moves the controls to defaults and closes the panel without saving.
                ResetUiToDefaultSettings();

                pnlSettings.SetActive(false);
                break;

            case "Btn_Exit":
                Debug.Log("quit kar jau game sa ");
                ExitGame();
                break;

            case "Btn_QuitYes":
                Application.Quit();
                break;

            case "Btn_QuitNo":
                pnlQuit.SetActive(false);
                FncPauseGame(false);
                break;

            case "Btn_MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=DralaVex%20Games&hl=en");
                break;

            case "Btn_RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.dralavex.us.elite.commando.special.sniper.mission");
                break;

            case "Btn_Facebook":
                FacebookIntegration.Instance.OpenFacebook();
                break;

            case "Btn_Advert (1)":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.dralavex.ModernForceWarShootingAction");
                break;

            case "Btn_Advert (2)":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.dralavex.elite.frontline.commando.assassin.shooter");
                break;

            case "Btn_HeyzapMediation":
                HeyzapAds.ShowMediationTestSuite();
                break;
        }
    }

    public void FncLevelBtnPress(Transform btn)
    {
        // The sibling index becomes the level id, so button order under Pnl_LevelButtons defines
        // level numbering and the unlock keys.
        if (btn.GetComponent<Button>().interactable)
        {
            myAudioSource.Play();
            FncSelectLevel(btn.GetSiblingIndex());
        }
    }

    public void FncSliderInput(Slider sdr)
    {
        switch (sdr.name)
        {
            case "Sdr_Zoom":
                // The value is inverted before it reaches the gun. Slider value 1 sends 30 and 30
                // sends 1.
                sdrZoomVal = 31.0f - sdr.value;
                gunHandleScript.FncZoomAdjust(sdrZoomVal);
                break;

            case "Sdr_SettingTouchPad":
                // The touch sensitivity is applied live, and Apply is what persists it.
                touchPadScript.TouchSensMult = sdrSettingsTouchPad.value;
                break;

            case "Sdr_SettingSfx":
                // The new volume goes to the audio manager and, in gameplay scenes, to each sfx
                // source listed by ScManager.
                GenericSingleton<AudioManager>.Instance.SfxVolume = sdrSettingsSfx.value;
                if (SceneManager.GetActiveScene().name != "S1_MainMenu" && SceneManager.GetActiveScene().name != "S2_SelectLevel")
                {
                    sfxAudioSources = ScManager.Instance.SfxAudioSources;
                    for (int i = 0; i < sfxAudioSources.Count; i++)
                    {
                        sfxAudioSources[i].volume = sdrSettingsSfx.value;
                    }
                }
                break;

            case "Sdr_SettingMusic":
                GenericSingleton<AudioManager>.Instance.MusicVolume = sdrSettingsMusic.value;
                // The music source is optional; it is only found when an object is tagged
                // GameBgMusic.
                if (gameAudioSource)
                {
                    gameAudioSource.volume = sdrSettingsMusic.value;
                }
                break;

            case "Sdr_SettingVignette":
                // Only the alpha changes; the vignette keeps its colour.
                rImgVignette.color = new Color(rImgVignette.color.r, rImgVignette.color.g, rImgVignette.color.b, sdrSettingsVignette.value);
                break;

            case "Sdr_SettingColorSat":
                // Saturation is applied only in gameplay scenes, to the colour-correction
                // components listed by ScManager.
                if (SceneManager.GetActiveScene().name != "S1_MainMenu" && SceneManager.GetActiveScene().name != "S2_SelectLevel")
                {
                    colorCorrectionCurvesScripts = ScManager.Instance.ColorCorrectionCurvesScripts;
                    for (int i = 0; i < colorCorrectionCurvesScripts.Count; i++)
                    {
                        colorCorrectionCurvesScripts[i].saturation = sdrSettingsColorSat.value;
                    }
                }
                break;
        }
    }

    public void FncOpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    //Google Analytics
    private void FncGoogleAnalyticsLogScreen(string logEntry)
    {
    }

    //Admob
    public void FncLoadAdmobInterstitialAd()
    {
        // Requests an interstitial from Heyzap if none is ready and hides the loading panel.
        LoadInterstitialAd();

        pnlAdLoading.SetActive(false);
    }

    public void FncShowAdmobInterstitialAd()
    {
        ShowInterstitialAd();
    }

    public void FncCheckForAdmobInterstitialAd(string scName)
    {
        // When an ad is ready, the loading panel appears and the scene name is passed to
        // AdLoadPnlHandler.
        if (HZInterstitialAd.IsAvailable())
        {
            pnlAdLoading.SetActive(true);
            pnlAdLoading.GetComponent<AdLoadPnlHandler>().FncAfterAdIsShown(scName);
        }
        else
        {
            // With no ad ready, the next one is requested and the scene loads at once. An empty
            // name skips the load.
            LoadInterstitialAd();
            if (scName != string.Empty)
                SceneFader.Instance.FncLoadScene(scName);
        }
    }

    //Heyzap
    private void IntializeHeyzap()
    {
        // Starts the Heyzap SDK with no extra options in every scene's Start.
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    }

    //Banner
    private void ShowBannerAd(bool isOn)
    {
        if (isOn)
        {
            // The banner is anchored to the top of the screen.
            HZBannerShowOptions showOptions = new HZBannerShowOptions();
            showOptions.Position = HZBannerShowOptions.POSITION_TOP;
            HZBannerAd.ShowWithOptions(showOptions);
        }
        else
        {
            HZBannerAd.Hide();
        }
    }

    private void DestroyBannerAd()
    {
        HZBannerAd.Destroy();
    }

    //Interstitial
    private void LoadInterstitialAd()
    {
        // A fetch is only requested when no interstitial is already ready.
        if (!HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Fetch();
        }
    }

    private void ShowInterstitialAd()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }

        // A replacement ad is requested right after any show, so one is ready for the next check.
        LoadInterstitialAd();
    }

    //Video
    private void LoadVideoAd()
    {
        HZVideoAd.Fetch();
    }

    private void ShowVideoAd()
    {
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }

        LoadVideoAd();
    }

    //Incentivized/Rewarded Video
    private void LoadRewardedVideoAd()
    {
        HZIncentivizedAd.Fetch();
    }

    private void ShowRewardedVideoAd()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }

        LoadRewardedVideoAd();
    }

    //Custom Time
    private void CustomTimer()
    {
        // Counts the completion delay down and holds it at zero.
        if (timerPnlMissionCompleteDelay > 0.0f)
        {
            timerPnlMissionCompleteDelay -= Time.deltaTime;

            if (timerPnlMissionCompleteDelay <= 0.0f)
            {
                timerPnlMissionCompleteDelay = 0.0f;
            }
        }

        if (timerPlayerDied > 0.0f)
        {
            timerPlayerDied -= Time.deltaTime;

            // Resetting to 0 means the failure call fires once per FncPlayerDied.
            if (timerPlayerDied <= 0.0f)
            {
                timerPlayerDied = 0.0f;

                FncMissionComplete(false, 0, 0);
            }
        }
    }

    public void _TestBtn()
    {
        print("Btn is pressed: ");
    }
}
