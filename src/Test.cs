/*
 * Drives an animated character from the keyboard: held keys set crouch and shooting parameters on
 * its Animator, and P or O zeroes every cached rigidbody's velocity and turns the Animator off or
 * on. zUpdate, together with CustomTimer, slides an RTS camera toward a level button for MoveTime
 * seconds after T is pressed. CopyTransformsRecurse copies a pose from one hierarchy to another by
 * matching names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Test : MonoBehaviour
{
    /// <summary>
    /// This is the fraction of the remaining gap the camera Lerp closes per second; at 5 and 60
    /// fps, each frame closes about 8% of the gap.
    /// </summary>
    public float MoveSpeed = 5.0f;
    public float MoveTime = 2.0f;

    public Transform RtsCamera;
    public Transform LevelBtnsHolder;

    /// <summary>
    /// This is a 1-based level number, where 0 means locked and sends the camera to the last
    /// unlocked level instead.
    /// </summary>
    public int CurrentLevel;

    private Animator mAnimator;
    private Rigidbody[] rigidbodies;
    private Collider[] colliders;

    private bool canMove;
    private Transform myTransform;
    private Vector3 targetPos;

    private float timerMoveStop;

    private void Awake()
    {
        myTransform = transform;
        mAnimator = GetComponent<Animator>();
        rigidbodies = GetComponentsInChildren<Rigidbody>();
        colliders = GetComponentsInChildren<Collider>();
    }

    private void Start()
    {
        ChangeColliderState(true);
    }

    private void Update()
    {
        DetectBtnPress();
    }

    private void DetectBtnPress()
    {
        if (Input.GetKey(KeyCode.C))
            mAnimator.SetBool(GetComponent<HashIds>().BoolCrouching, true);

        if (Input.GetKeyUp(KeyCode.X))
            mAnimator.SetBool(GetComponent<HashIds>().BoolCrouching, false);

        if (Input.GetKey(KeyCode.F))
            mAnimator.SetTrigger(GetComponent<HashIds>().TgrShoot);

        if (Input.GetKey(KeyCode.G))
            mAnimator.SetBool(GetComponent<HashIds>().BoolShooting, true);
        else if (Input.GetKeyUp(KeyCode.G))
            mAnimator.SetBool(GetComponent<HashIds>().BoolShooting, false);

        if (Input.GetKey(KeyCode.R))
        {
            mAnimator.SetBool(GetComponent<HashIds>().BoolCrouching, false);
            mAnimator.SetBool(GetComponent<HashIds>().BoolShooting, false);
        }

        if (Input.GetKey(KeyCode.P))
        {
            print("Disable Animator.");
            // Velocities are zeroed first so no leftover speed carries over when the Animator is
            // switched off.
            ResetRigidBodiesVelocity();

            mAnimator.enabled = false;
            ChangeColliderState(false);
        }

        if (Input.GetKey(KeyCode.O))
        {
            print("Enable Animator.");
            ResetRigidBodiesVelocity();

            mAnimator.enabled = true;
        }
    }

    private void ResetRigidBodiesVelocity()
    {
        for (int i = 0; i < rigidbodies.Length; i++)
            rigidbodies[i].velocity = new Vector3(0.0f, 0.0f, 0.0f);
    }

    private void ChangeColliderState(bool isTrigger)
    {
    }

    /// <summary>
    /// Copies world position and rotation, but not scale, and then recurses into each child of dst
    /// whose name matches a direct child of src. Children with no match keep their own pose, and so
    /// do their subtrees.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, GameObject dst)
    {
        dst.transform.position = src.position;
        dst.transform.rotation = src.rotation;

        foreach (Transform child in dst.transform)
        {
            var curSrc = src.Find(child.name);

            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child.gameObject);
            }
        }
    }

    private void zUpdate()
    {
        CustomTimer();

        if (Input.GetKey(KeyCode.T))
        {
            canMove = true;
            timerMoveStop = MoveTime;

            // The stored unlocked count must be at least 1, because the child index is that count
            // minus 1; for example, with 3 levels unlocked, child 2 is chosen.
            if (CurrentLevel == 0)    // Locked level.
            {
                // Move camera to last unlocked level.
                targetPos = LevelBtnsHolder.GetChild(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + Prefs.TotalLevelsUnlocked) - 1).position;
            }
            else
            {
                // Move camera to current level.
                targetPos = LevelBtnsHolder.GetChild(CurrentLevel - 1).position;
            }

            // Keeping the camera's own height means it slides only horizontally above the buttons.
            targetPos.y = RtsCamera.position.y;
        }

        if (canMove)
        {
            RtsCamera.position = Vector3.Lerp(RtsCamera.position, targetPos, MoveSpeed * Time.deltaTime);
        }
    }

    private void CustomTimer()
    {
        if (timerMoveStop > 0)
        {
            timerMoveStop -= Time.deltaTime;
            // Clamping to zero stops the countdown. Holding T keeps resetting the timer, so
            // movement ends MoveTime seconds after T is released.
            if (timerMoveStop <= 0.0f)
            {
                timerMoveStop = 0.0f;
                canMove = false;
            }
        }
    }
}
