/*
 * Stores tag names as constants, and each must match a tag defined in the project exactly, because
 * tag comparisons match the text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tags
{
    public const string GameController = "GameController";
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string Enemy = "Enemy";
    public const string GameBgMusic = "GameBgMusic";
    public const string Ground = "Ground";
    public const string FpsCamera = "FpsCamera";
    public const string RtsCamera = "RtsCamera";
    public const string IntroCamera = "IntroCamera";
    public const string PlayerDeadCamera = "PlayerDeadCamera";
    public const string BulletPlayer = "BulletPlayer";
    public const string BulletEnemy = "BulletEnemy";
    public const string BulletActionCamera = "BulletActionCamera";
    public const string CoverPoint = "CoverPoint";

    /// <summary>
    /// Unlike the other tags, this one marks a text object, as its Txt prefix shows.
    /// </summary>
    public const string TxtMoneyInBank = "TxtMoneyInBank";
}
