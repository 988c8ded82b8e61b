/*
 * Plays the game's combat through the host and checks the text it prints for scene objects. Each
 * test sets up a level with the HostTest helpers (Restart, which can take a saved value such as
 * TotalLevelsUnlocked=2, GoToMission and StartLevel). It feeds input as Do strings such as drag,
 * click, key and wait, then matches substrings of the object lines from Game.Run("show ..."),
 * Shows and Scene, such as health=, state= and timeScale. Some tests change a live component found
 * through Game.Find before choosing a level, and one reads the saved preferences file at prefsPath
 * to see what the game wrote.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The combat loop (J9 to J12 of JOBS.md) and the retry, played through the host.
/// </summary>
public class CombatTests : HostTest
{
    [Fact]
    public void J9_AShotFliesInSlowMotionMissesOrHitsAndKillsThenTheViewComesBack()
    {
        StartLevel(1, 1);
        Assert.Contains("sprite=MarkerCasual", Game.Run("show Enemy (1)"));

        // A miss ends on the boundary.
        Do("drag 300 0", "click Btn_Fire", "wait 2");
        Assert.EndsWith("timeScale 1, fixedDeltaTime 0.02", Scene());
        Assert.Contains("canvas=on", Shows("Canvas_GamePlay"));
        Assert.Contains("rot=(0, 15, 0) camera=on", Shows("MainCamera"));
        Assert.DoesNotContain("BulletPlayer(Clone) pos=", Game.Run("show"));
        Assert.Contains("health=100 ", Shows("Enemy (1)"));

        // Dragging back by 300 returns the aim to 0 degrees, so this shot hits.
        Do("drag -300 0", "click Btn_Fire");
        string flight = Game.Run("show");
        // Slow motion: the time scale drops from 1 to 0.4 while the bullet flies.
        Assert.Contains("timeScale 0.4,", flight);
        // The action camera starts beside the bullet, at its height, and rises behind it.
        Assert.True(PosOf(flight, "BulletActionCamera").y > 1.6f);
        Assert.Contains("camera=off", Shows("MainCamera"));
        Assert.Contains("canvas=off", Shows("Canvas_GamePlay"));
        Assert.Contains("BulletPlayer(Clone) pos=(0, 1.6, ", flight);
        Assert.Contains("state=Alert", Shows("Enemy (1)"));

        Do("wait 0.3");
        // One hit takes 50 of the 100 health, so the second shot below kills.
        Assert.Contains("health=50 ", Shows("Enemy (1)"));
        Assert.Contains("BlastEffect pos=(0, 1.6, 29.5)", Game.Run("show"));
        Assert.EndsWith("timeScale 1, fixedDeltaTime 0.02", Scene());
        Assert.Contains("camera=on", Shows("MainCamera"));
        Assert.Contains("camera=on", Shows("FpsCamera"));
        Assert.Contains("inactive", Shows("BulletActionCamera"));
        Assert.Contains("canvas=on", Shows("Canvas_GamePlay"));

        Do("click Btn_Fire", "wait 0.3");
        Assert.Contains("inactive", Shows("Enemy (1)"));
        Assert.Contains("Ragdoll_Enemy(Clone) pos=(0, -2, 30)", Game.Run("show"));
        Assert.Contains("text=\"0/1\"", Shows("Txt_CurEnemies"));
        Assert.EndsWith("timeScale 1, fixedDeltaTime 0.02", Scene());
        Assert.Contains("canvas=on", Shows("Canvas_GamePlay"));
    }

    [Fact]
    public void J10_ThreeSecondsAfterTheLastKillTheMissionPassesAndIsSaved()
    {
        StartLevel(1, 1);
        // Two shots a second apart kill the only enemy; the waits that follow check that the
        // mission panel is gone before the pass panel appears.
        Do("click Btn_Fire", "wait 1", "click Btn_Fire", "wait 2.5");
        Assert.Contains("inactive", Shows("Pnl_Mission"));
        Do("wait 0.6");
        Assert.DoesNotContain("inactive", Shows("Pnl_MissionPass"));
        Assert.Contains("text=\"200\"", Shows("Txt_MoneyInBank"));

        string saved = File.ReadAllText(prefsPath);
        // The prefs file holds one entry per line as key, tab, type, tab, value; level keys start
        // with the scene name S3_JungleBase 2.
        Assert.Contains("MoneyInBank\tint\t200", saved);
        Assert.Contains("S3_JungleBase 2LevelId0\tint\t1", saved);
        Assert.Contains("S3_JungleBase 2TotalLevelsUnlocked\tint\t1", saved);
    }

    [Fact]
    public void J11_AnEnemyThatSeesThePlayerTurnsAlertAndShoots()
    {
        // Unlocks two levels so Level (2) can be chosen.
        Restart("S3_JungleBase 2TotalLevelsUnlocked=2");
        GoToMission(1);
        // This enemy moves with a CharacterController instead of a Rigidbody.
        GameObject enemy = Game.Find<LevelHandler>("Level (2)", true).Enemy.GetChild(0).gameObject;
        Object.Destroy(enemy.GetComponent<Rigidbody>());
        enemy.AddComponent<CharacterController>();
        Do("wait 0.02", "click Btn_Level (2)", "wait 5");
        string level = Game.Run("show Level (2)");
        // rot=(0, 180, 0) turns the enemy's forward to -z, toward the player at x 200, z 0, where
        // J12's player ragdoll appears in the same level.
        Assert.Contains("Enemy (1) pos=(200, 0, 30) rot=(0, 180, 0) audio=on volume=1 played=EnemyShotSound health=100 type=Stationary state=Alert", level);
        Assert.Contains("sprite=MarkerAlert", level);
        Assert.Contains("MuzzleFlash", level);
        Assert.Contains("played=PlayerHurtSound", Shows("Player"));

        // A walking enemy alerted by a shot stops where it sees the player and shoots too.
        Restart();
        StartLevel(1, 3);
        Do("click Btn_Fire", "wait 6");
        Assert.Contains("played=EnemyShotSound health=100 type=Stationary state=Alert", Shows("Enemy (2)"));

        // Once the first enemy is shot, the other takes cover at a random point of its own.
        Restart("S3_JungleBase 2TotalLevelsUnlocked=6");
        StartLevel(1, 7);
        Do("click Btn_Fire", "wait 1", "click Btn_Fire", "wait 21");
        Vector3 at = PosOf(Game.Run("show Level (7)"), "Enemy (2)");
        // Either of two cover points may be drawn, so both are accepted within 2 units, and the
        // message shows where the enemy stood.
        Assert.True((at - new Vector3(1225f, 0f, 50f)).magnitude < 2f || (at - new Vector3(1215f, 0f, 55f)).magnitude < 2f, at.ToString());

        // A walking enemy runs to the cover point it drew and stays.
        Restart("S3_JungleBase 2TotalLevelsUnlocked=6");
        GoToMission(1);
        Game.Find<LevelHandler>("Level (6)", true).Enemy.GetChild(1).GetComponent<EnemyAi>().EnumTakingCoverMethod = EnemyAi.TakingCoverMethods.RandomCoverPoint;
        Do("click Btn_Level (6)", "wait 5", "click Btn_Fire", "wait 1", "click Btn_Fire", "wait 10");
        // Split keeps the text after the first Enemy (2), so the check skips the first enemy's
        // line.
        Assert.Contains("type=Stationary state=Alert", Game.Run("show Level (6)").Split("Enemy (2)")[1]);
    }

    [Fact]
    public void J12_EnemyBulletsHurtThePlayerUntilDeathThenTheMissionFails()
    {
        Restart("S3_JungleBase 2TotalLevelsUnlocked=1");
        StartLevel(1, 2);
        Assert.DoesNotContain("fill=1 ", Shows("Img_FgPlayerHealth"));
        Assert.Contains("Img_PlayerHurt (1) fill=1 alpha=", Game.Run("show PlayerHurtEffectsHolder"));

        WaitUntil(() => Shows("Player").Contains("inactive"));
        Assert.Contains("Ragdoll_Player(Clone) pos=(200, -2, 0)", Game.Run("show"));
        Assert.Contains("inactive", Shows("Pnl_GamePlay"));
        // The camera's line is kept so that, after the wait, a change in it shows the dead camera
        // has moved.
        string camera = Shows("PlayerDeadCamera");
        Do("wait 0.5");
        Assert.DoesNotContain("inactive", Shows("PlayerDeadCamera"));
        Assert.NotEqual(camera, Shows("PlayerDeadCamera"));

        Do("wait 2");
        Assert.Contains("inactive", Shows("Pnl_Mission"));
        Do("wait 0.7");
        Assert.DoesNotContain("inactive", Shows("Pnl_MissionFail"));
    }

    [Fact]
    public void J15_ReplayBringsTheEnemiesBackAliveAtTheirSpotsAndTheAimToTheLevelsSpot()
    {
        Restart("S3_JungleBase 2TotalLevelsUnlocked=2");
        StartLevel(1, 3);
        Do("wait 2");
        // Two seconds in, the walking enemy has left the spot where the replay must put it back.
        Assert.DoesNotContain("pos=(420, 0, 60)", Shows("Enemy (2)"));
        Do("click Btn_Fire", "wait 1");
        Assert.Contains("type=Stationary state=Alert", Shows("Enemy (2)"));

        // O, the debug key, kills every object with a DamageHandler, the walking enemy among them.
        Do("key O", "wait 3.5");
        Assert.Contains("inactive", Shows("Enemy (2)"));
        Do("click Btn_Replay");
        WaitUntil(() => !Shows("Enemy (2)").Contains("inactive"));
        string level = Game.Run("show Level (3)");
        Assert.Contains("Enemy (1) pos=(400, 0, 30) ", level);
        Assert.Contains("Enemy (2) pos=(420, 0, 60) ", level);
        // The walking enemy is back on patrol, no longer the stationary alerted one seen above.
        Assert.Contains("type=Patrol state=Casual", level);
        Assert.DoesNotContain("health=0", level);
        Assert.Contains("text=\"2/2\"", Shows("Txt_CurEnemies"));

        // A replay while the player stays active starts the aim from the level's spot too.
        Do("wait 3", "drag 300 100", "click Btn_Pause", "click Btn_Replay", "wait 5");
        Assert.Contains("rot=(0, 0, 0)", Shows("Player"));
        Assert.Contains("rot=(0, 0, 0)", Shows("CameraHolder"));
        // Drag turns the aim by 1 degree per 20 units: 20 gives 1 degree, while 2000, worth 100,
        // stops at 30.
        Do("drag 20 0");
        Assert.Contains("rot=(0, 1, 0)", Shows("Player"));
        Do("drag 2000 0");
        Assert.Contains("rot=(0, 30, 0)", Shows("Player"));
    }
}
