using UnityEngine;

/// <summary>
/// Turns the player from touch-pad drags. The yaw turns the player about up from the rotation that
/// the level start gave it, and the pitch tilts the camera holder (the first child). Both stay
/// within the level's limits, which ScManager copies in: X for yaw, Y for pitch.
/// </summary>
public class FPSController : MonoBehaviour
{
    public float minimumX = -30f;
    public float maximumX = 30f;
    public float minimumY = -60f;
    public float maximumY = 60f;

    // Share of the aim speed left while the breath is held.
    public float HoldBreathAimMult = 0.3f;

    public Transform CameraHolder;

    Transform mTransform;
    Quaternion startRotation;
    float rotationX;
    float rotationY;
    float aimMult = 1f;
    Quaternion aimRotation;
    Quaternion aimHolderRotation;

    void Awake()
    {
        mTransform = transform;

        if (!CameraHolder)
        {
            CameraHolder = mTransform.GetChild(0);
        }
    }

    void OnEnable()
    {
        startRotation = mTransform.rotation;
        rotationX = 0f;
        rotationY = 0f;
    }

    public void Aim(Vector2 delta)
    {
        // A pose set from outside since the last aim, as a level start or replay sets it while
        // the player stays active, becomes the new base.
        if (!mTransform.rotation.Equals(aimRotation) || !CameraHolder.localRotation.Equals(aimHolderRotation))
        {
            OnEnable();
        }

        rotationX = Mathf.Clamp(rotationX + delta.x * aimMult, minimumX, maximumX);
        rotationY = Mathf.Clamp(rotationY + delta.y * aimMult, minimumY, maximumY);

        mTransform.rotation = startRotation * Quaternion.Euler(0f, rotationX, 0f);
        // A drag upwards looks up, which is a negative turn about the holder's x axis.
        CameraHolder.localRotation = Quaternion.Euler(-rotationY, 0f, 0f);
        aimRotation = mTransform.rotation;
        aimHolderRotation = CameraHolder.localRotation;
    }

    /// <summary>
    /// 1 gives full aim speed and 0 the slowed aim of a held breath; values between are blended.
    /// </summary>
    public void Holdbreath(float value)
    {
        aimMult = Mathf.Lerp(HoldBreathAimMult, 1f, value);
    }
}
