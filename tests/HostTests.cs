/*
 * End-to-end tests that drive the game through typed commands (wait, click, key, drag, slide,
 * toggle, show) and match substrings of the text the host prints for the scene and for objects.
 * Each test launches with its own prefs file. Restart appends saved values and relaunches, so
 * progress or money can be set without playing. Shown objects print as a name followed by fields
 * such as fill, alpha and interactable, with children on the indented lines below, which lets the
 * assertions check a button and its child icon together.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of JOBS.md played through the host (J1 to J8, J13 to J22), then the rules they rest on.
/// </summary>
public class HostTests : HostTest
{
    /// <summary>
    /// Both the name of mission 1's scene and the prefix of its saved keys; followed by
    /// TotalLevelsUnlocked it gives the saved count of unlocked levels.
    /// </summary>
    const string Mission1 = "S3_JungleBase 2";

    /// <summary>
    /// The splash panel is active at launch and inactive after 3.1 s; returning to the main menu
    /// from level select with Escape does not bring it back.
    /// </summary>
    [Fact]
    public void J1_SplashShowsOnTheFirstArrivalOnly()
    {
        Assert.DoesNotContain("inactive", Shows("Pnl_SplashScreen"));
        Do("wait 3.1");
        Assert.Contains("inactive", Shows("Pnl_SplashScreen"));

        Do("click Btn_SelectLevel", "wait 3", "key Escape", "wait 0.6");
        Assert.StartsWith("scene S1_MainMenu", Scene());
        Assert.Contains("inactive", Shows("Pnl_SplashScreen"));
    }

    /// <summary>
    /// With music saved at 0.6 and effects at 0.3, the menu music plays at volume 1 and a mission
    /// level plays it at 0.2. After the scene change only one object carries the music tag, and the
    /// Player's source uses the saved 0.3.
    /// </summary>
    [Fact]
    public void J2_OneMusicSourceLoudInMenusQuietInMissionsAndSourcesTakeTheSavedVolumes()
    {
        Restart("SdrSfxVal=0.3", "SdrMusicVal=0.6");
        // The trailing space in each expected volume prevents a prefix match, so "volume=0.2 "
        // cannot also match 0.25.
        Assert.Contains("volume=1 ", Shows("GameBgMusic"));
        GoToMission(1);
        Do("click Btn_Level (1)", "wait 5");

        Assert.Contains("volume=0.2 ", Shows("GameBgMusic"));
        Assert.Single(GameObject.FindGameObjectsWithTag(Tags.GameBgMusic));
        Assert.Contains("volume=0.3 ", Shows("Player"));
    }

    /// <summary>
    /// After 0.2 s the menu is still active, the fader image is full but partly transparent, and
    /// the progress bar has moved off zero; 0.5 s later level select is active. On the second visit
    /// an ad countdown starting at 1 appears first, the interstitial shows 2 s later while the menu
    /// is still active, and the load follows after 1.6 s.
    /// </summary>
    [Fact]
    public void J3_SelectLevelFadesAndLoadsThenShowsAReadyAdFirst()
    {
        Do("wait 3", "click Btn_SelectLevel", "wait 0.2");
        Assert.StartsWith("scene S1_MainMenu", Scene());
        // fill=1 with alpha=0.x means the fader covers the whole screen but is not yet opaque.
        Assert.Contains("Img_Fader fill=1 alpha=0.", Game.Run("show Pnl_SceneFader"));
        Assert.DoesNotContain("fill=0 ", Shows("Img_ProgressBar"));
        Do("wait 0.5");
        Assert.StartsWith("scene S2_SelectLevel", Scene());

        Do("wait 3", "key Escape", "wait 3", "click Btn_SelectLevel");
        Assert.Contains("Txt_AdTimer text=\"1\"", Game.Run("show Pnl_AdLoading"));
        Assert.Contains("Heyzap: interstitial shown", Do("wait 2"));
        Assert.StartsWith("scene S1_MainMenu", Scene());
        Do("wait 1.6");
        Assert.StartsWith("scene S2_SelectLevel", Scene());
    }

    /// <summary>
    /// With 10 levels of mission 1 saved, mission 1 shows a tick, mission 2 is open, mission 3
    /// stays locked and ignores clicks, and an open mission loads its scene.
    /// </summary>
    [Fact]
    public void J4_MissionButtonsFollowTheSavedCountsAndOpenOnesLoadTheirMission()
    {
        Restart(Mission1 + "TotalLevelsUnlocked=10");
        Do("wait 3", "click Btn_SelectLevel", "wait 3");
        string missions = Game.Run("show Pnl_SelectMission");
        Assert.Contains("Btn_Mission (1) fill=1 alpha=1 interactable=on\n    Img_Tick", missions);
        // The line after Btn_Mission (2) is the next button, not a child, so mission 2 has neither
        // a tick nor a lock.
        Assert.Contains("Btn_Mission (2) fill=1 alpha=1 interactable=on\n  Btn_Mission (3) fill=1 alpha=1 interactable=off\n    Img_Lock", missions);

        Assert.Contains("does not respond", Do("click Btn_Mission (3)", "wait 1"));
        Assert.StartsWith("scene S2_SelectLevel", Scene());
        Do("click Btn_Mission (2)", "wait 1");
        Assert.StartsWith("scene S4_Island 3", Scene());
    }

    /// <summary>
    /// With two levels unlocked, level 2 is ticked, level 3 is open and level 4 is locked. Level 3
    /// shows its intro text, puts the player at (400, 0, 0), shows 2/2 enemies, a timer in the
    /// fifty-second range and the saved 700, and its first enemy is Stationary and Casual.
    /// </summary>
    [Fact]
    public void J5_ALevelButtonStartsItsLevel()
    {
        Restart(Mission1 + "TotalLevelsUnlocked=2", "MoneyInBank=700");
        GoToMission(1);
        string buttons = Game.Run("show Pnl_LevelButtons");
        Assert.Contains("Btn_Level (2) fill=1 alpha=1 interactable=on\n    Img_Tick", buttons);
        Assert.Contains("Btn_Level (3) fill=1 alpha=1 interactable=on\n  Btn_Level (4) fill=1 alpha=1 interactable=off\n    Img_Lock", buttons);

        Assert.Contains("does not respond", Do("click Btn_Level (4)"));
        Do("click Btn_Level (3)", "wait 5");
        Assert.Contains(LevelDetails.Msn1_Lvl3, Shows("Txt_LevelIntro"));
        Assert.StartsWith("Player pos=(400, 0, 0)", Shows("Player"));
        Assert.Contains("text=\"2/2\"", Shows("Txt_CurEnemies"));
        Assert.Contains("text=\"00:5", Shows("Txt_MissionTime"));
        Assert.Contains("text=\"700\"", Shows("Txt_CurMoney"));
        Assert.Contains("type=Stationary state=Casual", Shows("Enemy (1)"));
    }

    /// <summary>
    /// At the default sensitivity a 100-unit drag turns 5°, or 0.05° per unit; a drag of 1000
    /// clamps yaw at 30 and pitch at 20. After sensitivity is set to 0.1, a −100 drag turns −10°,
    /// taking yaw from 30 to 20.
    /// </summary>
    [Fact]
    public void J6_DragsTurnThePlayerWithinTheLimitsScaledBySensitivity()
    {
        StartLevel(1, 1);
        Do("drag 100 0");
        Assert.Contains("rot=(0, 5, 0)", Shows("Player"));
        Do("drag 1000 -1000");
        Assert.Contains("rot=(0, 30, 0)", Shows("Player"));
        Assert.Contains("rot=(20, 30, 0)", Shows("CameraHolder"));

        Do("click Btn_Pause", "click Btn_Settings", "slide Sdr_SettingTouchPad 0.1", "click Btn_ApplySettings", "click Btn_Resume");
        Do("drag -100 0");
        Assert.Contains("rot=(0, 20, 0)", Shows("Player"));
    }

    /// <summary>
    /// Aiming shows the scope, sets the zoom slider to 6 and the field of view to 25; the slider at
    /// 30 gives 1, and leaving aim hides both and restores 60.
    /// </summary>
    [Fact]
    public void J7_AimShowsTheScopeAndTheSliderZooms()
    {
        StartLevel(1, 1);
        Do("click Btn_Aim");
        Assert.DoesNotContain("inactive", Shows("Img_SniperScope"));
        Assert.Contains("value=6", Shows("Sdr_Zoom"));
        Assert.Contains("fov=25", Shows("MainCamera"));
        Do("slide Sdr_Zoom 30");
        Assert.Contains("fov=1", Shows("MainCamera"));

        Do("click Btn_Aim");
        Assert.Contains("inactive", Shows("Img_SniperScope"));
        Assert.Contains("inactive", Shows("Sdr_Zoom"));
        Assert.Contains("fov=60", Shows("MainCamera"));
    }

    /// <summary>
    /// Aiming holds the breath and plays the inhale: a 100-unit drag turns 1.5° instead of 5, a
    /// factor of 0.3. After 2 s the exhale plays and the next 100 drag turns the full 5°, taking
    /// yaw from 1.5 to 6.5.
    /// </summary>
    [Fact]
    public void J8_HoldingBreathSlowsAimUntilExhaleAndRefillsAtHalfSpeed()
    {
        StartLevel(1, 1);
        Do("click Btn_Aim", "drag 100 0");
        Assert.Contains("played=InhaleSound", Shows("Player"));
        Assert.Contains("rot=(0, 1.5, 0)", Shows("Player"));
        Do("wait 2", "drag 100 0");
        Assert.Contains("played=ExhaleSound", Shows("Player"));
        Assert.Contains("rot=(0, 6.5, 0)", Shows("Player"));

        // From the exhale the breath refills at half speed: about 2 s give half, no inhale yet.
        Do("click Btn_Aim", "wait 1.8", "click Btn_Aim");
        Assert.Contains("played=ExhaleSound", Shows("Player"));
        // Another 2 s refills enough breath that aiming inhales again.
        Do("click Btn_Aim", "wait 2", "click Btn_Aim");
        Assert.Contains("played=InhaleSound", Shows("Player"));
    }

    /// <summary>
    /// Level 1 starts in the twenties of seconds and reads in the teens 10 s later; after 19 more
    /// the fail panel is showing and the pass panel is still hidden.
    /// </summary>
    [Fact]
    public void J13_TheMissionTimerCountsDownAndFailsAtZero()
    {
        StartLevel(1, 1);
        Assert.Contains("text=\"00:2", Shows("Txt_MissionTime"));
        Do("wait 10");
        Assert.Contains("text=\"00:1", Shows("Txt_MissionTime"));
        Do("wait 19");
        Assert.DoesNotContain("inactive", Shows("Pnl_MissionFail"));
        Assert.Contains("inactive", Shows("Pnl_MissionPass"));
    }

    /// <summary>
    /// Pausing sets timeScale to 0, shows the pause panel, turns the music off and keeps the timer
    /// text unchanged through 2 s of frames; Resume restores timeScale 1 and the music, and Escape
    /// during play pauses again.
    /// </summary>
    [Fact]
    public void J14_PauseStopsTimeAndAudioAndResumeRestartsThem()
    {
        StartLevel(1, 1);
        Do("click Btn_Pause");
        // The comma stops "timeScale 0" from matching a value such as 0.4.
        Assert.Contains("timeScale 0,", Scene());
        Assert.DoesNotContain("inactive", Shows("Pnl_Pause"));
        Assert.Contains("audio=off", Shows("GameBgMusic"));
        string time = Shows("Txt_MissionTime");
        Do("wait 2");
        Assert.Equal(time, Shows("Txt_MissionTime"));

        Do("click Btn_Resume");
        Assert.Contains("timeScale 1,", Scene());
        Assert.Contains("audio=on", Shows("GameBgMusic"));
        Do("key Escape");
        Assert.Contains("timeScale 0,", Scene());
    }

    /// <summary>
    /// Continue after passing level 1 returns to the map with the player hidden and level 2 open.
    /// From level 2, Pause then Back shows the level panel and the map camera.
    /// </summary>
    [Fact]
    public void J15_ContinueAndBackReturnToTheLevelMap()
    {
        StartLevel(1, 1);
        PassLevel();
        Do("click Btn_ContinueToLevelMap", "wait 3");
        Assert.Contains("inactive", Shows("Player"));
        Assert.Contains("Btn_Level (2) fill=1 alpha=1 interactable=on", Game.Run("show Pnl_LevelButtons"));

        Do("click Btn_Level (2)", "wait 5", "click Btn_Pause", "click Btn_BackToLevelMap", "wait 3");
        Assert.DoesNotContain("inactive", Shows("Pnl_SelectLevel"));
        Assert.DoesNotContain("inactive", Shows("RtsCamera"));
    }

    /// <summary>
    /// Next Level hides the result panel and leaves time running.
    /// </summary>
    [Fact]
    public void J15_NextLevelClosesTheMissionPanel()
    {
        StartLevel(1, 1);
        PassLevel();
        Do("click Btn_NextLevel");
        Assert.Contains("inactive", Shows("Pnl_Mission"));
        Assert.Contains("timeScale 1,", Scene());
    }

    /// <summary>
    /// With 9 levels unlocked, Back from level 10 leaves for the mission-select scene instead of
    /// the map.
    /// </summary>
    [Fact]
    public void J15_BackAfterTheLastLevelGoesToMissionSelect()
    {
        Restart(Mission1 + "TotalLevelsUnlocked=9");
        StartLevel(1, 10);
        Do("click Btn_Pause", "click Btn_BackToLevelMap", "wait 3");
        Assert.StartsWith("scene S2_SelectLevel", Scene());
    }

    /// <summary>
    /// Effects at 0.4 reach the gameplay canvas and AudioManager, music reaches 0.3, vignette alpha
    /// 0.8 and saturation 1.5, all without Apply, so the saved effects value stays 1. The effects
    /// source list must hold no duplicates after the slider has been moved both on the map and in
    /// the level.
    /// </summary>
    [Fact]
    public void J16_SettingsSlidersActAtOnce()
    {
        // Moved first on the level map, where fewer audio sources are active.
        GoToMission(1);
        Do("click Btn_Settings", "slide Sdr_SettingSfx 0.5", "click Btn_HidePnlSettings", "click Btn_Level (1)", "wait 5");
        Do("click Btn_Pause", "click Btn_Settings", "slide Sdr_SettingSfx 0.4", "slide Sdr_SettingMusic 0.3", "slide Sdr_SettingVignette 0.8", "slide Sdr_SettingColorSat 1.5");

        Assert.Contains("volume=0.4 ", Shows("Canvas_GamePlay"));
        Assert.Equal(0.4f, AudioManager.Instance.SfxVolume);
        Assert.Contains("volume=0.3 ", Shows("GameBgMusic"));
        Assert.Contains("alpha=0.8", Shows("RImg_Vignette"));
        Assert.Contains("saturation=1.5", Shows("MainCamera"));
        Assert.Equal(1f, PlayerPrefs.GetFloat(Prefs.SdrSfxVal));
        List<AudioSource> sources = ScManager.Instance.SfxAudioSources;
        // A set built from the list loses any source registered twice, so equal counts mean there
        // are none.
        Assert.Equal(sources.Count, new HashSet<AudioSource>(sources).Count);
    }

    /// <summary>
    /// With rain off, after 6 s the rain image is disabled and transparent with the default UV
    /// rect. With rain on, 7 s later it is visible and its audio plays thunder at volume 1. Turning
    /// rain off again disables the image and stops the audio at once.
    /// </summary>
    [Fact]
    public void J17_RainComesAndGoesAndStaysClearWhenOff()
    {
        StartLevel(1, 1);
        Do("wait 6");
        Assert.Contains("alpha=0 uv=(0, 0, 1, 1) image=off", Shows("Img_Rain"));

        Do("click Btn_Pause", "click Btn_Settings", "toggle Tgl_SettingRain", "click Btn_ApplySettings", "click Btn_Resume", "wait 7");
        string rain = Shows("Img_Rain");
        Assert.DoesNotContain("image=off", rain);
        Assert.DoesNotContain("alpha=0 ", rain);
        Assert.Contains(", 1, 1) audio=on volume=1 playing played=ThunderSound", rain);

        Do("click Btn_Pause", "click Btn_Settings", "toggle Tgl_SettingRain", "click Btn_ApplySettings", "click Btn_Resume");
        rain = Shows("Img_Rain");
        Assert.Contains("image=off", rain);
        Assert.DoesNotContain(" playing", rain);
    }

    /// <summary>
    /// Escape opens the quit prompt and pauses, and a second Escape closes it. Exit then No closes
    /// it and restores timeScale 1; Exit then Yes logs the quit call and sets Engine.QuitRequested.
    /// </summary>
    [Fact]
    public void J18_QuitPromptTogglesPausesAndQuits()
    {
        Do("key Escape");
        Assert.DoesNotContain("inactive", Shows("Pnl_Quit"));
        Assert.Contains("timeScale 0,", Scene());
        Do("key Escape");
        Assert.Contains("inactive", Shows("Pnl_Quit"));
        Do("click Btn_Exit", "click Btn_QuitNo");
        Assert.Contains("inactive", Shows("Pnl_Quit"));
        Assert.Contains("timeScale 1,", Scene());

        Assert.Contains("Application.Quit", Do("click Btn_Exit", "click Btn_QuitYes"));
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// Each link button opens its URL from ProductInfo. The first share press logs in and the
    /// second does not; two successful posts leave 200 in the bank.
    /// </summary>
    [Fact]
    public void J19_LinksOpenStorePagesAndFacebookSharesForCoins()
    {
        string output = Do("click Btn_MoreGames", "click Btn_RateUs", "click Btn_Advert (1)", "click Btn_Advert (2)");
        Assert.Contains("OpenURL: " + ProductInfo.LinkMoreGames, output);
        Assert.Contains("OpenURL: " + ProductInfo.LinkRateUs, output);
        Assert.Contains("OpenURL: " + ProductInfo.Advert1, output);
        Assert.Contains("OpenURL: " + ProductInfo.Advert2, output);

        int posts = 0;
        FacebookIntegration.Instance.PostSucceeded += (source, args) => posts++;
        Assert.Contains("Facebook: login", Do("click Btn_Facebook"));
        Assert.DoesNotContain("Facebook: login", Do("click Btn_Facebook"));
        Assert.Equal(200, PlayerPrefs.GetInt(Prefs.MoneyInBank));
        Assert.Equal(2, posts);
    }

    /// <summary>
    /// The launch output shows a top banner, and the mediation button opens the test suite. Going
    /// back from a level to the map shows the ad loading panel, and within 2.5 s one interstitial
    /// is shown and then another is fetched, in that order.
    /// </summary>
    [Fact]
    public void J20_BannerAtStartInterstitialsAtBreaksAndTheTestSuite()
    {
        Assert.Contains("Heyzap: banner shown at the top", StartOutput);
        Assert.Contains("mediation test suite opened", Do("click Btn_HeyzapMediation"));
        StartLevel(1, 1);
        Do("click Btn_Pause", "click Btn_BackToLevelMap");
        Assert.DoesNotContain("inactive", Shows("Pnl_AdLoading"));
        string output = Do("wait 2.5");
        Assert.Contains("Heyzap: interstitial shown\nHeyzap: interstitial fetched", output);
    }

    /// <summary>
    /// Btn_Scene1 loads mission 1's scene; two scroll-right clicks bring the scrollbar to 1 and one
    /// scroll-left to 0.5. From level select, Next loads mission 1 and Prev returns to the main
    /// menu.
    /// </summary>
    [Fact]
    public void J21_SceneButtonsLoadTheirScenesAndScrollButtonsMoveTheMap()
    {
        Do("wait 3", "click Btn_Scene1", "wait 3");
        Assert.StartsWith("scene " + Mission1, Scene());
        Do("click Btn_ScrollRight", "click Btn_ScrollRight");
        Assert.Contains("value=1", Shows("Scrollbar Horizontal"));
        Do("click Btn_ScrollLeft");
        Assert.Contains("value=0.5", Shows("Scrollbar Horizontal"));

        Do("click Btn_MainMenu", "wait 3", "click Btn_SelectLevel", "wait 3", "click Btn_SceneNext");
        Assert.StartsWith("scene " + Mission1, Scene());
        Do("wait 3", "click Btn_MainMenu", "wait 3", "click Btn_SelectLevel", "wait 4", "click Btn_ScenePrev");
        Assert.StartsWith("scene S1_MainMenu", Scene());
    }

    /// <summary>
    /// A registered head shot shows Img_HeadShot at alpha 1, hidden again by 2.5 s. The bank starts
    /// unset (read as 0): the first pass, with the head shot, leaves 300, and the replay's pass
    /// without one adds 200, for 500.
    /// </summary>
    [Fact]
    public void J22_AHeadShotShowsItsImageAndAddsItsReward()
    {
        StartLevel(1, 1);
        ScManager.Instance.FncRegisterEnemyHeadShot();
        Assert.Contains("alpha=1", Shows("Img_HeadShot"));
        Do("wait 2.5");
        Assert.Contains("inactive", Shows("Img_HeadShot"));

        PassLevel();
        Assert.Equal(300, PlayerPrefs.GetInt(Prefs.MoneyInBank));

        // A replay starts the head-shot count over.
        Do("click Btn_Replay", "wait 5");
        PassLevel();
        Assert.Equal(500, PlayerPrefs.GetInt(Prefs.MoneyInBank));
    }

    /// <summary>
    /// On a first launch only mission 1 is open and missions 2 and 3 are locked; with counts of 10,
    /// 12 and 10 saved, all three show ticks and no lock remains.
    /// </summary>
    [Fact]
    public void MissionButtonsAreLockedOpenOrTickedFromEachMissionsCount()
    {
        Do("wait 3", "click Btn_SelectLevel", "wait 3");
        string missions = Game.Run("show Pnl_SelectMission");
        Assert.Contains("Btn_Mission (1) fill=1 alpha=1 interactable=on\n  Btn_Mission (2) fill=1 alpha=1 interactable=off\n    Img_Lock", missions);
        Assert.Contains("Btn_Mission (3) fill=1 alpha=1 interactable=off\n    Img_Lock", missions);

        Restart(Mission1 + "TotalLevelsUnlocked=10", "S4_Island 3TotalLevelsUnlocked=12", "S5_DesertBase 2TotalLevelsUnlocked=10");
        Do("wait 3", "click Btn_SelectLevel", "wait 3");
        missions = Game.Run("show Pnl_SelectMission");
        Assert.DoesNotContain("Img_Lock", missions);
        Assert.Contains("(1) fill=1 alpha=1 interactable=on\n    Img_Tick", missions);
        Assert.Contains("(2) fill=1 alpha=1 interactable=on\n    Img_Tick", missions);
        Assert.Contains("(3) fill=1 alpha=1 interactable=on\n    Img_Tick", missions);
    }

    /// <summary>
    /// 125.7 s shows 02:05, 605 s shows 10:05 and 0.5 s shows 00:00, so partial seconds are
    /// dropped, not rounded; half a second later the fail panel is showing. A frame runs after each
    /// call before the text is read.
    /// </summary>
    [Fact]
    public void TheMissionTimerShowsMinutesAndSeconds()
    {
        StartLevel(1, 1);
        UiManager.Instance.FncMissionTime(125.7f, true);
        Engine.Frame(Game.FrameTime);
        Assert.Contains("text=\"02:05\"", Shows("Txt_MissionTime"));
        UiManager.Instance.FncMissionTime(605f, true);
        Engine.Frame(Game.FrameTime);
        Assert.Contains("text=\"10:05\"", Shows("Txt_MissionTime"));
        UiManager.Instance.FncMissionTime(0.5f, true);
        Engine.Frame(Game.FrameTime);
        Assert.Contains("text=\"00:00\"", Shows("Txt_MissionTime"));
        Do("wait 0.5");
        Assert.DoesNotContain("inactive", Shows("Pnl_MissionFail"));
    }

    /// <summary>
    /// Apply saves the values and closes the panel; Hide discards an unsaved change, leaving the
    /// saved 0.4; Reset closes the panel and shows the defaults but leaves the saved values. The
    /// next level uses the saved values: at sensitivity 0.15 a 100-unit drag turns 15°, with
    /// vignette 0.2, saturation 1.4 and effects 0.4, while the music there is 0.2.
    /// </summary>
    [Fact]
    public void J16_ApplySavesResetShowsDefaultsHideRevertsAndTheNextSceneTakesTheSaved()
    {
        Do("wait 3", "click Btn_Settings", "slide Sdr_SettingSfx 0.4", "toggle Tgl_SettingRain", "slide Sdr_SettingTouchPad 0.15", "slide Sdr_SettingVignette 0.2", "slide Sdr_SettingColorSat 1.4", "click Btn_ApplySettings");
        Assert.Contains("inactive", Shows("Pnl_Settings"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat(Prefs.SdrSfxVal));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.TglRain));

        Do("click Btn_Settings", "slide Sdr_SettingSfx 0.9", "click Btn_HidePnlSettings");
        Assert.Contains("value=0.4", Shows("Sdr_SettingSfx"));

        Do("click Btn_Settings", "click Btn_ResetSettings");
        Assert.Contains("inactive", Shows("Pnl_Settings"));
        Assert.Contains("value=1", Shows("Sdr_SettingSfx"));
        Assert.Contains("isOn=off", Shows("Tgl_SettingRain"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat(Prefs.SdrSfxVal));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.TglRain));

        StartLevel(1, 1);
        Do("drag 100 0");
        Assert.Contains("rot=(0, 15, 0)", Shows("Player"));
        Assert.Contains("alpha=0.2", Shows("RImg_Vignette"));
        Assert.Contains("saturation=1.4", Shows("MainCamera"));
        Assert.Contains("volume=0.4 ", Shows("Canvas_GamePlay"));
        Assert.Contains("volume=0.2 ", Shows("GameBgMusic"));
        Do("click Btn_Pause", "click Btn_Settings");
        Assert.Contains("value=0.15", Shows("Sdr_SettingTouchPad"));
        Assert.Contains("isOn=on", Shows("Tgl_SettingRain"));
    }

    /// <summary>
    /// The first launch writes the default settings, which show prints as key, type and value; the
    /// 0.05 sensitivity is what makes a 100-unit drag turn 5° in J6.
    /// </summary>
    [Fact]
    public void TheFirstLaunchSavesTheDefaultSettings()
    {
        Assert.Contains("isOn=off", Shows("Tgl_SettingRain"));
        string prefs = Game.Run("show Pnl_Settings");
        Assert.Contains("FirstGameRun int 1\nSdrColorSatVal float 1\nSdrMusicVal float 1\nSdrSfxVal float 1\nSdrTouchPadSenitivityVal float 0.05\nSdrVignetteVal float 0.5\nTglRain int 0\n", prefs);
    }
}
