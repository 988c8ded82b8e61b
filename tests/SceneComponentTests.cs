/*
 * Exercises scene components by building or starting a mission through the host helpers, feeding
 * clicks, keys and waits to the engine, then reading back object state. The level-map test builds
 * three level buttons by hand and checks their state images, interactivity, the map camera's glide
 * and the level selection. The enemy test holds and taps keys and reads one enemy's animator
 * parameters, its shown sound and the enemy counter. The gun test empties the first object pool
 * before firing.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Components of JOBS.md that need a mission scene around them (C7, C9's enemy keys, GunHandle),
/// called by the engine as Unity would, in the host's scenes.
/// </summary>
public class SceneComponentTests : HostTest
{
    /// <summary>
    /// Prefix for the PlayerPrefs keys the level map reads.
    /// </summary>
    const string Mission1 = "S3_JungleBase 2";

    [Fact]
    public void C7_UiLevelManagerShowsTheStatesGlidesTheMapCameraAndSelectsALevel()
    {
        GoToMission(1);
        // With one level unlocked, the asserts expect button 1 to be interactable and button 2
        // not.
        PlayerPrefs.SetInt(Mission1 + "TotalLevelsUnlocked", 1);
        PlayerPrefs.SetInt(Mission1 + "LevelId0", 1);
        GameObject map = Make("LevelMap", null);
        GameObject holder = Make("LevelButtons", map.transform);
        holder.SetActive(true);
        // Buttons sit at x = 0, 10, 20 and z = 0, 5, 10, so the camera's position tells which
        // button it was placed over.
        for (int i = 0; i < 3; i++)
        {
            GameObject btn = Make("Level " + i, holder.transform, typeof(Button));
            btn.transform.position = new Vector3(10f * i, 0f, 5f * i);
            for (int j = 0; j < 3; j++)
            {
                Make("State " + j, btn.transform, typeof(Image)).SetActive(true);
            }
            btn.SetActive(true);
        }
        // Added while the map is still inactive, so the holder is assigned before the component's
        // activation code runs.
        UiLevelManager manager = map.AddComponent<UiLevelManager>();
        manager.LevelButtonHolder = holder.transform;
        map.SetActive(true);
        Do("wait 0.1");

        Transform[] buttons = { holder.transform.GetChild(0), holder.transform.GetChild(1), holder.transform.GetChild(2) };
        Assert.True(buttons[0].GetChild(0).gameObject.activeSelf);
        Assert.True(buttons[1].GetChild(1).gameObject.activeSelf && buttons[1].GetComponent<Button>().interactable);
        Assert.True(buttons[2].GetChild(2).gameObject.activeSelf);
        Assert.False(buttons[2].GetComponent<Button>().interactable);
        // Camera sits over button 1 at (10, 0, 5), raised to a height of 60.
        Assert.Equal(new Vector3(10f, 60f, 5f), ScManager.Instance.RtsCamera.transform.position);

        // Raising the count to 2 retargets the camera at button 2 (x = 20). It is part-way after
        // 0.2 s and near 20 after 2 s, which shows a glide rather than a jump.
        PlayerPrefs.SetInt(Mission1 + "TotalLevelsUnlocked", 2);
        manager.FncMoveRtsCamera();
        Do("wait 0.2");
        Assert.InRange(ScManager.Instance.RtsCamera.transform.position.x, 11f, 18f);
        Do("wait 2");
        Assert.InRange(ScManager.Instance.RtsCamera.transform.position.x, 19.9f, 20f);

        manager.FncBtnPress(buttons[1].GetComponent<Button>());
        Do("wait 3");
        Assert.Equal(1, ScManager.Instance.SelectedLevelId);
        Assert.True(ScManager.Instance.IsMissionStarted);
    }

    [Fact]
    public void C9_EnemyAiKeysDriveEveryEnemysAnimator()
    {
        StartLevel(1, 1);
        Animator animator = Game.Find<Animator>("Enemy (1)");
        HashIds ids = ScManager.Instance.GetComponent<HashIds>();

        // C acts while held, so releasing it must clear crouching.
        Engine.SetInput("C", true);
        Do("wait 0.02");
        Assert.True(animator.GetBool(ids.BoolCrouching));
        Engine.SetInput("C", false);
        Do("wait 0.02");
        Assert.False(animator.GetBool(ids.BoolCrouching));

        Do("key F");
        Assert.True(animator.GetBool(ids.TgrShoot));
        Engine.SetInput("G", true);
        Do("wait 0.6");
        Assert.True(animator.GetBool(ids.BoolShooting));
        Assert.Contains("played=EnemyShotSound", Shows("Enemy (1)"));
        Engine.SetInput("G", false);
        Do("key R");
        Assert.False(animator.GetBool(ids.BoolShooting));

        Do("key P");
        Assert.False(animator.enabled);
        Do("key O");
        Assert.False(animator.gameObject.activeSelf);
        // Hiding the enemy leaves the counter at zero of one.
        Assert.Contains("text=\"0/1\"", Shows("Txt_CurEnemies"));
    }

    [Fact]
    public void GunHandleFiresNothingWhenThePoolIsEmpty()
    {
        StartLevel(1, 1);
        // With the pool empty and unable to grow, the asserts check that firing leaves time scale,
        // camera and enemy health unchanged.
        PoolingManager.Instance.ObjectsPool[0].PooledObjects.Clear();
        PoolingManager.Instance.ObjectsPool[0].CanGrow = false;

        Do("click Btn_Fire");
        Assert.Contains("timeScale 1,", Scene());
        Assert.Contains("camera=on", Shows("MainCamera"));
        Assert.Contains("health=100 ", Shows("Enemy (1)"));
    }
}
