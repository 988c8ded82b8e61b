/*
 * Builds, on each scene load, the objects and field values the scene's scripts expect. Build makes
 * a fresh builder per scene and runs BuildCanvas first, which stores the canvas's UiManager in ui;
 * button and slider listeners read that field when they fire. For build index 2 and up,
 * BuildMission adds the game controller with its bullet pools, the cameras, the player, ten levels
 * with enemies and the world bounds. It sets enemyBullet and enemyRagdoll before BuildLevel and
 * Enemy hand them to each enemy. Make underlies every object and gives each AudioSource a clip
 * named after its object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    /// <summary>
    /// Makes, when a scene loads, the objects its scripts look up, as the scene file would hold them,
    /// with the fields an inspector would set. Art and sounds are blank placeholders named after what
    /// they stand for.
    /// </summary>
    public class SceneBuilder
    {
        // The second enemy of each level (none in the first two): every enemy type comes up, Patrol
        // and Hybrid follow routes, and levels 6 and 7 take cover.
        static readonly EnemyAi.EnemyTypes?[] SecondEnemies =
        {
            null, null, EnemyAi.EnemyTypes.Patrol, EnemyAi.EnemyTypes.Hybrid, EnemyAi.EnemyTypes.RandomPatrol,
            EnemyAi.EnemyTypes.Patrol, EnemyAi.EnemyTypes.Stationary, EnemyAi.EnemyTypes.Patrol, EnemyAi.EnemyTypes.Hybrid, EnemyAi.EnemyTypes.RandomPatrol
        };

        /// <summary>
        /// Set in BuildCanvas. The listener lambdas read it when a click or slider change happens,
        /// so they all reach the canvas's UiManager.
        /// </summary>
        UiManager ui;
        /// <summary>
        /// Set in BuildMission before any level is built. Enemy gives this same object to every
        /// EnemyAi, and it is also the prefab of the enemy bullet pool.
        /// </summary>
        GameObject enemyBullet;
        /// <summary>
        /// One shared ragdoll object, used as RagdollDummy by every enemy.
        /// </summary>
        GameObject enemyRagdoll;

        /// <summary>
        /// Runs for every loaded scene, the main menu and level select included, so the canvas and
        /// the objects made at the end exist everywhere. With the build list set in Game.Start,
        /// indices 2 to 4 are the three mission scenes.
        /// </summary>
        public static void Build(Scene scene, LoadSceneMode mode)
        {
            SceneBuilder builder = new SceneBuilder();
            bool isMission = scene.buildIndex >= 2;
            // The canvas comes first, so UiManager applies the saved settings in its Awake while
            // the player's cameras are still active, before ScManager's Awake hides the player.
            builder.BuildCanvas(isMission);
            if (isMission)
            {
                builder.BuildMission();
            }
            // Tagged so scripts can find the music object by tag.
            Make("GameBgMusic", null, typeof(AudioSource), typeof(AudioSourceHandler), typeof(GameAudioHandler)).tag = Tags.GameBgMusic;
            FacebookIntegration facebook = Make("FacebookIntegration", null, typeof(FacebookIntegration)).GetComponent<FacebookIntegration>();
            facebook.coinData = Prefs.MoneyInBank;
            facebook.coinReward = 100;
            facebook.rateUsLink = ProductInfo.LinkRateUs;
            Make("GoogleAnalytics", null, typeof(GoogleAnalyticsV3));
            Make("AudioManager", null, typeof(AudioManager));
        }

        static GameObject Make(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent != null)
            {
                // SetParent with false keeps the new object's local values, so positions given
                // later are relative to the parent.
                go.transform.SetParent(parent, false);
            }
            // Every AudioSource gets a clip named after the object: GameBgMusic gets
            // GameBgMusicSound.
            foreach (AudioSource audio in go.GetComponents<AudioSource>())
            {
                audio.clip = new AudioClip(name + "Sound");
            }
            return go;
        }

        static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
        {
            GameObject go = Make(name, parent, components);
            // Set after parenting, so the position is local to the parent.
            go.transform.localPosition = localPosition;
            return go;
        }

        static GameObject Ui(string name, Transform parent, params Type[] components)
        {
            List<Type> types = new List<Type>(components);
            // Puts RectTransform first, so every UI object carries one; Game.Describe relies on it
            // to leave out UI positions.
            types.Insert(0, typeof(RectTransform));
            return Make(name, parent, types.ToArray());
        }

        void Buttons(Transform parent, params string[] names)
        {
            foreach (string name in names)
            {
                Button btn = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
                // The handler receives the button itself. btn is declared inside the loop, so each
                // listener keeps its own button even when names repeat across panels.
                btn.onClick.AddListener(() => ui.FncBtnPress(btn));
            }
        }

        /// <summary>
        /// A mission or level button, with the lock and tick images that UiManager looks up.
        /// </summary>
        Button LockTickButton(string name, Transform parent)
        {
            Button btn = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            // Lock and tick images are children of the button, each with an Image.
            Ui("Img_Lock", btn.transform, typeof(Image));
            Ui("Img_Tick", btn.transform, typeof(Image));
            return btn;
        }

        void Slider(string name, Transform parent, float min, float max, float value)
        {
            Slider sdr = Ui(name, parent, typeof(Slider)).GetComponent<Slider>();
            // Range is set before value, so the start value is not clamped to the default range:
            // Sdr_Zoom's 6 stays 6 instead of being held under the old maximum.
            sdr.minValue = min;
            sdr.maxValue = max;
            sdr.value = value;
            // Added after the start value is set, so building the slider does not call
            // FncSliderInput. The handler gets the slider, not the new value.
            sdr.onValueChanged.AddListener(v => ui.FncSliderInput(sdr));
        }

        static void Texts<T>(Transform parent, params string[] names) where T : Component
        {
            foreach (string name in names)
            {
                Ui(name, parent, typeof(T));
            }
        }

        static void MoneyText(Transform parent)
        {
            // Several panels get one of these, all with the same name and tag.
            Ui("Txt_MoneyInBank", parent, typeof(TMP_Text)).tag = Tags.TxtMoneyInBank;
        }

        /// <summary>
        /// Runs a script's inspector menu item, as the editor does.
        /// </summary>
        static void RunContextMenu(MonoBehaviour script, string item)
        {
            // Looks at public and non-public instance methods and invokes, with no arguments, each
            // one whose ContextMenu item matches. If none matches, nothing runs.
            foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ContextMenu menu = m.GetCustomAttribute<ContextMenu>();
                if (menu != null && menu.MenuItem == item)
                {
                    m.Invoke(script, null);
                }
            }
        }

        void BuildCanvas(bool isMission)
        {
            // One canvas carries the audio, LevelIntro and UiManager. Every panel below is built
            // under Panels in this order.
            GameObject canvas = Ui("Canvas_GamePlay", null, typeof(Canvas), typeof(AudioSource), typeof(LevelIntro), typeof(UiManager));
            ui = canvas.GetComponent<UiManager>();
            // Runs LevelIntro's menu item at once, as if chosen in the inspector, before any panel
            // exists.
            RunContextMenu(canvas.GetComponent<LevelIntro>(), "Get Level Intros");
            Transform panels = Ui("Panels", canvas.transform).transform;

            SceneFader fader = Ui("Pnl_SceneFader", panels, typeof(SceneFader)).GetComponent<SceneFader>();
            Ui("Img_Fader", fader.transform, typeof(Image));
            // The progress bar is a child of the fader body, which the fader holds as a
            // GameObject.
            fader.SceneFaderBodyHolder = Ui("SceneFaderBody", fader.transform);
            fader.ImgProgressBar = Ui("Img_ProgressBar", fader.SceneFaderBodyHolder.transform, typeof(Image)).GetComponent<Image>();

            Ui("Pnl_SplashScreen", panels, typeof(Image), typeof(SplashScreen));

            Transform menu = Ui("Pnl_MainMenu", panels).transform;
            Buttons(menu, "Btn_SelectLevel", "Btn_Scene1", "Btn_Settings", "Btn_Exit", "Btn_MoreGames", "Btn_RateUs", "Btn_Advert (1)", "Btn_Advert (2)", "Btn_Facebook", "Btn_HeyzapMediation");
            MoneyText(menu);

            Transform missions = Ui("Pnl_SelectMission", panels).transform;
            // btn is declared inside the loop, so each mission listener passes its own button.
            for (int i = 1; i <= 3; i++)
            {
                Button btn = LockTickButton("Btn_Mission (" + i + ")", missions);
                btn.onClick.AddListener(() => ui.FncBtnPress(btn));
            }
            Buttons(missions, "Btn_MainMenu", "Btn_SceneNext", "Btn_ScenePrev");

            Transform map = Ui("Pnl_SelectLevel", panels).transform;
            Transform levelButtons = Ui("Pnl_LevelButtons", map).transform;
            for (int i = 1; i <= 10; i++)
            {
                Button btn = LockTickButton("Btn_Level (" + i + ")", levelButtons);
                // Level buttons send their transform to FncLevelBtnPress instead of sending the
                // button to FncBtnPress.
                btn.onClick.AddListener(() => ui.FncLevelBtnPress(btn.transform));
            }
            MoneyText(Ui("Pnl_MissionMapTopBar", map).transform);
            Buttons(map, "Btn_MainMenu", "Btn_Settings", "Btn_ScrollLeft", "Btn_ScrollRight");
            Ui("Scrollbar Horizontal", map, typeof(Scrollbar));

            Transform intro = Ui("Pnl_LevelIntro", panels).transform;
            Texts<Text>(intro, "Txt_LevelIntro");
            Buttons(intro, "Btn_PlayLevel");

            Transform hud = Ui("Pnl_GamePlay", panels).transform;
            // Game.Drag finds this as the first active TouchPad.
            Ui("TouchPad", hud, typeof(Image), typeof(TouchPad));
            Ui("Img_SniperScope", hud, typeof(Image));
            // The zoom slider runs from 6 to 30 and starts at its minimum.
            Slider("Sdr_Zoom", hud, 6f, 30f, 6f);
            // The vignette starts black at half alpha.
            Ui("RImg_Vignette", hud, typeof(RawImage)).GetComponent<RawImage>().color = new Color(0f, 0f, 0f, 0.5f);
            Ui("Img_FgPlayerHealth", hud, typeof(Image));
            Ui("Img_HeadShot", hud, typeof(Image), typeof(UiFader));
            Transform hurt = Ui("PlayerHurtEffectsHolder", hud).transform;
            for (int i = 1; i <= 3; i++)
            {
                // Three red hurt images, each made inactive at build.
                GameObject img = Ui("Img_PlayerHurt (" + i + ")", hurt, typeof(Image), typeof(UiFader));
                img.GetComponent<Image>().color = Color.red;
                img.SetActive(false);
            }
            Texts<TMP_Text>(hud, "Txt_MissionTime", "Txt_CurEnemies", "Txt_CurMoney");
            Buttons(hud, "Btn_Fire", "Btn_Aim", "Btn_Pause");
            if (isMission)
            {
                // Rain exists only in mission scenes. Its thunder clip is set here, while Make
                // names the AudioSource's own clip Img_RainSound.
                ImgRainEffect rain = Ui("Img_Rain", hud, typeof(RawImage), typeof(AudioSource), typeof(ImgRainEffect)).GetComponent<ImgRainEffect>();
                rain.SoundThunder = new AudioClip("ThunderSound");
                rain.RainStopTimeRange = new Vector2(3f, 5f);
                rain.RainfallTimeRange = new Vector2(5f, 8f);
                rain.ThunderTimeGap = new Vector2(1f, 2f);
            }

            Transform settings = Ui("Pnl_Settings", panels).transform;
            // Start values: touch pad 0.05 in 0.01 to 0.2, colour saturation 1 in 0 to 2, and the
            // rest inside 0 to 1.
            Slider("Sdr_SettingTouchPad", settings, 0.01f, 0.2f, 0.05f);
            Slider("Sdr_SettingSfx", settings, 0f, 1f, 1f);
            Slider("Sdr_SettingMusic", settings, 0f, 1f, 1f);
            Slider("Sdr_SettingVignette", settings, 0f, 1f, 0.5f);
            Slider("Sdr_SettingColorSat", settings, 0f, 2f, 1f);
            // No listener is attached to this toggle here, and it starts off. Game's toggle
            // command flips it.
            Ui("Tgl_SettingRain", settings, typeof(Toggle)).GetComponent<Toggle>().isOn = false;
            Buttons(settings, "Btn_ApplySettings", "Btn_ResetSettings", "Btn_HidePnlSettings");

            // Btn_Replay, Btn_Settings and Btn_BackToLevelMap recur on several panels and all go
            // to FncBtnPress, so Game.Find clicks the first active one.
            Buttons(Ui("Pnl_Pause", panels).transform, "Btn_Resume", "Btn_Replay", "Btn_BackToLevelMap", "Btn_Settings");
            Transform mission = Ui("Pnl_Mission", panels).transform;
            Transform pass = Ui("Pnl_MissionPass", mission).transform;
            Buttons(pass, "Btn_ContinueToLevelMap", "Btn_NextLevel", "Btn_Replay");
            MoneyText(pass);
            Buttons(Ui("Pnl_MissionFail", mission).transform, "Btn_Replay", "Btn_BackToLevelMap");
            Buttons(Ui("Pnl_Quit", panels).transform, "Btn_QuitYes", "Btn_QuitNo");
            GameObject adLoading = Ui("Pnl_AdLoading", panels, typeof(AdLoadPnlHandler));
            // The ad timer text is a child of its panel and is handed to the panel's handler.
            adLoading.GetComponent<AdLoadPnlHandler>().TxtAdTimer = Ui("Txt_AdTimer", adLoading.transform, typeof(Text)).GetComponent<Text>();
        }

        static GameObject MakeCamera(string tag, Vector3 position, params Type[] components)
        {
            List<Type> types = new List<Type>(components);
            // Camera comes first in each camera's component list.
            types.Insert(0, typeof(Camera));
            GameObject cam = Make(tag, null, position, types.ToArray());
            // Name and tag are the same string.
            cam.tag = tag;
            return cam;
        }

        static GameObject Bullet(string tag, Transform holder, float damage)
        {
            GameObject bullet = Make(tag, holder, typeof(Rigidbody), typeof(AudioSource), typeof(BulletHandler));
            bullet.tag = tag;
            // Only BulletPlayer gets the player bullet layer; any other tag gets the enemy bullet
            // layer.
            bullet.layer = LayerMask.NameToLayer(tag == Tags.BulletPlayer ? Layers.PlayerBullet : Layers.EnemyBullet);
            BulletHandler handler = bullet.GetComponent<BulletHandler>();
            handler.BulletDamage = damage;
            handler.BulletFireSound = new AudioClip(tag + "FireSound");
            // The blast effect is a child of the bullet and starts inactive. The bullet is
            // switched off as well, so copies start hidden.
            handler.BlastEffect = Make("BlastEffect", bullet.transform);
            handler.BlastEffect.SetActive(false);
            bullet.SetActive(false);
            return bullet;
        }

        void BuildMission()
        {
            // Tagged GameController so scripts can find it by tag.
            GameObject controller = Make("GameController", null, typeof(ScManager), typeof(HashIds), typeof(PoolingManager));
            controller.tag = Tags.GameController;

            // Prefabs are kept under an inactive holder; copies take each prefab's own active state.
            Transform prefabs = Make("Prefabs", null).transform;
            prefabs.gameObject.SetActive(false);
            // Made before the levels because Enemy copies this reference into every enemy.
            enemyBullet = Bullet(Tags.BulletEnemy, prefabs, 25f);
            enemyRagdoll = Make("Ragdoll_Enemy", prefabs);
            // Player bullets start with 3 copies and enemy bullets with 10, both with CanGrow set.
            // ObjectName reuses the tag strings, and PooledObjects starts empty.
            controller.GetComponent<PoolingManager>().ObjectsPool = new[]
            {
                new PoolingManager.ObjectsToPool { ObjectName = Tags.BulletPlayer, ObjectToPool = Bullet(Tags.BulletPlayer, prefabs, 50f), PoolAmount = 3, CanGrow = true, PooledObjects = new List<GameObject>() },
                new PoolingManager.ObjectsToPool { ObjectName = Tags.BulletEnemy, ObjectToPool = enemyBullet, PoolAmount = 10, CanGrow = true, PooledObjects = new List<GameObject>() }
            };

            // The first four cameras sit at the scene root, apart from the player.
            MakeCamera(Tags.RtsCamera, new Vector3(0f, 60f, -40f));
            MakeCamera(Tags.IntroCamera, Vector3.zero);
            MakeCamera(Tags.PlayerDeadCamera, Vector3.zero, typeof(ObjectFollower));
            MakeCamera(Tags.BulletActionCamera, Vector3.zero, typeof(SmoothFollowCSharp), typeof(BulletActionCameraHandler));

            GameObject player = Make("Player", null, typeof(CapsuleCollider), typeof(AudioSource), typeof(AudioSourceHandler), typeof(DamageHandler), typeof(FPSController), typeof(GunHandle), typeof(PlayerHandler));
            player.tag = Tags.Player;
            player.layer = LayerMask.NameToLayer(Layers.Player);
            player.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
            DamageHandler damage = player.GetComponent<DamageHandler>();
            damage.RagdollDummy = Make("Ragdoll_Player", prefabs);
            damage.HurtSounds = new[] { new AudioClip("PlayerHurtSound") };
            player.GetComponent<PlayerHandler>().SoundInhale = new AudioClip("InhaleSound");
            player.GetComponent<PlayerHandler>().SoundExhale = new AudioClip("ExhaleSound");
            // The holder sits 1.6 above the player's origin.
            Transform holder = Make("CameraHolder", player.transform, new Vector3(0f, 1.6f, 0f)).transform;
            // Both cameras are made at the root and then parented with SetParent(holder, false),
            // which keeps their zero local position, so they sit exactly at the holder.
            MakeCamera(Tags.MainCamera, Vector3.zero, typeof(ColorCorrectionCurves)).transform.SetParent(holder, false);
            MakeCamera(Tags.FpsCamera, Vector3.zero).transform.SetParent(holder, false);

            Transform levels = Make("Levels", null).transform;
            // Ids 0 to 9, matching the ten entries of SecondEnemies and the ten level buttons.
            for (int i = 0; i < 10; i++)
            {
                BuildLevel(i, levels);
            }
            // ScManager receives the parent of all ten levels.
            controller.GetComponent<ScManager>().Levels = levels;
            BuildBounds();
        }

        /// <summary>
        /// The ground under the ten levels, and the boundary around them and around the square
        /// that wandering enemies pick their targets in. A bullet's ray reaches 10 and passes over
        /// a collider that it starts in, while a fast bullet moves farther than that in one physics
        /// step; so each wall and the ceiling is a stack of slabs 7 apart and 112 deep, each slab
        /// reaching across the world, which no bullet steps through.
        /// </summary>
        static void BuildBounds()
        {
            // The ground spans x -220 to 2020 and z -220 to 220, with its top at y 0. That gives
            // centre (900, -5, 0) and size (2240, 10, 440); the last level sits at x 1800.
            GameObject ground = Box("Ground", null, new Vector3(-220f, -10f, -220f), new Vector3(2020f, 0f, 220f));
            ground.tag = Tags.Ground;
            ground.layer = LayerMask.NameToLayer(Layers.Ground);
            Transform bounds = Make("Boundary", null).transform;
            // d runs 0, 7, ..., 105, so 16 rounds of five slabs each. The first ones touch the
            // ground's edges (the x = -221 slab spans -221 to -220), and each round sits 7 farther
            // out, down to -326 on that side.
            for (float d = 0f; d < 112f; d += 7f)
            {
                Slab("Wall", bounds, Vector3.right, -221f - d);
                Slab("Wall", bounds, Vector3.right, 2020f + d);
                Slab("Wall", bounds, Vector3.forward, -221f - d);
                Slab("Wall", bounds, Vector3.forward, 220f + d);
                Slab("Ceiling", bounds, Vector3.up, 100f + d);
            }
        }

        /// <summary>
        /// A slab 1 thick along the axis, from the given coordinate on.
        /// </summary>
        static void Slab(string name, Transform parent, Vector3 axis, float from)
        {
            // Every axis but the given one spans 10000 each way. For Vector3.right and from -221,
            // the corners are (-221, -10000, -10000) and (-220, 10000, 10000).
            Vector3 far = (Vector3.one - axis) * 10000f;
            // Every slab goes on the Boundry layer.
            Box(name, parent, axis * from - far, axis * (from + 1f) + far).layer = LayerMask.NameToLayer(Layers.Boundry);
        }

        static GameObject Box(string name, Transform parent, Vector3 min, Vector3 max)
        {
            // Centres the box between its corners and sizes it to their difference. Both corners
            // are local to the parent, which is either none or the Boundary object at the origin.
            GameObject box = Make(name, parent, (min + max) * 0.5f, typeof(BoxCollider));
            box.GetComponent<BoxCollider>().size = max - min;
            return box;
        }

        void BuildLevel(int id, Transform levels)
        {
            // Levels sit 200 apart along x: id 3 is Level (4) at x 600. Everything inside is
            // placed locally, so it moves with its level.
            Transform level = Make("Level (" + (id + 1) + ")", levels, new Vector3(id * 200f, 0f, 0f), typeof(LevelHandler)).transform;
            LevelHandler handler = level.GetComponent<LevelHandler>();
            handler.PlayerPos = Make("PlayerPos", level, typeof(PlayerLevelPosHandler)).transform;
            handler.PlayerPos.GetComponent<PlayerLevelPosHandler>().VerticalLimits = new Vector2(-20f, 20f);
            Make("PlayerSpotMarker", handler.PlayerPos);
            // The intro camera point sits 10 up and 15 behind the level origin, where PlayerPos
            // is.
            handler.IntroCameraPos = Make("IntroCameraPos", level, new Vector3(0f, 10f, -15f)).transform;
            handler.Enemy = Make("Enemies", level).transform;

            // The first enemy stands straight ahead; only in level 2 does its sight reach the player.
            Enemy(handler.Enemy, new Vector3(0f, 0f, 30f), EnemyAi.EnemyTypes.Stationary, id == 1 ? 80f : 10f);
            // Ids 0 and 1, levels 1 and 2, have no second enemy.
            if (SecondEnemies[id] == null)
            {
                return;
            }
            // The second enemy stands at (20, 0, 60), which is also the first route point below.
            EnemyAi ai = Enemy(handler.Enemy, new Vector3(20f, 0f, 60f), SecondEnemies[id].Value, 10f);
            // Every second enemy except RandomPatrol gets the three-point route, the Stationary
            // one in level 7 included.
            if (ai.EnumEnemyType != EnemyAi.EnemyTypes.RandomPatrol)
            {
                ai.Route = Points("Route", level, new Vector3(20f, 0f, 60f), new Vector3(30f, 0f, 70f), new Vector3(10f, 0f, 80f));
                // Even ids loop and odd ids reverse: id 2 (Patrol) loops and id 3 (Hybrid)
                // reverses.
                ai.EnumRouteFollowMethod = id % 2 == 0 ? EnemyAi.RouteFollowMethods.Loop : EnemyAi.RouteFollowMethods.Reverse;
            }
            // Ids 5 and 6 (a Patrol and a Stationary enemy) get two cover points. Id 5 picks the
            // closest and id 6 a random one.
            if (id == 5 || id == 6)
            {
                ai.CanCover = true;
                ai.CoverPointsHolder = Points("CoverPoints", level, new Vector3(25f, 0f, 50f), new Vector3(15f, 0f, 55f));
                ai.EnumTakingCoverMethod = id == 5 ? EnemyAi.TakingCoverMethods.ClosestCoverPoint : EnemyAi.TakingCoverMethods.RandomCoverPoint;
            }
        }

        static Transform Points(string name, Transform level, params Vector3[] points)
        {
            // Each point is a child of the holder, placed in the level's local space.
            Transform holder = Make(name, level).transform;
            for (int i = 0; i < points.Length; i++)
            {
                Make("Point (" + (i + 1) + ")", holder, points[i]);
            }
            return holder;
        }

        EnemyAi Enemy(Transform holder, Vector3 position, EnemyAi.EnemyTypes type, float sightSize)
        {
            // The name counts the enemies already in the holder, so the first is Enemy (1) and the
            // second Enemy (2).
            GameObject enemy = Make("Enemy (" + (holder.childCount + 1) + ")", holder, position, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource), typeof(AudioSourceHandler), typeof(DamageHandler), typeof(EnemyAi), typeof(MapMarker), typeof(Animator));
            enemy.tag = Tags.Enemy;
            enemy.layer = LayerMask.NameToLayer(Layers.Enemy);
            // A 180-degree turn about y makes the enemy face -z, back toward PlayerPos at the
            // level origin.
            enemy.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            enemy.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
            DamageHandler damage = enemy.GetComponent<DamageHandler>();
            damage.RagdollDummy = enemyRagdoll;
            damage.HurtSounds = new[] { new AudioClip("EnemyHurtSound") };

            GameObject eye = Make("EyeSight", enemy.transform, new Vector3(0f, 1.6f, 0f), typeof(BoxCollider), typeof(EnemyEyeSight));
            eye.layer = LayerMask.NameToLayer(Layers.EnemyEyeSight);
            eye.GetComponent<BoxCollider>().isTrigger = true;
            // The trigger box is centred on the eye and reaches half its size each way. At 10 it
            // reaches 5 units, short of the player 30 away; at 80 it reaches 40, which covers the
            // player.
            eye.GetComponent<BoxCollider>().size = new Vector3(sightSize, 4f, sightSize);
            // The spawner sits 1.5 up and 0.8 ahead, and holds an inactive muzzle flash.
            Transform spawner = Make("BulletSpawner", enemy.transform, new Vector3(0f, 1.5f, 0.8f)).transform;
            Make("MuzzleFlash", spawner).SetActive(false);
            // The marker renderer starts on the first sprite, and MapMarker gets both sprites.
            Sprite[] markers = { new Sprite("MarkerCasual"), new Sprite("MarkerAlert") };
            Make("Marker", enemy.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = markers[0];
            enemy.GetComponent<MapMarker>().MarkerSprites = markers;

            // The looping shoot clips call EventShootBullet.
            enemy.GetComponent<Animator>().AddBoolEvent("Shooting", "EventShootBullet", 0.5f);
            // Both the Shooting and Crouching parameters call EventShootBullet at the same point.
            enemy.GetComponent<Animator>().AddBoolEvent("Crouching", "EventShootBullet", 0.5f);

            EnemyAi ai = enemy.GetComponent<EnemyAi>();
            ai.EnumEnemyType = type;
            // Every enemy shares the one enemy bullet prefab made in BuildMission.
            ai.Bullet = enemyBullet;
            ai.BulletSpawner = spawner;
            ai.SoundShoot = new AudioClip("EnemyShotSound");
            return ai;
        }
    }
}
