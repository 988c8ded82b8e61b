/*
 * Slows the whole game while the bullet action camera is active. Enabling sets Time.timeScale to
 * StartTimeScale and scales the physics step to match, and disabling restores both.
 * FncTargetBullet gives the bullet to the SmoothFollowCSharp on the same object so the camera
 * chases it.
 */
using UnityEngine;

public class BulletActionCameraHandler : MonoBehaviour
{
    public float StartTimeScale = 0.4f;
    public float MidTimeScale = 0.2f;
    public float FinalTimeScale = 0.7f;

    public float TimerStartTimeScale = 1f;
    public float TimerMidTimeScale = 1f;
    public float TimerFinalTimeScale = 0.5f;

    Transform mTransform;

    public Transform Target;

    float timerStartTimeScale;
    float timerMidTimeScale;
    float timerFinalTimeScale;

    bool isLastEnemy;
    float startFixedDeltaTime;

    SmoothFollowCSharp smoothFollowCSharpScript;

    void Awake()
    {
        mTransform = transform;
        // OnEnable and FncTargetBullet can run before Unity's own Start, so the follow script
        // reference is fetched here first.
        Start();
    }

    void Start()
    {
        smoothFollowCSharpScript = GetComponent<SmoothFollowCSharp>();
    }

    void OnEnable()
    {
        // The step is saved so OnDisable can restore it exactly: with 0.02 and a scale of 0.4,
        // physics runs every 0.008 seconds while active.
        startFixedDeltaTime = Time.fixedDeltaTime;
        Time.timeScale = StartTimeScale;
        Time.fixedDeltaTime *= Time.timeScale;
    }

    void OnDisable()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = startFixedDeltaTime;
    }

    void zUpdate()
    {
        if (isLastEnemy)
        {
            mTransform.LookAt(Target.position);
        }
    }

    public void FncTargetBullet(Transform targetBullet)
    {
        Target = targetBullet;
        smoothFollowCSharpScript.Target = Target;
    }
}
