using UnityEngine;

/// <summary>
/// Keeps looking at Target and, with IsRotateAroundTarget, orbits it about the up axis at
/// RotateSpeed degrees per second.
/// </summary>
public class ObjectFollower : MonoBehaviour
{
    public Transform Target;
    public bool IsRotateAroundTarget;
    public float RotateSpeed = 20f;

    Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void Update()
    {
        if (!Target)
        {
            return;
        }

        if (IsRotateAroundTarget)
        {
            mTransform.RotateAround(Target.position, Vector3.up, RotateSpeed * Time.deltaTime);
        }

        mTransform.LookAt(Target);
    }
}
