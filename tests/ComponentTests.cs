/*
 * Unit tests that build each object inactive with Make, fill its script fields, activate it so its
 * startup code runs, then advance time with Run (0.02 s frames) or Press (one frame with a key
 * held, one with it released) and check the results. Every test starts from Engine.Reset through
 * the base class, so time scale, build scenes, input and singletons set by one test are not seen
 * by the next. MakePool and MakeTarget build the fixtures shared by the pooling and damage tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The components of JOBS.md (C1 to C10) and the rules they rest on, with the stand-in engine calling
/// them as Unity would.
/// </summary>
public class ComponentTests : EngineTest
{
    /// <summary>
    /// Two scaled timers are requested with the same 0.1 s delay; after 0.3 s (15 frames) only the
    /// second has fired, so a new request replaces the pending one instead of queuing beside it.
    /// </summary>
    [Fact]
    public void C1_TimerManagerRunsOnlyTheNewestCallback()
    {
        int first = 0;
        int second = 0;
        TimerManager.Instance.FncCustomScaledTimer(() => first++, 0.1f);
        TimerManager.Instance.FncCustomScaledTimer(() => second++, 0.1f);
        Run(0.3f);

        Assert.Equal(0, first);
        Assert.Equal(1, second);
    }

    /// <summary>
    /// With timeScale at 0 a scaled timer receives no scaled time, so 0.5 s of frames leave it
    /// unfired; the unscaled timer counts frame time regardless and fires within 0.2 s while
    /// timeScale is still 0.
    /// </summary>
    [Fact]
    public void C1_TimerManagerScaledTimerWaitsWhilePausedAndUnscaledDoesNot()
    {
        int calls = 0;
        // Set before the request, so the whole wait happens paused.
        Time.timeScale = 0f;
        TimerManager.Instance.FncCustomScaledTimer(() => calls++, 0.1f);
        Run(0.5f);
        Assert.Equal(0, calls);

        TimerManager.Instance.FncCustomUnScaledTimer(() => calls++, 0.1f);
        Run(0.2f);
        Assert.Equal(1, calls);
    }

    /// <summary>
    /// Entry 0 is Bullet with two copies and the given canGrow; entry 1 is EnemyBullet with one
    /// copy. Fields are set while the object is inactive, then a frame after activation lets the
    /// manager fill its lists before the caller reads them.
    /// </summary>
    static PoolingManager MakePool(bool canGrow)
    {
        GameObject go = Make("GameController", null, typeof(PoolingManager));
        PoolingManager pool = go.GetComponent<PoolingManager>();
        // Only entry 1 gets a ready empty list; entry 0's list is left for the manager, and the
        // test still expects a count of 2 there.
        pool.ObjectsPool = new[]
        {
            new PoolingManager.ObjectsToPool { ObjectToPool = Make("Bullet", null), PoolAmount = 2, CanGrow = canGrow },
            new PoolingManager.ObjectsToPool { ObjectToPool = Make("EnemyBullet", null), PoolAmount = 1, PooledObjects = new List<GameObject>() }
        };
        go.SetActive(true);
        Run(0.02f);
        return pool;
    }

    /// <summary>
    /// Entry 0 cannot grow: a returned copy is inactive, and once both copies are active the next
    /// request returns null, as does GetEnemyBullet, which draws on the same entry.
    /// </summary>
    [Fact]
    public void C2_PoolingManagerGivesFreeCopiesThenNullWhenItCannotGrow()
    {
        PoolingManager pool = MakePool(false);
        Assert.Equal(2, pool.ObjectsPool[0].PooledObjects.Count);
        Assert.Single(pool.ObjectsPool[1].PooledObjects);

        GameObject a = pool.FncGetPooledObject(0);
        Assert.Equal("Bullet(Clone)", a.name);
        Assert.False(a.activeSelf);
        // The copy is activated before asking again, so the second request must skip it and hand
        // out the other copy.
        a.SetActive(true);
        GameObject b = pool.FncGetPooledObject(0);
        Assert.NotSame(a, b);
        b.SetActive(true);

        // Both Bullet copies are active and growth is off, so there is no copy left to return.
        Assert.Null(pool.FncGetPooledObject(0));
        Assert.Null(pool.GetEnemyBullet());
    }

    /// <summary>
    /// With growth on, a destroyed copy's slot is refilled in place at index 0, and when all copies
    /// are active each request appends one: 2 copies all active, one request makes 3,
    /// GetEnemyBullet makes 4.
    /// </summary>
    [Fact]
    public void C2_PoolingManagerRefillsADestroyedSlotAndGrowsWhenAllowed()
    {
        PoolingManager pool = MakePool(true);
        GameObject a = pool.FncGetPooledObject(0);
        // Destroy completes at the end of the frame, so a frame runs before the slot is asked for
        // again.
        Object.Destroy(a);
        Run(0.02f);

        GameObject refill = pool.FncGetPooledObject(0);
        // A destroyed object reads false through its bool conversion; the refill is live and
        // occupies the same slot.
        Assert.False(a);
        Assert.True(refill);
        Assert.Same(refill, pool.ObjectsPool[0].PooledObjects[0]);

        // Activates the refill and the other copy so no free copy remains.
        foreach (GameObject go in pool.ObjectsPool[0].PooledObjects)
        {
            go.SetActive(true);
        }
        // No free copy, so this request grows the list from 2 to 3; activating the new copy forces
        // the next request to grow again.
        pool.FncGetPooledObject(0).SetActive(true);
        Assert.Equal(3, pool.ObjectsPool[0].PooledObjects.Count);

        // GetEnemyBullet searches and grows the first entry's list.
        Assert.NotNull(pool.GetEnemyBullet());
        Assert.Equal(4, pool.ObjectsPool[0].PooledObjects.Count);
    }

    /// <summary>
    /// After 4 s the opening fade is over and the fader image is disabled. A transition calls back
    /// while the image alpha is 1, then fades back, disables the image and hides the body holder.
    /// FncLoadScene("B") has not changed the scene after 0.2 s but has after a further 0.5 s.
    /// </summary>
    [Fact]
    public void C3_SceneFaderRunsTheCallbackWhileCoveredThenFadesBackAndLoadsScenes()
    {
        // Names the engine can load; FncLoadScene("B") needs B among them.
        Engine.BuildScenes = new[] { "A", "B" };
        GameObject panel = Make("Pnl_SceneFader", null);
        Image img = Make("Img_Fader", panel.transform, typeof(Image)).GetComponent<Image>();
        // Activated while its parent panel is still inactive, so it becomes active in the
        // hierarchy when the panel does.
        img.gameObject.SetActive(true);
        SceneFader fader = panel.AddComponent<SceneFader>();
        fader.SceneFaderBodyHolder = Make("Body", panel.transform);
        panel.SetActive(true);
        Run(4f);
        Assert.False(img.enabled);

        float alphaInCallback = 0f;
        // Records alpha at the moment the callback runs, which shows the callback happens while
        // the screen is fully covered.
        fader.FncStartScreenTransition(() => alphaInCallback = img.color.a, true);
        Run(3f);
        Assert.Equal(1f, alphaInCallback);
        Run(3f);
        Assert.False(img.enabled);
        Assert.False(fader.SceneFaderBodyHolder.activeSelf);

        fader.FncLoadScene("B");
        // Ten frames are still inside the fade, so the old scene remains active.
        Run(0.2f);
        Assert.NotEqual("B", SceneManager.GetActiveScene().name);
        Run(0.5f);
        Assert.Equal("B", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The fader child is inactive right after activation, active within 0.1 s of a transition, the
    /// callback runs once within the next 3 s, and after 3 more the child is inactive again with
    /// still only one call.
    /// </summary>
    [Fact]
    public void C3_ScreenTransitionerFadesToBlackRunsTheCallbackAndFadesBack()
    {
        // A separate active top-level image, created before the transitioner is activated.
        new GameObject("Img_LoadingScene").AddComponent<Image>();
        GameObject go = Make("Pnl_ScreenTransitioner", null, typeof(Image));
        Image img = Make("Img_Fader", go.transform, typeof(Image)).GetComponent<Image>();
        ScreenTransitioner transitioner = go.AddComponent<ScreenTransitioner>();
        go.SetActive(true);
        Assert.False(img.gameObject.activeSelf);

        int calls = 0;
        transitioner.FncStartScreenTransition(() => calls++, true);
        Run(0.1f);
        Assert.True(img.gameObject.activeSelf);
        Run(3f);
        Assert.Equal(1, calls);
        Run(3f);
        Assert.False(img.gameObject.activeSelf);
        Assert.Equal(1, calls);
    }

    /// <summary>
    /// After 0.5 s the alpha is between 0.05 and 1, so the fade is gradual; after 3 more seconds
    /// the object has deactivated itself, and reactivating sets alpha back to 1 during SetActive,
    /// before any frame runs.
    /// </summary>
    [Fact]
    public void C4_UiFaderFadesAndHidesThenStartsOverOnEnable()
    {
        GameObject go = Make("Img_HeadShot", null, typeof(Image), typeof(UiFader));
        go.SetActive(true);
        Run(0.5f);
        Image img = go.GetComponent<Image>();
        Assert.True(img.color.a < 1f && img.color.a > 0.05f);

        Run(3f);
        Assert.False(go.activeSelf);
        go.SetActive(true);
        Assert.Equal(1f, img.color.a);
    }

    /// <summary>
    /// The child Text starts blue at full alpha and, two frames after the parent activates, carries
    /// the parent's red at 0.5 alpha; with OnlyFollowAlpha set, a text reset to blue keeps its
    /// colour and takes only the 0.5 alpha.
    /// </summary>
    [Fact]
    public void C4_ColorFollowerCopiesItsParentsColourOrOnlyItsAlpha()
    {
        GameObject parent = Make("Parent", null, typeof(Image));
        parent.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.5f);
        GameObject child = Make("Child", parent.transform, typeof(Text), typeof(ColorFollower));
        // Active itself but inactive in the hierarchy until the parent is activated.
        child.SetActive(true);
        child.GetComponent<Text>().color = new Color(0f, 0f, 1f, 1f);
        parent.SetActive(true);
        // Two frames of 0.02 s.
        Run(0.04f);
        Assert.Equal(new Color(1f, 0f, 0f, 0.5f), child.GetComponent<Text>().color);

        child.GetComponent<Text>().color = new Color(0f, 0f, 1f, 1f);
        child.GetComponent<ColorFollower>().OnlyFollowAlpha = true;
        Run(0.04f);
        Assert.Equal(new Color(0f, 0f, 1f, 0.5f), child.GetComponent<Text>().color);
    }

    /// <summary>
    /// With the target at z = 50 and the camera starting at the origin, 5 s of frames bring the
    /// camera to about 10 behind (z ≈ 40) and 5 above (y ≈ 5), facing mostly along +z.
    /// </summary>
    [Fact]
    public void C5_SmoothFollowKeepsBehindAndAboveItsTarget()
    {
        // Only the camera is built inactive, so its Target can be assigned before it starts.
        GameObject target = new GameObject("Bullet");
        target.transform.position = new Vector3(0f, 0f, 50f);
        GameObject cam = Make("BulletActionCamera", null, typeof(SmoothFollowCSharp));
        cam.GetComponent<SmoothFollowCSharp>().Target = target.transform;
        cam.SetActive(true);
        Run(5f);

        Vector3 p = cam.transform.position;
        Assert.InRange(p.z, 39.9f, 40.1f);
        Assert.InRange(p.y, 4.9f, 5.1f);
        Assert.True(cam.transform.forward.z > 0.8f);
    }

    /// <summary>
    /// Activation sets timeScale to 0.4 immediately; FncTargetBullet hands the bullet to
    /// SmoothFollowCSharp.Target; deactivation restores timeScale 1. After a second on/off cycle
    /// fixedDeltaTime must read 0.02 again.
    /// </summary>
    [Fact]
    public void C5_BulletActionCameraSlowsTimeWhileOnAndRestoresIt()
    {
        GameObject cam = Make("BulletActionCamera", null, typeof(SmoothFollowCSharp), typeof(BulletActionCameraHandler));
        cam.SetActive(true);
        Assert.Equal(0.4f, Time.timeScale);

        Transform bullet = new GameObject("Bullet").transform;
        cam.GetComponent<BulletActionCameraHandler>().FncTargetBullet(bullet);
        Assert.Same(bullet, cam.GetComponent<SmoothFollowCSharp>().Target);

        cam.SetActive(false);
        Assert.Equal(1f, Time.timeScale);
        cam.SetActive(true);
        cam.SetActive(false);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    /// <summary>
    /// The third argument fits a step per second: holding Fire1 for 0.2 s gives Vertical about 3 ×
    /// 0.2 = 0.6, and Horizontal reaches its −1 target (5 × 0.2 = 1). Without Fire1 the axes stay
    /// 0, an axis that was never registered reads 0, and 1 s after release both are back at 0.
    /// </summary>
    [Fact]
    public void C6_TouchInputManagerEasesItsAxesWhileFire1IsHeld()
    {
        GameObject go = Make("TouchInput", null, typeof(TouchInputManager));
        go.SetActive(true);
        TouchInputManager input = go.GetComponent<TouchInputManager>();
        input.FncRace(true, 1f, 3f, Names.Vertical);
        input.FncSteerLeft(true, -1f, 5f, Names.Horizontal);
        Run(0.1f);
        Assert.Equal(0f, input.GetAxis(Names.Vertical));

        Engine.SetInput("Fire1", true);
        Run(0.2f);
        Assert.InRange(input.GetAxis(Names.Vertical), 0.5f, 0.61f);
        Assert.InRange(input.GetAxis(Names.Horizontal), -1f, -0.99f);
        Assert.Equal(0f, input.GetAxis("Jump"));

        Engine.SetInput("Fire1", false);
        Run(1f);
        Assert.Equal(0f, input.GetAxis(Names.Vertical));
        Assert.Equal(0f, input.GetAxis(Names.Horizontal));
    }

    /// <summary>
    /// Press gives one frame with Mouse0 down and one with it up; exactly one Bullet(Clone) must
    /// then exist, at the weapon's position.
    /// </summary>
    [Fact]
    public void C8_WeaponHandlerSpawnsABulletAtTheWeaponOnAClick()
    {
        GameObject weapon = Make("Weapon", null, typeof(WeaponHandler));
        weapon.transform.position = new Vector3(1f, 2f, 3f);
        weapon.GetComponent<WeaponHandler>().Bullet = Make("Bullet", null);
        weapon.SetActive(true);
        Press("Mouse0");

        GameObject copy = GameObject.Find("Bullet(Clone)");
        Assert.NotNull(copy);
        Assert.Equal(new Vector3(1f, 2f, 3f), copy.transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Bullet(Clone)");
    }

    /// <summary>
    /// C sets crouching, X clears it, F sets the shoot trigger, R clears shooting, P disables the
    /// Animator and O enables it again.
    /// </summary>
    [Fact]
    public void C9_TestKeysDriveTheAnimator()
    {
        GameObject go = Make("Soldier", null, typeof(Animator), typeof(HashIds), typeof(Test));
        go.SetActive(true);
        Animator animator = go.GetComponent<Animator>();
        HashIds ids = go.GetComponent<HashIds>();

        Press("C");
        Assert.True(animator.GetBool(ids.BoolCrouching));
        Press("X");
        Assert.False(animator.GetBool(ids.BoolCrouching));
        Press("F");
        Assert.True(animator.GetBool(ids.TgrShoot));
        Press("G");
        // Press has already run its release frame, so shooting reads false; holding G through a
        // frame sets it true.
        Assert.False(animator.GetBool(ids.BoolShooting));
        Engine.SetInput("G", true);
        Run(0.02f);
        Assert.True(animator.GetBool(ids.BoolShooting));
        Engine.SetInput("G", false);
        Press("R");
        Assert.False(animator.GetBool(ids.BoolShooting));
        Press("P");
        Assert.False(animator.enabled);
        Press("O");
        Assert.True(animator.enabled);
    }

    /// <summary>
    /// An inactive target at y = 5 with an audio source, capsule collider, one hurt clip and a
    /// ragdoll object; death is expected to produce a Ragdoll(Clone).
    /// </summary>
    static DamageHandler MakeTarget()
    {
        GameObject go = Make("Target", null, typeof(AudioSource), typeof(CapsuleCollider), typeof(DamageHandler));
        DamageHandler damage = go.GetComponent<DamageHandler>();
        damage.HurtSounds = new[] { new AudioClip("Hurt") };
        damage.RagdollDummy = Make("Ragdoll", null);
        // The ragdoll is active itself but sits under an inactive Prefabs object, so it is
        // inactive in the hierarchy.
        damage.RagdollDummy.transform.parent = Make("Prefabs", null).transform;
        damage.RagdollDummy.SetActive(true);
        go.transform.position = new Vector3(0f, 5f, 0f);
        go.SetActive(true);
        return damage;
    }

    /// <summary>
    /// After pressing O the target is inactive and a ragdoll copy exists.
    /// </summary>
    [Fact]
    public void C9_KeyOKillsAnObjectWithADamageHandler()
    {
        DamageHandler damage = MakeTarget();
        Press("O");

        Assert.False(damage.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Ragdoll(Clone)"));
    }

    /// <summary>
    /// Health starts at 100. Damage of 50 leaves 50 and plays the hurt clip; 80 more would reach
    /// −30 but stops at 0, sets IsDead, deactivates the target and places the ragdoll on the ground
    /// at y = 0.5, though the target stood at y = 5. Further damage leaves 0, the ragdoll is gone
    /// after 3.1 s, and FncRevive restores 100 and clears IsDead.
    /// </summary>
    [Fact]
    public void DamageHandlerTakesDamageDiesIntoARagdollOnTheGroundAndRevives()
    {
        GameObject ground = new GameObject("Ground");
        // A box 1 unit tall centred at the origin, so its top is at y = 0.5.
        ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        DamageHandler damage = MakeTarget();

        damage.FncApplyDamage(50f);
        Assert.Equal(50f, damage.CurrentHealth);
        Assert.Equal("Hurt", damage.GetComponent<AudioSource>().LastPlayed.name);
        Assert.True(damage.gameObject.activeSelf);

        damage.FncApplyDamage(80f);
        Assert.Equal(0f, damage.CurrentHealth);
        Assert.True(damage.IsDead);
        Assert.False(damage.gameObject.activeSelf);
        GameObject ragdoll = GameObject.Find("Ragdoll(Clone)");
        Assert.Equal(new Vector3(0f, 0.5f, 0f), ragdoll.transform.position);

        damage.FncApplyDamage(10f);
        Assert.Equal(0f, damage.CurrentHealth);
        // The destroyed ragdoll copy then reads false.
        Run(3.1f);
        Assert.False(ragdoll);

        damage.FncRevive();
        Assert.Equal(100f, damage.CurrentHealth);
        Assert.False(damage.IsDead);
    }

    /// <summary>
    /// Each call plays its clip on the object's AudioSource, which the test reads back through
    /// LastPlayed.
    /// </summary>
    [Fact]
    public void C10_PlayerHandlerPlaysInhaleAndExhale()
    {
        GameObject go = Make("Player", null, typeof(AudioSource), typeof(PlayerHandler));
        PlayerHandler handler = go.GetComponent<PlayerHandler>();
        handler.SoundInhale = new AudioClip("Inhale");
        handler.SoundExhale = new AudioClip("Exhale");
        go.SetActive(true);
        Run(0.02f);

        handler.FncInhale();
        Assert.Equal("Inhale", go.GetComponent<AudioSource>().LastPlayed.name);
        handler.FncExhale();
        Assert.Equal("Exhale", go.GetComponent<AudioSource>().LastPlayed.name);
    }

    /// <summary>
    /// No LevelHandler fields are set, yet after startup it holds the children named PlayerPos,
    /// IntroCameraPos and Enemies, and the player spot has turned off its Marker child.
    /// </summary>
    [Fact]
    public void C10_LevelHandlerFallsBackToItsChildrenAndThePlayerSpotHidesItsMarker()
    {
        GameObject level = Make("Level", null, typeof(LevelHandler));
        GameObject spot = Make("PlayerPos", level.transform, typeof(PlayerLevelPosHandler));
        Make("Marker", spot.transform).SetActive(true);
        spot.SetActive(true);
        // These two children stay inactive and are still expected to be picked up.
        Make("IntroCameraPos", level.transform);
        Make("Enemies", level.transform);
        level.SetActive(true);
        Run(0.02f);

        LevelHandler handler = level.GetComponent<LevelHandler>();
        Assert.Equal("PlayerPos", handler.PlayerPos.name);
        Assert.Equal("IntroCameraPos", handler.IntroCameraPos.name);
        Assert.Equal("Enemies", handler.Enemy.name);
        Assert.False(spot.transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// Added to an active object, so the ids are read right after AddComponent: BoolShooting is the
    /// Animator hash of "Shooting", two ids differ, and SateLocomotion is the full-path hash of the
    /// Locomotion state.
    /// </summary>
    [Fact]
    public void C10_HashIdsHashTheAnimatorNames()
    {
        HashIds ids = new GameObject("GameController").AddComponent<HashIds>();

        Assert.Equal(Animator.StringToHash("Shooting"), ids.BoolShooting);
        Assert.NotEqual(ids.BoolShooting, ids.BoolCrouching);
        Assert.NotEqual(0, ids.FltSpeed);
        Assert.Equal(Animator.StringToHash("Base Layer.Locomotion"), ids.SateLocomotion);
    }

    /// <summary>
    /// The private GetLevelIntros is called by reflection and fills IntroMission3 with ten entries.
    /// FncGetLevelIntro(3) returns a mission 2 text while Scene2 is active and a different text
    /// once MainMenu is active.
    /// </summary>
    [Fact]
    public void C10_LevelIntroFillsItsArraysFromTheMenuAndPicksBySceneName()
    {
        Engine.BuildScenes = new[] { Scenes.Scene2, Scenes.MainMenu };
        Engine.LoadNow(0);
        LevelIntro intro = new GameObject("Canvas_GamePlay").AddComponent<LevelIntro>();
        // Kept alive through LoadNow(1), so the same instance answers after the scene change.
        Object.DontDestroyOnLoad(intro);
        typeof(LevelIntro).GetMethod("GetLevelIntros", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(intro, null);
        Assert.Equal(10, intro.IntroMission3.Length);

        Assert.Equal(LevelDetails.Msn2_Lvl4, intro.FncGetLevelIntro(3));
        Engine.LoadNow(1);
        Assert.Equal("Kill the enemy shooter before you run out of time.", intro.FncGetLevelIntro(3));
    }

    /// <summary>
    /// An empty engine makes an instance named TimerManager. With two added before a frame, the
    /// first stays the instance and the second is destroyed. An instance added and read inside a
    /// sceneLoaded handler stays the instance after a frame.
    /// </summary>
    [Fact]
    public void C10_GenericSingletonFindsOrMakesTheOneAndDropsDuplicates()
    {
        Assert.Equal("TimerManager", TimerManager.Instance.name);

        Engine.Reset();
        TimerManager first = new GameObject("A").AddComponent<TimerManager>();
        TimerManager second = new GameObject("B").AddComponent<TimerManager>();
        Run(0.02f);
        Assert.Same(first, TimerManager.Instance);
        // The duplicate reads false because it was destroyed.
        Assert.False(second);

        // Read while its scene loads, before its Awake: the found one stays.
        Engine.Reset();
        TimerManager found = null;
        Engine.BuildScenes = new[] { Scenes.MainMenu };
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            new GameObject("Timer").AddComponent<TimerManager>();
            found = TimerManager.Instance;
        };
        Engine.LoadNow(0);
        Run(0.02f);
        Assert.True(found);
        Assert.Same(found, TimerManager.Instance);
    }

    /// <summary>
    /// Every scene load adds a new FacebookIntegration; after the second load and a frame, the
    /// first is still alive, still Instance, and the only one left.
    /// </summary>
    [Fact]
    public void C10_FacebookIntegrationKeepsOneInstanceAcrossScenes()
    {
        Engine.BuildScenes = new[] { Scenes.MainMenu, Scenes.SelectLevel };
        SceneManager.sceneLoaded += (scene, mode) => new GameObject("Facebook").AddComponent<FacebookIntegration>();
        Engine.LoadNow(0);
        // Read right after the first load, so this is the copy made in the first scene.
        FacebookIntegration first = FacebookIntegration.Instance;
        Engine.LoadNow(1);
        Run(0.02f);

        Assert.True(first);
        Assert.Same(first, FacebookIntegration.Instance);
        Assert.Single(Object.FindObjectsOfType<FacebookIntegration>());
    }

    /// <summary>
    /// Yaw limits count from the starting 90°. An aim of +100 clamps to +30, giving 120, and +50
    /// pitch clamps to 10, shown as 350. An aim of −40 then gives 80. At Holdbreath(0) a −10 aim
    /// turns only −3 (77), a factor of 0.3; at Holdbreath(0.5) a +10 aim turns +6.5 (83.5), a
    /// factor of 0.65.
    /// </summary>
    [Fact]
    public void FPSControllerClampsToTheLevelLimitsAndSlowsWhileBreathIsHeld()
    {
        GameObject player = Make("Player", null, typeof(FPSController));
        // The first child carries the pitch as its local x rotation.
        Make("CameraHolder", player.transform).SetActive(true);
        FPSController fps = player.GetComponent<FPSController>();
        fps.minimumX = -30f;
        fps.maximumX = 30f;
        fps.minimumY = -10f;
        fps.maximumY = 10f;
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        player.SetActive(true);

        fps.Aim(new Vector2(100f, 50f));
        Assert.InRange(player.transform.eulerAngles.y, 119.9f, 120.1f);
        Assert.InRange(player.transform.GetChild(0).localRotation.eulerAngles.x, 349.9f, 350.1f);

        fps.Aim(new Vector2(-40f, 0f));
        fps.Holdbreath(0f);
        fps.Aim(new Vector2(-10f, 0f));
        Assert.InRange(player.transform.eulerAngles.y, 76.9f, 77.1f);
        fps.Holdbreath(0.5f);
        fps.Aim(new Vector2(10f, 0f));
        Assert.InRange(player.transform.eulerAngles.y, 83.4f, 83.6f);
    }
}
