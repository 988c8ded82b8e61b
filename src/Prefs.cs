/*
 * Holds the key names for saved settings and progress, such as money, mission and level ids,
 * slider values and the rain toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prefs
{
    public const string FirstGameRun = "FirstGameRun";
    public const string MoneyInBank = "MoneyInBank";

    public const string CurrentMoney = "CurrentMoney";
    public const string MissionId = "MissionId";
    public const string LevelId = "LevelId";
    /// <summary>
    /// Test's zUpdate prefixes this key with the active scene name, so each scene keeps its own
    /// count.
    /// </summary>
    public const string TotalLevelsUnlocked = "TotalLevelsUnlocked";
    public const string SdrTouchPadSenitivityVal = "SdrTouchPadSenitivityVal";
    public const string SdrSfxVal = "SdrSfxVal";
    public const string SdrMusicVal = "SdrMusicVal";
    public const string SdrVignetteVal = "SdrVignetteVal";
    public const string SdrColorSatVal = "SdrColorSatVal";
    public const string TglRain = "TglRain";
}
