/*
 * Keeps shared names as string constants: two input axis names, then the names of UI panels,
 * buttons and text objects, grouped by the prefixes Pnl_, Btn_ and Txt_. Each value has to match
 * its object or input axis name exactly, because a lookup by name compares the text.
 */
using UnityEngine;

public class Names
{
    /// <summary>
    /// These two match Unity's default input axis names for horizontal and vertical movement.
    /// </summary>
    public const string Horizontal = "Horizontal";
    public const string Vertical = "Vertical";

    /// <summary>
    /// The constant names drop the underscore that the object names keep; for example, PnlMainMenu
    /// holds "Pnl_MainMenu".
    /// </summary>
    public const string PnlMainMenu = "Pnl_MainMenu";
    public const string PnlSelectLevel = "Pnl_SelectLevel";
    public const string PnlGamePlay = "Pnl_GamePlay";
    public const string PnlSettings = "Pnl_Settings";
    public const string PnlPause = "Pnl_Pause";
    public const string PnlQuit = "Pnl_Quit";
    public const string PnlSceneFader = "Pnl_SceneFader";
    public const string PnlAdLoading = "Pnl_AdLoading";
    public const string PnlMenuTop = "Pnl_MenuTop";
    public const string PnlMission = "Pnl_Mission";

    /// <summary>
    /// Button names for menus, settings, the sound and music toggles, the quit dialog and page
    /// navigation.
    /// </summary>
    public const string BtnMainMenu = "Btn_MainMenu";
    public const string BtnSelectLevel = "Btn_SelectLevel";
    public const string BtnGamePlay = "Btn_GamePlay";
    public const string BtnSceneNext = "Btn_SceneNext";
    public const string BtnScenePrev = "Btn_ScenePrev";
    public const string BtnStartGame = "Btn_StartGame";
    public const string BtnSettings = "Btn_Settings";
    public const string BtnPause = "Btn_Pause";
    public const string BtnResume = "Btn_Resume";
    public const string BtnQuit = "Btn_Quit";
    public const string BtnMoreGames = "Btn_MoreGames";
    public const string BtnRateUs = "Btn_RateUs";
    public const string BtnSoundOn = "Btn_SoundOn";
    public const string BtnSoundOff = "Btn_SoundOff";
    public const string BtnMusicOn = "Btn_MusicOn";
    public const string BtnMusicOff = "Btn_MusicOff";
    public const string BtnQuitYes = "Btn_QuitYes";
    public const string BtnQuitNo = "Btn_QuitNo";
    public const string BtnNext = "Btn_Next";
    public const string BtnPrev = "Btn_Prev";
    public const string BtnBack = "Btn_Back";

    /// <summary>
    /// Button names for the driving controls: accelerate, reverse, steer left and steer right.
    /// </summary>
    public const string BtnAccel = "Btn_Accel";
    public const string BtnReverse = "Btn_Reverse";
    public const string BtnSteerRight = "Btn_SteerRight";
    public const string BtnSteerLeft = "Btn_SteerLeft";

    /// <summary>
    /// Names of the text objects that show mission time and money values.
    /// </summary>
    public const string TxtMissionTime = "Txt_MissionTime";
    public const string TxtMoneyValue = "Txt_MoneyValue";
    public const string TxtTimeSavedValue = "Txt_TimeSavedValue";
    public const string TxtTotalRewardValue = "Txt_TotalRewardValue";
}
