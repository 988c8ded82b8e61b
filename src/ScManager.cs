/*
 * Runs one scene's play flow as a singleton. It resolves the cameras, the player and the gameplay
 * canvas, turns them on and off, and tracks enemy and headshot counts. At setup it fills
 * unassigned references by tag, then hides the intro, death and bullet cameras, every level and
 * the player. FncSelectLevel must run before FncStartLevel, because the start reads the selected
 * level's spawn points. When the enemy count reaches zero, Update waits three seconds and then
 * reports the completed mission to UiManager once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ScManager : GenericSingleton<ScManager>
{
    public GameObject Player;
    public GameObject MainCamera;
    public GameObject FpsCamera;
    public GameObject RtsCamera;
    public GameObject IntroCamera;
    public GameObject PlayerDeadCamera;
    public GameObject BulletActionCamera;

    public bool IsMobile = true;

    /// <summary>
    /// Overwritten in FncSelectLevel with the enemy count times TimeAllotedPerEnemy, so a level
    /// with 4 enemies at 30 gets 120.
    /// </summary>
    public float TotalMissionTime = 120;
    public float TotalBreath = 20;
    public float BreathUseSpeed = 10;
    public float TimeAllotedPerEnemy = 30;

    /// <summary>
    /// Added to the dead body's position in FncPlayerDied to place the death camera; with this
    /// default and a body at (10,0,5), the camera starts at (12,0,8).
    /// </summary>
    public Vector3 PlrDeadIntroCameraOffset = new Vector3(2, 0, 3);

    public bool IsGamePaused;
    public bool IsMissionStarted;
    public bool IsLevelStarted;

    /// <summary>
    /// Set to the enemy holder's child count when a level is selected or started, and lowered by
    /// FncEnemyKilled; it can go below zero.
    /// </summary>
    int enemiesRemaining;
    int totalEnemyCount;
    int enemyHeadShot;

    public int EnemiesRemaining { get { return enemiesRemaining; } }
    public int TotalEnemyCount { get { return totalEnemyCount; } }
    public int EnemyHeadShot { get { return enemyHeadShot; } private set { enemyHeadShot = value; } }

    public GameObject CanvasGamePlay;
    public GameObject CanvasSelectLevel;

    List<AudioSource> allAudioSources = new List<AudioSource>();
    /// <summary>
    /// Rescans the scene on every read and returns a new list of each found source not tagged
    /// GameBgMusic, so changing the returned list never changes the cache.
    /// </summary>
    public List<AudioSource> SfxAudioSources
    {
        get
        {
            List<AudioSource> tList = new List<AudioSource>();
            GetAllAudioSources();
            for (int i = 0; i < allAudioSources.Count; i++)
            {
                if (!allAudioSources[i].gameObject.CompareTag("GameBgMusic"))
                {
                    tList.Add(allAudioSources[i]);
                }
            }
            return tList;
        }
    }

    public Transform Levels;
    public int SelectedLevelId;
    Transform tSelectedEnemyHolder;

    ColorCorrectionCurves[] colorCorrectionCurvesScripts;
    public List<ColorCorrectionCurves> ColorCorrectionCurvesScripts
    {
        get
        {
            List<ColorCorrectionCurves> tList = new List<ColorCorrectionCurves>();
            GetAllColorCorrectionCurvesScripts();
            for (int i = 0; i < colorCorrectionCurvesScripts.Length; i++)
            {
                tList.Add(colorCorrectionCurvesScripts[i]);
            }
            return tList;
        }
    }

    Camera mainCameraComponent;
    /// <summary>
    /// Replaced in GetGameObjects by the main camera's field of view at setup, and written back to
    /// that camera on each level selection.
    /// </summary>
    float startFOV = 60;
    FPSController fpsControllerScript;

    GameObject selectedLevel;

    /// <summary>
    /// A positive value is a countdown in seconds toward the mission-complete report; zero means no
    /// countdown is running.
    /// </summary>
    float timerMissionCompleteDelay;

    private void Awake()
    {
        Start();
    }

    // Use this for initialization
    void Start()
    {
        GetGameObjects();
        DisableGameObjects();
    }

    // Update is called once per frame
    void Update()
    {
        CustomTimer();
    }

    /// <summary>
    /// Fills only the references that are empty or that Unity reports as destroyed, finding them by
    /// tag and the canvas by object name. MainCamera and Player must resolve here, because their
    /// components are read right after.
    /// </summary>
    void GetGameObjects()
    {
        if (!Player)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        if (!MainCamera)
        {
            MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        }
        if (!FpsCamera)
        {
            FpsCamera = GameObject.FindGameObjectWithTag("FpsCamera");
        }
        if (!RtsCamera)
        {
            RtsCamera = GameObject.FindGameObjectWithTag("RtsCamera");
        }
        if (!BulletActionCamera)
        {
            BulletActionCamera = GameObject.FindGameObjectWithTag("BulletActionCamera");
        }
        if (!IntroCamera)
        {
            IntroCamera = GameObject.FindGameObjectWithTag("IntroCamera");
        }
        if (!PlayerDeadCamera)
        {
            PlayerDeadCamera = GameObject.FindGameObjectWithTag("PlayerDeadCamera");
        }
        if (!CanvasGamePlay)
        {
            CanvasGamePlay = GameObject.Find("Canvas_GamePlay");
        }

        mainCameraComponent = MainCamera.GetComponent<Camera>();
        startFOV = mainCameraComponent.fieldOfView;

        fpsControllerScript = Player.GetComponent<FPSController>();
    }

    void EnableGameObjects()
    {

    }

    void GetAllAudioSources()
    {
        AudioSource[] tAudioSource = FindObjectsOfType<AudioSource>();
        // The cache is refilled from the scene on every read, so it holds each live source once.
        allAudioSources.Clear();
        if (allAudioSources.Count < tAudioSource.Length)
        {
            for (int i = 0; i < tAudioSource.Length; i++)
            {
                allAudioSources.Add(tAudioSource[i]);
            }
        }
    }

    void GetAllColorCorrectionCurvesScripts()
    {
        colorCorrectionCurvesScripts = FindObjectsOfType<ColorCorrectionCurves>();
    }

    /// <summary>
    /// Requires IntroCamera, PlayerDeadCamera and Levels to be set; the player is deactivated only
    /// if it was found.
    /// </summary>
    void DisableGameObjects()
    {
        IntroCamera.SetActive(false);
        PlayerDeadCamera.SetActive(false);
        DisableBulletActionCamera();
        for (int i = 0; i < Levels.childCount; i++)
        {
            Levels.GetChild(i).gameObject.SetActive(false);
        }
        if (Player)
        {
            Player.SetActive(false);
        }
    }

    /// <summary>
    /// If no bullet camera reference is held, one more tag lookup is tried; if that also finds
    /// nothing, nothing is deactivated.
    /// </summary>
    void DisableBulletActionCamera()
    {
        if (BulletActionCamera)
        {
            BulletActionCamera.SetActive(false);
        }
        else
        {
            BulletActionCamera = GameObject.FindGameObjectWithTag("BulletActionCamera");
            if (BulletActionCamera)
            {
                BulletActionCamera.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The UI is told about every kill before the check runs. At zero or below, play stops, all
    /// bullets are removed and a three-second delay starts. With 2 left, a call with 2 gives 0 and
    /// starts the delay, and each later call restarts it at 3.
    /// </summary>
    public void FncEnemyKilled(int numberOfEnemiesKilled)
    {
        enemiesRemaining -= numberOfEnemiesKilled;
        UiManager.Instance.FncEnemyKilled();
        if (enemiesRemaining <= 0)
        {
            IsLevelStarted = false;
            DestroyAllBullets();
            timerMissionCompleteDelay = 3;
        }
    }

    /// <summary>
    /// Finds both sides' bullets by tag; Unity destroys them at the end of the current frame, not
    /// at once.
    /// </summary>
    void DestroyAllBullets()
    {
        GameObject[] bulletsEnemy = GameObject.FindGameObjectsWithTag("BulletEnemy");
        for (int i = 0; i < bulletsEnemy.Length; i++)
        {
            Destroy(bulletsEnemy[i]);
        }
        GameObject[] bulletsPlayer = GameObject.FindGameObjectsWithTag("BulletPlayer");
        for (int i = 0; i < bulletsPlayer.Length; i++)
        {
            Destroy(bulletsPlayer[i]);
        }
    }

    void InvokeMissionComplete()
    {
        UiManager.Instance.FncMissionComplete(true, totalEnemyCount, enemyHeadShot);
    }

    /// <summary>
    /// Hides every level first, so at most one stays active. An id at or beyond the number of level
    /// children leaves all levels hidden, and only the id is stored.
    /// </summary>
    public void FncSelectLevel(int levelId)
    {
        SelectedLevelId = levelId;

        for (int i = 0; i < Levels.childCount; i++)
        {
            Levels.GetChild(i).gameObject.SetActive(false);
        }

        if (levelId < Levels.childCount)
        {
            selectedLevel = Levels.GetChild(levelId).gameObject;
            selectedLevel.SetActive(true);

            LevelHandler tLeveLHandler = selectedLevel.GetComponent<LevelHandler>();

            Transform tIntroCameraPos = tLeveLHandler.IntroCameraPos;
            IntroCamera.transform.position = tIntroCameraPos.position;
            IntroCamera.transform.rotation = tIntroCameraPos.rotation;

            mainCameraComponent.fieldOfView = startFOV;

            RtsCamera.SetActive(false);
            IntroCamera.SetActive(true);

            tSelectedEnemyHolder = tLeveLHandler.Enemy.transform;
            // Each child of the level's enemy holder counts as one enemy and is revived and
            // activated, whatever state an earlier run left it in.
            enemiesRemaining = totalEnemyCount = tSelectedEnemyHolder.childCount;
            for (int i = 0; i < enemiesRemaining; i++)
            {
                tSelectedEnemyHolder.GetChild(i).GetComponent<DamageHandler>().FncRevive();
                tSelectedEnemyHolder.GetChild(i).gameObject.SetActive(true);
            }

            TotalMissionTime = totalEnemyCount * TimeAllotedPerEnemy;
        }
    }

    /// <summary>
    /// Must follow FncSelectLevel, since it reads selectedLevel's spawn and camera points. It moves
    /// and enables the player, copies the spawn point's look limits into the controller, and resets
    /// the enemies and the headshot count.
    /// </summary>
    public void FncStartLevel()
    {
        IsMissionStarted = true;
        IsLevelStarted = true;

        LevelHandler tLeveLHandler = selectedLevel.GetComponent<LevelHandler>();
        Transform tPlayerPos = tLeveLHandler.PlayerPos;

        // The first child's local rotation is cleared before the body is placed, so a rotation
        // left from an earlier run does not carry over.
        Player.transform.GetChild(0).transform.localRotation = Quaternion.identity;
        Player.transform.position = tPlayerPos.position;
        Player.transform.rotation = tPlayerPos.rotation;
        print(Player.transform.rotation.eulerAngles + " | " + tPlayerPos.rotation.eulerAngles);

        PlayerLevelPosHandler tPlayerLevelPosHandler = tPlayerPos.GetComponent<PlayerLevelPosHandler>();
        // Each limit pair stores the minimum in x and the maximum in y; for example,
        // HorizontalLimits (-60, 60) becomes minimumX -60 and maximumX 60.
        fpsControllerScript.minimumX = tPlayerLevelPosHandler.HorizontalLimits.x;
        fpsControllerScript.maximumX = tPlayerLevelPosHandler.HorizontalLimits.y;
        fpsControllerScript.minimumY = tPlayerLevelPosHandler.VerticalLimits.x;
        fpsControllerScript.maximumY = tPlayerLevelPosHandler.VerticalLimits.y;
        
        Transform tIntroCameraPos = tLeveLHandler.IntroCameraPos;
        IntroCamera.transform.position = tIntroCameraPos.position;
        IntroCamera.transform.rotation = tIntroCameraPos.rotation;

        RtsCamera.SetActive(false);
        IntroCamera.SetActive(false);
        PlayerDeadCamera.SetActive(false);

        Player.SetActive(true);

        tSelectedEnemyHolder = tLeveLHandler.Enemy.transform;
        enemiesRemaining = totalEnemyCount = tSelectedEnemyHolder.childCount;
        enemyHeadShot = 0;
        for (int i = 0; i < enemiesRemaining; i++)
        {
            tSelectedEnemyHolder.GetChild(i).GetComponent<DamageHandler>().FncRevive();
            tSelectedEnemyHolder.GetChild(i).gameObject.SetActive(true);
            tSelectedEnemyHolder.GetChild(i).gameObject.GetComponent<EnemyAi>().FncResetEnemy();
        }
    }

    /// <summary>
    /// Hides every level, the player, and the intro and death cameras, then shows the overview
    /// camera again; the mission flags are left unchanged.
    /// </summary>
    public void FncBackToMap()
    {
        for (int i = 0; i < Levels.childCount; i++)
        {
            Levels.GetChild(i).gameObject.SetActive(false);
        }

        Player.SetActive(false);

        RtsCamera.SetActive(true);
        IntroCamera.SetActive(false);
        PlayerDeadCamera.SetActive(false);
    }

    public void FncRegisterEnemyHeadShot()
    {
        enemyHeadShot++;
        UiManager.Instance.FncShowHeadShot();
    }

    public void FncPlayerRevive()
    {
        Player.SetActive(true);
        Player.GetComponent<DamageHandler>().FncRevive();
        PlayerDeadCamera.SetActive(false);
    }

    public void FncPlayerDied(Transform targetBody)
    {
        DestroyAllBullets();

        PlayerDeadCamera.transform.position = new Vector3(targetBody.position.x + PlrDeadIntroCameraOffset.x, targetBody.position.y + PlrDeadIntroCameraOffset.y, targetBody.position.z + PlrDeadIntroCameraOffset.z);
        PlayerDeadCamera.transform.LookAt(targetBody.position);

        PlayerDeadCamera.GetComponent<ObjectFollower>().Target = targetBody;
        PlayerDeadCamera.GetComponent<ObjectFollower>().IsRotateAroundTarget = true;
        PlayerDeadCamera.GetComponent<ObjectFollower>().enabled = true;
        
        PlayerDeadCamera.SetActive(true);
    }

    /// <summary>
    /// Uses the enemy holder from the last selection or start, so a level must have been selected
    /// first. Every child is alerted, including inactive ones, because GetChild does not skip them.
    /// </summary>
    public void FncAlertAllEnemies()
    {
        for (int i = 0; i < tSelectedEnemyHolder.childCount; i++)
        {
            tSelectedEnemyHolder.GetChild(i).GetComponent<EnemyAi>().FncPlayerInSight();
        }
    }

    /// <summary>
    /// Counts the delay down in scaled time, so it stalls while the time scale is zero; a 3 s delay
    /// at 60 frames per second takes about 180 frames. The report fires only while IsMissionStarted
    /// is true, and clearing that flag here limits it to once per mission.
    /// </summary>
    void CustomTimer()
    {
        if (timerMissionCompleteDelay > 0)
        {
            timerMissionCompleteDelay -= Time.deltaTime;
            if (timerMissionCompleteDelay <= 0)
            {
                timerMissionCompleteDelay = 0;
                if (IsMissionStarted == true)
                {
                    IsLevelStarted = false;
                    IsMissionStarted = false;
                    UiManager.Instance.FncMissionComplete(true, totalEnemyCount, enemyHeadShot);
                }
            }
        }
    }
}
