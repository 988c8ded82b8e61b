/*
 * Chase camera run each physics step. It eases its yaw toward the target's yaw and its height
 * toward Height above the target, then places itself Distance behind the target along the eased
 * yaw. Finally it looks at a point above the target's rigidbody center of mass, or above its
 * position when there is no rigidbody.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour
{
    private Transform mTransform;

    public Transform Target;
    public float Distance = 10f;
    public float Height = 5f;
    public float TargetHeightRatio = 0.5f;
    public float HeightDamping = 2f;
    public float RotationDamping = 3f;
    public bool FollowVelocity = true;
    public float VelocityDamping = 5f;

    private float wantedRotationAngle;

    private Vector3 lastPos = Vector3.zero;
    private Vector3 currentVelocity = Vector3.zero;

    [HideInInspector]
    public bool reset = true;

    void Awake()
    {
        mTransform = transform;
    }

    void FixedUpdate()
    {
        if (!Target)
        {
            return;
        }

        if (reset)
        {
            lastPos = Target.position;
            wantedRotationAngle = Target.eulerAngles.y;
            currentVelocity = Target.forward * 2f;
            reset = false;
        }


        // Flat speed in units per second; inside FixedUpdate, Time.deltaTime is the fixed step.
        Vector3 velocity = (Target.position - lastPos) / Time.deltaTime;
        velocity.y = 0;
        if (velocity.magnitude > 1)
        {
            currentVelocity = Vector3.Lerp(currentVelocity, velocity, VelocityDamping * Time.deltaTime);
            wantedRotationAngle = Mathf.Atan2(currentVelocity.x, currentVelocity.z) * 180 / Mathf.PI;
        }

        lastPos = Target.position;

        if (!FollowVelocity)
        {
            wantedRotationAngle = Target.transform.eulerAngles.y;
        }

        wantedRotationAngle = Target.eulerAngles.y;
        float wantedHeight = Target.position.y + Height;

        float currentRotationAngle = mTransform.eulerAngles.y;
        float currentHeight = mTransform.position.y;

        // Each step closes a share of the gap: with RotationDamping 3 and a 0.02 step, the yaw
        // moves 6% toward the wanted angle, and LerpAngle takes the shorter way around.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // The camera starts at the target, backs off Distance along the eased yaw, and then takes
        // the eased height.
        mTransform.position = Target.position;

        mTransform.position -= currentRotation * Vector3.forward * Distance;

        mTransform.position = new Vector3(mTransform.position.x, currentHeight, mTransform.position.z);

        mTransform.LookAt(Target);


        if (Target.GetComponent<Rigidbody>())
        {
            // Center of mass is scaled down by the target's scale before TransformPoint scales it
            // back up. For example, (0, 1, 0) at scale 2 becomes (0, 0.5, 0) locally and ends 1
            // unit above the pivot in world space.
            Vector3 Vector3 = Vector3.Scale(Target.GetComponent<Rigidbody>().centerOfMass,
                new Vector3(1f / Target.transform.localScale.x, 1f / Target.transform.localScale.y, 1f / Target.transform.localScale.z));
            Vector3 = Target.transform.TransformPoint(Vector3);
            // The view aims above that point by Height times TargetHeightRatio, which is 2.5 units
            // with the defaults.
            mTransform.LookAt(Vector3 + Vector3.up * Height * TargetHeightRatio);
        }
        else
        {
            mTransform.LookAt(Target.position + Vector3.up * Height * TargetHeightRatio);
        }
    }
}
