/*
 * Lists scene names as constants: two menu scenes, then three gameplay scenes.
 */
using UnityEngine;

public class Scenes
{
    public const string MainMenu = "S1_MainMenu";
    public const string SelectLevel = "S2_SelectLevel";

    public const string Scene1 = "S3_JungleBase 2";
    public const string Scene2 = "S4_Island 3";
    public const string Scene3 = "S5_DesertBase 2";
}
