/*
 * Converts animator state paths and parameter names into Animator hash ids once in Awake, so other
 * code can pass integers instead of strings. Until Awake runs, every field is still 0.
 */
using UnityEngine;

public class HashIds : MonoBehaviour
{
    public int StateDying;
    public int SateLocomotion;
    public int StateShout;
    public int StateIdle;
    public int StateWalk;
    public int StateRun;

    public int BoolDead;
    public int BoolSneaking;
    public int BoolShouting;
    public int BoolPlayerInSight;
    public int BoolOpen;
    public int BoolShooting;
    public int BoolCrouching;

    public int FltSpeed;
    public int FltShot;
    public int FltAimWeight;
    public int FltAngularSpeed;

    public int TgrShoot;

    void Awake()
    {
        // State ids hash the full layer-and-state path, so they match full-path state hashes; the
        // shout state sits on the Shouting layer, not Base Layer.
        StateDying = Animator.StringToHash("Base Layer.Dying");
        SateLocomotion = Animator.StringToHash("Base Layer.Locomotion");
        StateShout = Animator.StringToHash("Shouting.Shout");

        StateIdle = Animator.StringToHash("Base Layer.Idle");
        StateWalk = Animator.StringToHash("Base Layer.Walk");
        StateRun = Animator.StringToHash("Base Layer.Run");

        // Parameter ids hash the bare parameter name, as the Animator's Set and Get calls expect.
        BoolDead = Animator.StringToHash("Dead");
        BoolSneaking = Animator.StringToHash("Sneaking");
        BoolShouting = Animator.StringToHash("Shouting");
        BoolPlayerInSight = Animator.StringToHash("PlayerInSight");
        BoolOpen = Animator.StringToHash("Open");
        BoolShooting = Animator.StringToHash("Shooting");
        BoolCrouching = Animator.StringToHash("Crouching");

        // The Flt ids are for float parameters and TgrShoot for a trigger, as the field prefixes
        // indicate.
        FltSpeed = Animator.StringToHash("Speed");
        FltShot = Animator.StringToHash("Shot");
        FltAimWeight = Animator.StringToHash("AimWeight");
        FltAngularSpeed = Animator.StringToHash("AngularSpeed");

        TgrShoot = Animator.StringToHash("Shoot");
    }
}
