/*
 * Runs one enemy each frame while the mission is on. Update ticks the timers, then dispatches on
 * EnumEnemyType to a behaviour that branches on EnumEnemyState (Casual or Alert). That behaviour
 * picks a target (a Route child, a random spot or a cover point), turns toward it, blends a move
 * direction and moves through the CharacterController and/or Rigidbody. SelectAnimation maps ids
 * 0/1/2 to idle, walk and run, driving an Animator speed float or legacy Animation crossfades and
 * setting ForwardMoveSpeed. EnemyEyeSight calls FncPlayerInSight to turn the enemy Alert, and
 * Update returns living enemies to Casual whenever the mission is not running. StartGetObjects
 * captures the first pose and setup, which FncResetEnemy restores.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour
{
    public enum EnemyStates { Casual, Alert };
    /// <summary>
    /// Set by FncPlayerInSight, FncPlayerOutOfSight, PlayerInSightAction and
    /// LookForRandomCoverPoint; every behaviour branches on it.
    /// </summary>
    public EnemyStates EnumEnemyState;

    public enum EnemyTypes { Stationary, Patrol, Hybrid, RandomPatrol }
    /// <summary>
    /// Chooses which behaviour Update runs. PlayerInSightAction, ChangeEnemyType and
    /// LookForRandomCoverPoint can switch it to Stationary at runtime, and FncResetEnemy puts back
    /// the value captured at first start.
    /// </summary>
    public EnemyTypes EnumEnemyType;

    public enum EnemyAnimStates { Idle, Walk, Run }
    /// <summary>
    /// Written only by SelectAnimation, together with animState; UpdateAnimation dispatches on it.
    /// </summary>
    public EnemyAnimStates EnumEnemyAnimState;


    public enum RouteFollowMethods { Loop, Reverse }
    /// <summary>
    /// Loop wraps from the last Route child to index 0; Reverse walks to the end and back again
    /// (see SelectTargetPathPoint).
    /// </summary>
    public RouteFollowMethods EnumRouteFollowMethod;

    public enum TakingCoverMethods { ClosestCoverPoint, RandomCoverPoint }
    public TakingCoverMethods EnumTakingCoverMethod = TakingCoverMethods.RandomCoverPoint;


    private Transform mTransform;
    private Rigidbody mRigidbody;
    private CharacterController mCharacterController;
    private AudioSource mAudioSource;

    /// <summary>
    /// These start values are captured only on the first StartGetObjects call, while mTransform is
    /// still null, so later Start calls from OnEnable or FncResetEnemy keep the original setup.
    /// </summary>
    private Vector3 startPos;
    private Quaternion startRot;
    private EnemyTypes startType;
    private Transform startRoute;
    private Transform startCoverPointsHolder;
    private bool startCanCover;

    private Transform player;
    public Transform Route;
    /// <summary>
    /// Index of the Route child used as the first target in Start; it must be a valid child index
    /// of Route.
    /// </summary>
    public int RouteStartingPointId;
    /// <summary>
    /// Compared squared on the XZ plane in FollowPath and LookForRandomCoverPoint, so route point
    /// heights do not matter.
    /// </summary>
    public float MinDistToTargetPoint = 2.0f;
    private bool isReversePath;
    private float minDistToTargetPointSqr;

    public GameObject Bullet;
    public Transform BulletSpawner;

    public GameObject EyeSight;
    private float eyeSightPosY;

    public AudioClip[] SoundsFootstep;
    public AudioClip SoundShoot;

    public float WalkSpeed = 50.0f;
    public float RunSpeed = 100.0f;
    /// <summary>
    /// Lerp rate in FindDirection: at 60 fps a Slip of 10 gives t of about 0.167, so the move
    /// direction closes about a sixth of the remaining gap each frame.
    /// </summary>
    public float Slip = 10.0f;

    private Vector3 moveDirection;
    private Vector3 targetPosition;

    /// <summary>
    /// Starts at 0, matching the default Idle, so the SelectAnimation(0) call in Start does not
    /// reach UpdateAnimation until some other id has been selected first.
    /// </summary>
    private int animState;
    private float fallvelocity;
    /// <summary>
    /// Overwritten with WalkSpeed or RunSpeed by StateWalk and StateRun. StateIdle leaves it
    /// unchanged, but FindDirection zeroes moveDirection whenever animState is 0.
    /// </summary>
    public float ForwardMoveSpeed = 3.0f;
    public float GravityMult = 1.0f;

    /// <summary>
    /// Minimum (x) and maximum (y) number of seconds for timerThink, drawn with the float overload
    /// of Random.Range.
    /// </summary>
    public Vector2 TimeThink = new Vector2(5.0f, 20.0f);

    private Animator mAnimator;
    private Animation mAnimation;
    public string AnimIdle = "Idle";
    public string AnimWalk = "WalkForward";
    public string AnimRun = "RunForward";

    private int targetAiPathPointId;
    /// <summary>
    /// World position of Route child targetAiPathPointId, cached when the index changes.
    /// </summary>
    private Vector3 targetAiPathPoint;

    public bool IsAlive = true;

    public Transform CoverPointsHolder;
    /// <summary>
    /// Snapshot of the cover points' world positions taken in StartGetObjects; moving a cover point
    /// later does not update this array.
    /// </summary>
    private Vector3[] coverPositions;
    public float MinDistFromCoverPos = 2.0f;

    public bool DebugMessages = false;
    public bool CanCover = false;
    public bool CanFollow = false;
    public bool CanSearchForPlayer = false;
    private bool isInCover;
    private bool isFollowingPlayer;
    private bool isSearchingForPlayer;

    public bool IsPlayerDetected = false;
    public bool IsPlayerInSight = false;
    private float minDistFromCoverPosSqr;

    private int randShootAnim;

    /// <summary>
    /// Cleared by the crouching branch of SelectShootingAnim. While it is false, RotateCharacter
    /// skips both turning and gravity.
    /// </summary>
    private bool isRotatingAllowed = true;

    private HashIds hashIdsScript;
    private MapMarker mapMarkerScript;

    /// <summary>
    /// A mask of every layer except EnemyEyeSight. For example, if that layer were 9 the mask would
    /// be ~512, with every bit set but bit 9.
    /// </summary>
    private int ignoreLayers;

    /// <summary>
    /// Re-runs Start on every enable, so a pooled or re-enabled enemy re-reads its components. The
    /// reset point is the position and rotation it had the first time.
    /// </summary>
    private void OnEnable()
    {
        // Unity still calls Start itself after the first OnEnable, so initialisation runs twice on
        // first activation; the mTransform null check keeps the first captured pose.
        Start();
    }

    // Use this for initialization
    private void Start()
    {
        // Must run first, because the lines below use mTransform, Route and the cached components.
        StartGetObjects();

        if (mAnimation)
        {
            mTransform.GetComponent<Animation>().PlayQueued(AnimIdle);
        }

        // Only Patrol and Hybrid seed a route target here; the other types take their targets from
        // SelectRandomTargetPos.
        if (EnumEnemyType == EnemyTypes.Patrol || EnumEnemyType == EnemyTypes.Hybrid)
        {
            if (Route)
            {
                targetAiPathPointId = RouteStartingPointId;
                targetAiPathPoint = Route.GetChild(targetAiPathPointId).position;
            }
        }

        // Squared thresholds let the distance checks skip the square root; a value of 2.0 becomes
        // 4.0.
        minDistToTargetPointSqr = MinDistToTargetPoint * MinDistToTargetPoint;
        minDistFromCoverPosSqr = MinDistFromCoverPos * MinDistFromCoverPos;

        SelectAnimation(0);

        // The eye's height above the enemy is kept; PlayerInSightAction adds it to the enemy
        // position as an offset when it casts its line-of-sight ray.
        eyeSightPosY = this.EyeSight.transform.position.y - mTransform.position.y;
    }

    // gets all the necessary objects
    private void StartGetObjects()
    {
        player = GenericSingleton<ScManager>.Instance.Player.transform;

        if (mTransform == null)
        {
            mTransform = transform;
            startPos = mTransform.position;
            startRot = mTransform.rotation;
            startType = EnumEnemyType;
            startRoute = Route;
            startCoverPointsHolder = CoverPointsHolder;
            startCanCover = CanCover;
        }

        // Each component is cached once if present. Missing ones stay null, and Move and the State
        // methods test for them.
        if (mRigidbody == null && GetComponent<Rigidbody>())
        {
            mRigidbody = GetComponent<Rigidbody>();
        }

        if (mCharacterController == null && GetComponent<CharacterController>())
        {
            mCharacterController = GetComponent<CharacterController>();
        }

        if (mAnimator == null && GetComponent<Animator>())
        {
            mAnimator = GetComponent<Animator>();
        }

        if (mAnimation == null && GetComponent<Animation>())
        {
            mAnimation = GetComponent<Animation>();
        }

        if (mAudioSource == null && GetComponent<AudioSource>())
        {
            mAudioSource = GetComponent<AudioSource>();
        }

        if (EyeSight == null)
        {
            // Falls back to the first child that carries EnemyEyeSight.
            this.EyeSight = GetComponentInChildren<EnemyEyeSight>().gameObject;
        }

        // HashIds, found on the object tagged GameController, supplies the Animator parameter ids
        // used by every SetBool, SetFloat and SetTrigger call here.
        hashIdsScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIds>();
        mapMarkerScript = GetComponent<MapMarker>();

        if (CoverPointsHolder)
        {
            coverPositions = new Vector3[CoverPointsHolder.childCount];
            for (int i = 0; i < CoverPointsHolder.childCount; i++)
            {
                coverPositions[i] = CoverPointsHolder.GetChild(i).position;
            }

            // Seeds selectedCoverPosition with the first point. PlayerInSightAction treats a zero
            // vector as "no cover point chosen".
            if (coverPositions.Length > 0)
            {
                selectedCoverPosition = coverPositions[0];
            }
        }

        ignoreLayers = ~(1 << LayerMask.NameToLayer("EnemyEyeSight"));
    }

    private void SelectStartingAnimation()
    {
        switch (EnumEnemyType)
        {
            case EnemyTypes.Stationary:
                break;
            case EnemyTypes.Patrol:
                break;
            case EnemyTypes.Hybrid:
                break;
            case EnemyTypes.RandomPatrol:
                break;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (GenericSingleton<ScManager>.Instance.IsMissionStarted)
        {
            if (IsAlive)
            {
                // Timers tick before the behaviours run, so an expiry, such as the shooting-pose
                // switch, takes effect within the same frame.
                CustomTimer();
                DetectBtnPress();

                switch (EnumEnemyType)
                {
                    case EnemyTypes.Stationary:
                        StationaryBehaviour();
                        break;

                    case EnemyTypes.Patrol:
                        PatrolBehaviour();
                        break;

                    case EnemyTypes.Hybrid:
                        HybridBehaviour();
                        break;

                    case EnemyTypes.RandomPatrol:
                        RandomPatrol();
                        break;
                }
            }
        }
        else
        {
            // While the mission is not running, FncPlayerOutOfSight drops a sighted enemy back to
            // Casual; it does nothing if the player is not in sight.
            if (IsAlive)
            {
                FncPlayerOutOfSight();
            }
        }
    }

    /// <summary>
    /// GetKey is true every frame a key is held, so each held frame reapplies its parameter (F
    /// fires the shoot trigger every frame). The GetKeyUp branches run only on the release frame,
    /// when GetKey is already false.
    /// </summary>
    private void DetectBtnPress()
    {
        if (Input.GetKey(KeyCode.C))
        {
            mAnimator.SetBool(hashIdsScript.BoolCrouching, true);
        }
        else if (Input.GetKeyUp(KeyCode.C))
        {
            mAnimator.SetBool(hashIdsScript.BoolCrouching, false);
        }

        if (Input.GetKey(KeyCode.F))
        {
            mAnimator.SetTrigger(hashIdsScript.TgrShoot);
        }

        if (Input.GetKey(KeyCode.G))
        {
            mAnimator.SetBool(hashIdsScript.BoolShooting, true);
        }
        else if (Input.GetKeyUp(KeyCode.G))
        {
            mAnimator.SetBool(hashIdsScript.BoolShooting, false);
        }

        if (Input.GetKey(KeyCode.R))
        {
            mAnimator.SetBool(hashIdsScript.BoolCrouching, false);
            mAnimator.SetBool(hashIdsScript.BoolShooting, false);
        }

        if (Input.GetKey(KeyCode.P))
        {
            print("Disable Animator.");
            mAnimator.enabled = false;
        }

        if (Input.GetKey(KeyCode.O))
        {
            print("Enable Animator.");
            mAnimator.enabled = true;
        }
    }

    private void ZFixedUpdate()
    {
        if (GenericSingleton<ScManager>.Instance.IsMissionStarted)
        {
            if (IsAlive)
            {
                switch (EnumEnemyType)
                {
                    case EnemyTypes.Stationary:
                        StationaryBehaviour();
                        break;

                    case EnemyTypes.Patrol:
                        PatrolBehaviour();
                        break;

                    case EnemyTypes.Hybrid:
                        HybridBehaviour();
                        break;

                    case EnemyTypes.RandomPatrol:
                        RandomPatrol();
                        break;
                }
            }
        }
        else
        {
            if (IsAlive)
            {
                FncPlayerOutOfSight();
            }
        }
    }

    private void StationaryBehaviour()
    {
        if (DebugMessages)
        {
            print("StationaryBehaviour().");
        }

        // A Casual Stationary enemy never moves: it stays idle and slowly turns toward a random
        // point that changes every think period.
        if (EnumEnemyState == EnemyStates.Casual)
        {
            SelectRandomTargetPos();
            RotateCharacter();

            SelectAnimation(0);
        }
        else if (EnumEnemyState == EnemyStates.Alert)
        {
            if (CanCover && CoverPointsHolder)
            {
                if (coverPositions.Length > 0)
                {
                    SelectRandomTargetPos();
                    RotateCharacter();

                    // FindDirection keeps moveDirection at zero until animState is nonzero, so the
                    // enemy holds still until the run is selected below.
                    FindDirection();

                    // SelectRandomTargetPos counts timerThink down. On the frame it reaches zero,
                    // this test switches to run; the next call picks a cover point and restarts
                    // the timer.
                    if (timerThink <= 0)
                    {
                        SelectAnimation(2);
                    }

                    Move(moveDirection * ForwardMoveSpeed * Time.deltaTime);
                }
                else
                {
                    // The cover list is empty, so the enemy faces the player, idles and enters the
                    // shooting cycle.
                    targetPosition = player.transform.position;
                    RotateCharacter();

                    SelectAnimation(0);
                    Shooting();
                }
            }
            else
            {
                // With no cover setup the enemy faces the player and shoots, keeping whatever
                // animation is current.
                targetPosition = player.transform.position;
                RotateCharacter();

                Shooting();
            }
        }
    }

    private void PatrolBehaviour()
    {
        if (DebugMessages)
        {
            print("PatrolBehaviour().");
        }

        if (EnumEnemyState == EnemyStates.Casual)
        {
            if (Route)
            {
                // FollowPath sets targetPosition, and RotateCharacter then levels it to the
                // enemy's height before FindDirection uses it.
                FollowPath();
                RotateCharacter();

                FindDirection();
                SelectAnimation(1);

                Move(moveDirection * ForwardMoveSpeed * Time.deltaTime);
            }
            else
            {
                RandomPatrol();
            }
        }
        else if (EnumEnemyState == EnemyStates.Alert)
        {
            // Picks a cover point each time the think timer runs out, as a Stationary enemy does.
            SelectRandomTargetPos();
            // Can replace targetPosition with the selected cover point and can switch
            // EnumEnemyType for the next frame.
            PlayerInSightAction();

            RotateCharacter();

            FindDirection();
            SelectAnimation(2);

            Move(moveDirection * ForwardMoveSpeed * Time.deltaTime);
        }
    }

    private void HybridBehaviour()
    {
        if (DebugMessages)
        {
            print("HybridBehaviour().");
        }

        if (EnumEnemyState == EnemyStates.Casual)
        {
            if (Route)
            {
                // FollowPath sets timerPathPointDelay to 3 to 9 seconds when a Hybrid enemy
                // reaches a route point. Until CustomTimer runs it down, the enemy stands as a
                // Stationary one, then resumes patrolling.
                if (timerPathPointDelay <= 0)
                {
                    PatrolBehaviour();
                }
                else
                {
                    StationaryBehaviour();
                }
            }
            else
            {
                RandomPatrol();
            }
        }
        else if (EnumEnemyState == EnemyStates.Alert)
        {
        }
    }

    /// <summary>
    /// Casual wandering: every think period a new target is drawn from a box of plus or minus 200
    /// units around the world origin.
    /// </summary>
    private void RandomPatrol()
    {
        if (DebugMessages)
        {
            print("RandomPatrolBehaviour().");
        }

        if (EnumEnemyState == EnemyStates.Casual)
        {
            SelectRandomTargetPos();
            RotateCharacter();

            FindDirection();

            if (timerThink <= 0)
            {
                // The integer overload excludes its maximum, so this picks 0, 1 or 2. Picking idle
                // zeroes moveDirection, so the enemy stands until the next think.
                SelectAnimation(Random.Range(0, 3));
            }

            Move(moveDirection * ForwardMoveSpeed * Time.deltaTime);
        }
        else if (EnumEnemyState == EnemyStates.Alert)
        {
        }
    }

    private void ChangeEnemyType(EnemyTypes enemyType)
    {
        EnumEnemyType = enemyType;
        // Shooting waits on the think timer, which a route-following enemy never started.
        timerThink = Random.Range(TimeThink.x, TimeThink.y);
    }

    private void ChangeEnemyAnimation()
    {
    }

    /// <summary>
    /// Example of Reverse with 4 points starting at 0: 1, 2, 3 (direction flips), 2, 1, 0 (flips
    /// again), 1 and so on. Loop gives 1, 2, 3, 0. A one-point route stays on index 0 in both
    /// modes.
    /// </summary>
    private void SelectTargetPathPoint()
    {
        switch (EnumRouteFollowMethod)
        {
            case RouteFollowMethods.Loop:
                targetAiPathPointId++;
                if (targetAiPathPointId >= Route.childCount)
                {
                    targetAiPathPointId = 0;
                }
                break;

            case RouteFollowMethods.Reverse:
                if (isReversePath)
                {
                    targetAiPathPointId--;
                    if (targetAiPathPointId <= 0)
                    {
                        targetAiPathPointId = 0;
                        isReversePath = false;
                    }
                }
                else
                {
                    targetAiPathPointId++;
                    if (targetAiPathPointId >= (Route.childCount - 1))
                    {
                        targetAiPathPointId = (Route.childCount - 1);
                        isReversePath = true;
                    }
                }

                if (targetAiPathPointId >= Route.childCount)
                {
                    isReversePath = true;
                }
                break;
        }
    }

    private void FollowPath()
    {
        if (Route)
        {
            // Example: target (10, 5, 0) and enemy (9, 0, 1) give a squared XZ distance of 1 + 1 =
            // 2, which is under 4 for the default, so the next point is taken.
            float distSqr = (new Vector3(targetAiPathPoint.x, 0, targetAiPathPoint.z) - new Vector3(mTransform.position.x, 0, mTransform.position.z)).sqrMagnitude;
            if (distSqr < minDistToTargetPointSqr)
            {
                if (EnumEnemyType == EnemyTypes.Hybrid)
                {
                    // The integer Random.Range excludes 10, so the pause lasts 3 to 9 seconds.
                    timerPathPointDelay = Random.Range(3, 10);
                }
                SelectTargetPathPoint();
                targetAiPathPoint = Route.GetChild(targetAiPathPointId).position;
            }

            // The height is zeroed here; RotateCharacter later replaces it with the enemy's own
            // height.
            targetPosition = new Vector3(targetAiPathPoint.x, 0, targetAiPathPoint.z);
        }
        else
        {
            Debug.Log("Please assign route to this character: " + gameObject.name);
        }
    }

    private void SelectRandomTargetPos()
    {
        if (timerThink <= 0)
        {
            if (EnumEnemyState == EnemyStates.Casual)
            {
                // The integer Random.Range gives each coordinate a value from -200 to 199.
                targetPosition = new Vector3(Random.Range(-200, 200), 0, Random.Range(-200, 200));
                timerThink = Random.Range(TimeThink.x, TimeThink.y);
            }
            else if (EnumEnemyState == EnemyStates.Alert)
            {
                // In Alert without a cover setup, nothing is chosen and timerThink stays at or
                // below zero, so this branch is retried every frame.
                if (CanCover && CoverPointsHolder)
                {
                    if (coverPositions.Length > 0)
                    {
                        LookForCoverPositions();
                        targetPosition = selectedCoverPosition;
                        timerThink = Random.Range(TimeThink.x, TimeThink.y);
                    }
                    else
                    {
                        targetPosition = new Vector3(Random.Range(-200, 200), 0, Random.Range(-200, 200));
                        timerThink = Random.Range(TimeThink.x, TimeThink.y);
                    }
                }
            }
        }
        else
        {
            // Only counts down while positive, so a single call either picks a target or
            // decrements the timer, never both.
            timerThink -= Time.deltaTime;
        }
    }

    private void RotateCharacter()
    {
        if (isRotatingAllowed)
        {
            // Gravity is applied here because every moving behaviour calls RotateCharacter; while
            // airborne the enemy gets an extra falling Move this frame.
            if (mCharacterController)
            {
                isGrounded = GroundChecking();
                if (!isGrounded)
                {
                    // Gravity builds fall velocity by 90 times GravityMult per second while off
                    // the ground; landing sets it back to zero.
                    fallvelocity -= 90 * GravityMult * Time.deltaTime;

                    moveDirection.y = fallvelocity;
                    Move(moveDirection * ForwardMoveSpeed * Time.deltaTime);
                }
                else
                {
                    fallvelocity = 0f;
                }
            }

            // Levelling the target to the enemy's own height keeps the rotation to yaw only and
            // makes FindDirection's direction horizontal.
            targetPosition.y = mTransform.position.y;

            Quaternion rotation = Quaternion.LookRotation((targetPosition - mTransform.position).normalized);
            // A lerp factor of deltaTime times 5 is about 0.083 at 60 fps, so the enemy eases
            // toward the facing rather than snapping to it.
            mTransform.rotation = Quaternion.Lerp(mTransform.rotation, rotation, Time.deltaTime * 5.0f);
        }
    }

    private void FindDirection()
    {
        if (animState > 0)
        {
            // Normalised, so moveDirection's length stays at most about 1, and ForwardMoveSpeed
            // alone sets the step. For example, WalkSpeed 50 at 60 fps moves about 0.83 units per
            // frame.
            Vector3 targetDir = (targetPosition - mTransform.position).normalized;
            moveDirection = Vector3.Lerp(moveDirection, targetDir, Time.deltaTime * Slip);
        }
        else
        {
            moveDirection = Vector3.zero;
        }
    }

    // 0: idle, 1: walk, 2: jog
    private void SelectAnimation(int animId)
    {
        // Acts only when the id changes, so calling it every frame does not restart crossfades. An
        // id outside 0 to 2 updates animState but not EnumEnemyAnimState, so the previous state is
        // replayed.
        if (animState != animId)
        {
            animState = animId;
            switch (animState)
            {
                case 0:
                    EnumEnemyAnimState = EnemyAnimStates.Idle;
                    break;
                case 1:
                    EnumEnemyAnimState = EnemyAnimStates.Walk;
                    break;
                case 2:
                    EnumEnemyAnimState = EnemyAnimStates.Run;
                    break;
            }

            UpdateAnimation();
        }
    }

    private void UpdateAnimation()
    {
        if (DebugMessages)
        {
            print("UpdateAnimation()");
        }

        switch (EnumEnemyAnimState)
        {
            case EnemyAnimStates.Idle:
                StateIdle();
                break;

            case EnemyAnimStates.Walk:
                StateWalk();
                break;

            case EnemyAnimStates.Run:
                StateRun();
                break;
        }
    }

    private void StateIdle()
    {
        if (DebugMessages)
        {
            Debug.Log("StateIdle()");
        }

        // An Animator takes priority over legacy Animation; the speed float is 0, 0.5 or 1 for
        // idle, walk or run.
        if (mAnimator)
        {
            mAnimator.SetFloat(hashIdsScript.FltSpeed, 0);
        }
        else if (mAnimation)
        {
            mAnimation.CrossFade(AnimIdle, 0.3f);
        }
        else
        {
            Debug.LogError("Please assign Animator or Animation component.");
        }
    }

    private void StateWalk()
    {
        if (DebugMessages)
        {
            Debug.Log("StateWalk()");
        }

        if (mAnimator)
        {
            mAnimator.SetFloat(hashIdsScript.FltSpeed, 0.5f);
        }
        else if (mAnimation)
        {
            mAnimation.CrossFade(AnimWalk, 0.3f);
        }
        else
        {
            Debug.LogError("Please assign Animator or Animation component.");
        }

        ForwardMoveSpeed = WalkSpeed;
    }

    private void StateRun()
    {
        if (DebugMessages)
        {
            Debug.Log("StateRun()");
        }

        if (mAnimator)
        {
            mAnimator.SetFloat(hashIdsScript.FltSpeed, 1.0f);
        }
        else if (mAnimation)
        {
            mAnimation.CrossFade(AnimRun, 0.3f);
        }
        else
        {
            Debug.LogError("Please assign Animator or Animation component.");
        }

        ForwardMoveSpeed = RunSpeed;
    }

    /// <summary>
    /// The argument is a per-frame displacement. If both components exist, both are driven, and the
    /// Rigidbody receives that same displacement as its velocity.
    /// </summary>
    private void Move(Vector3 targetPos)
    {
        if (mCharacterController)
        {
            mCharacterController.Move(targetPos);
        }

        if (mRigidbody)
        {
            mRigidbody.velocity = targetPos;
        }
    }

    private void Shooting()
    {
        // Shooting acts only while timerThink is positive. The no-cover Stationary branches never
        // count timerThink down, so once ChangeEnemyType has set it the cycle repeats
        // indefinitely.
        if (timerThink > 0)
        {
            if (timerChangeShootAnimDelay <= 0)
            {
                // The integer range gives 1 to 4 seconds. When the delay runs out, CustomTimer
                // calls SelectShootingAnim, and the next call here starts a new delay, so the pose
                // is re-rolled every few seconds.
                timerChangeShootAnimDelay = Random.Range(1, 5);
            }
            else
            {
                SelectAnimation(0);
            }
        }
    }

    private void SelectShootingAnim()
    {
        // Clears every pose bool first, so exactly one pose bool is set afterwards.
        StopAllAnimations();

        // The integer range gives 0 or 1: 0 crouches and freezes turning, 1 shoots standing and
        // lets the enemy turn.
        randShootAnim = UnityEngine.Random.Range(0, 2);
        switch (randShootAnim)
        {
            case 0:
                mAnimator.SetBool(hashIdsScript.BoolCrouching, true);
                isRotatingAllowed = false;
                break;
            case 1:
                mAnimator.SetBool(hashIdsScript.BoolShooting, true);
                isRotatingAllowed = true;
                break;
        }
    }

    private void StopAllAnimations()
    {
        mAnimator.SetBool(hashIdsScript.BoolCrouching, false);
        // The dead flag is cleared as well, which FncResetEnemy relies on when it calls this.
        mAnimator.SetBool(hashIdsScript.BoolDead, false);
        mAnimator.SetBool(hashIdsScript.BoolShooting, false);
    }

    private void PlayerInSightAction()
    {
        if (IsPlayerInSight)
        {
            if (EnumEnemyState != EnemyStates.Alert)
            {
                EnumEnemyState = EnemyStates.Alert;
                mapMarkerScript.FncChangeMarkerSprite(1);
            }

            // The cover path has three steps across frames: choose a point while none is set, walk
            // to it until within MinDistFromCoverPos, then become Stationary.
            if (CanCover && CoverPointsHolder)
            {
                if (isInCover)
                {
                    EnumEnemyType = EnemyTypes.Stationary;
                }
                else if (selectedCoverPosition == new Vector3(0, 0, 0))
                {
                    LookForCoverPositions();
                }
                else
                {
                    targetPosition = selectedCoverPosition;

                    // Unlike FollowPath, this uses full 3D distance; with the default of 2.0 the
                    // threshold is 4.0.
                    float distSqr = (targetPosition - mTransform.position).sqrMagnitude;
                    if (distSqr < minDistFromCoverPosSqr)
                    {
                        isInCover = true;
                    }
                }
            }
            else
            {
                // The ray starts at the eye height captured in Start and aims at the player's
                // pivot.
                Vector3 rayOrigin = mTransform.position + new Vector3(0, eyeSightPosY, 0);
                Ray ray = new Ray(rayOrigin, (player.position - rayOrigin));
                RaycastHit hit;
                // The ray reaches up to 1000 units and ignores the EnemyEyeSight layer, so
                // colliders on that layer do not block it. The player counts as visible only if
                // the first collider hit is tagged Player.
                if (Physics.Raycast(ray, out hit, 1000, ignoreLayers))
                {
                    Debug.DrawRay(rayOrigin, player.position - rayOrigin, Color.blue);
                    if (hit.collider.CompareTag("Player"))
                    {
                        ChangeEnemyType(EnemyTypes.Stationary);
                    }
                }
            }

            if (CanFollow)
            {
                FollowPlayerTrail();
            }

            if (CanSearchForPlayer)
            {
                SearchForPlayer();
            }
        }
    }

    #region Covering functions
    private void LookForCoverPositions()
    {
        // Both helpers index coverPositions, so at least one cover point is required.
        if (CanCover && CoverPointsHolder)
        {
            switch (EnumTakingCoverMethod)
            {
                case TakingCoverMethods.ClosestCoverPoint:
                    LookForClosestCoverPoint();
                    break;

                case TakingCoverMethods.RandomCoverPoint:
                    LookForRandomCoverPoint();
                    break;
            }
        }
    }

    private void LookForClosestCoverPoint()
    {
        selectedCoverPosition = coverPositions[0];

        float distSqrToCoverPoint = (coverPositions[0] - mTransform.position).sqrMagnitude;

        for (int i = 0; i < coverPositions.Length; i++)
        {
            float distSqr = (coverPositions[i] - mTransform.position).sqrMagnitude;

            // A strict less-than keeps the earliest of equally close points. For example, squared
            // distances of 9, 4 and 4 select index 1.
            if (distSqr < distSqrToCoverPoint)
            {
                selectedCoverPosition = coverPositions[i];
                distSqrToCoverPoint = distSqr;
            }
        }
    }

    private void LookForRandomCoverPoint()
    {
        // The integer range excludes the array length, so any index can be chosen.
        int id = UnityEngine.Random.Range(0, coverPositions.Length);
        selectedCoverPosition = coverPositions[id];

        float distSqr = (new Vector3(selectedCoverPosition.x, 0, selectedCoverPosition.z) - new Vector3(mTransform.position.x, 0, mTransform.position.z)).sqrMagnitude;
        // If the drawn point is already within MinDistToTargetPoint on XZ, the enemy settles for
        // good: the route and cover are dropped and it becomes an Alert Stationary enemy.
        // FncResetEnemy restores these from the start values.
        if (distSqr < minDistToTargetPointSqr)
        {
            Route = null;
            CoverPointsHolder = null;

            isInCover = true;
            CanCover = false;

            EnumEnemyState = EnemyStates.Alert;
            EnumEnemyType = EnemyTypes.Stationary;

            SelectAnimation(0);
        }
    }

    private void MoveToCoverPosition()
    {
    }
    #endregion

    private void FollowPlayerTrail()
    {
    }

    private void SearchForPlayer()
    {
    }

    public float LifeTimeBullet = 3f;
    public float BulletSpread = 5.0f;
    public Vector2 Offset = new Vector2(0, 0);
    public void EventShootBullet()
    {
        if (GenericSingleton<ScManager>.Instance.IsMissionStarted)
        {
            if (Bullet)
            {
                // Pool id 1 supplies the bullet; when the pool has nothing free, the shot is
                // skipped silently.
                GameObject pooledBullet = GenericSingleton<PoolingManager>.Instance.FncGetPooledObject(1);
                if (pooledBullet == null) return;

                pooledBullet.transform.position = BulletSpawner.position;
                pooledBullet.transform.rotation = BulletSpawner.rotation;
                // Each axis gets a random value in plus or minus BulletSpread, plus Offset on x
                // and y in world axes, scaled by 0.001. With a spread of 5 that is at most 0.005
                // per axis, about 0.3 degrees.
                pooledBullet.transform.forward = BulletSpawner.transform.forward + (new Vector3(Random.Range(-BulletSpread, BulletSpread) + Offset.x, Random.Range(-BulletSpread, BulletSpread) + Offset.y, Random.Range(-BulletSpread, BulletSpread)) * .001f);
                pooledBullet.SetActive(true);

                // Activates the spawner's first child alongside each shot.
                BulletSpawner.GetChild(0).gameObject.SetActive(true);
                mAudioSource.PlayOneShot(SoundShoot);
            }
            else
            {
                Debug.LogError("Please assign bullet to this gameObject: " + gameObject.name);
            }
        }
    }

    public void FncPlayerInSight()
    {
        // The guard makes the marker sprite change once per sighting rather than every frame the
        // eye reports the player.
        if (!IsPlayerInSight)
        {
            IsPlayerInSight = true;

            EnumEnemyState = EnemyStates.Alert;
            mapMarkerScript.FncChangeMarkerSprite(1);
        }
    }

    public void FncPlayerOutOfSight()
    {
        if (IsPlayerInSight)
        {
            IsPlayerInSight = false;

            EnumEnemyState = EnemyStates.Casual;
            mapMarkerScript.FncChangeMarkerSprite(0);
        }
    }

    public float DistanceToGround = 0.1f;
    public bool GroundChecking()
    {
        // A CharacterController is itself a Collider, so this passes whenever RotateCharacter
        // calls it.
        if (GetComponent<Collider>())
        {
            // method 1: 
            if (mCharacterController.isGrounded)
            {
                return true;
            }
            else
            {
                // method 2: 
                Ray ray = new Ray(GetComponent<Collider>().bounds.center, -Vector3.up);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, DistanceToGround + 0.1f))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Restores the pose, type, route and cover captured in StartGetObjects, clears the timers and
    /// poses of the last attempt and returns to Casual; requires a DamageHandler on the same object.
    /// </summary>
    public void FncResetEnemy()
    {
        mTransform.position = startPos;
        mTransform.rotation = startRot;
        if (mRigidbody)
        {
            mRigidbody.velocity = new Vector3(0, 0, 0);
            mRigidbody.angularVelocity = new Vector3(0, 0, 0);
        }

        EnumEnemyType = startType;
        Route = startRoute;
        CoverPointsHolder = startCoverPointsHolder;
        CanCover = startCanCover;
        isInCover = false;
        isRotatingAllowed = true;
        // Zeroed timers make the first think after a reset pick a new target at once.
        timerThink = 0;
        timerPathPointDelay = 0;
        timerChangeShootAnimDelay = 0;
        if (mAnimator)
        {
            StopAllAnimations();
        }
        // Start heads for the route's starting point again and stands idle.
        Start();

        // Runs after Start so the enemy is Casual with marker sprite 0, but only if the player was
        // in sight.
        FncPlayerOutOfSight();
        GetComponent<DamageHandler>().FncRevive();
    }

    private void CustomTimer()
    {
        // Each timer is clamped to exactly zero, so the "<= 0" tests elsewhere hold and the
        // shooting-pose switch fires once per expiry.
        if (timerPathPointDelay > 0)
        {
            timerPathPointDelay -= Time.deltaTime;
            if (timerPathPointDelay <= 0)
            {
                timerPathPointDelay = 0;
            }
        }

        if (timerChangeShootAnimDelay > 0)
        {
            timerChangeShootAnimDelay -= Time.deltaTime;
            if (timerChangeShootAnimDelay <= 0)
            {
                timerChangeShootAnimDelay = 0;
                SelectShootingAnim();
            }
        }
    }

    /// <summary>
    /// Seconds until SelectRandomTargetPos picks the next target; ChangeEnemyType and FncResetEnemy
    /// also set it.
    /// </summary>
    private float timerThink;
    private Vector3 selectedCoverPosition;

    public GameObject Bullets;
    private bool isGrounded = false;
    /// <summary>
    /// Seconds a Hybrid enemy pauses at a reached route point.
    /// </summary>
    private float timerPathPointDelay;

    private float timerChangeShootAnimDelay;
}
