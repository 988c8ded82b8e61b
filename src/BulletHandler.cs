/*
 * Drives one pooled bullet from the moment it is enabled (fired) until it is disabled. Each enable
 * resets its state, plays the fire sound and, for player bullets, swaps to the action camera
 * placed beside the bullet. FixedUpdate keeps pushing it forward, and Update casts a short ray
 * ahead of it. A hit on the opposing side's tag applies damage through DamageHandler and leaves
 * the blast effect at the hit point. Any ray hit then disables the bullet, and OnDisable gives the
 * view back to the normal cameras.
 */
using UnityEngine;

public class BulletHandler : MonoBehaviour
{
    public float BulletDamage = 50f;
    public float BulletSpeed = 100f;

    public float ActionCameraDist = 10f;
    public float ForwardRayLength = 10f;

    Transform mTransform;
    Rigidbody mRigidbody;
    AudioSource mAudioSource;

    public GameObject BlastEffect;
    bool isBlasted;
    public AudioClip BulletFireSound;
    public AudioClip BulletHitSound;

    Transform mainCamera;
    Transform fpsCamera;
    Transform bulletActionCamera;
    BulletActionCameraHandler bulletActionCameraHandlerScript;

    AS_ActionPreset actionPreset;

    void Awake()
    {
        mTransform = transform;
        mRigidbody = GetComponent<Rigidbody>();
        mAudioSource = GetComponent<AudioSource>();

        // Looked up once per bullet instance, so the preset's Shoot runs when the pooled bullet is
        // created, not on each firing.
        AS_ActionCamera asAc = (AS_ActionCamera)FindObjectOfType(typeof(AS_ActionCamera));

        if (asAc != null)
        {
            actionPreset = asAc.GetPresets();

            if (actionPreset != null)
            {
                actionPreset.Shoot(gameObject);
            }
        }

        // OnEnable runs before Unity calls Start, so the camera references are filled here for the
        // first firing to use.
        Start();            
    }

    void Start ()
    {	
		if(gameObject.CompareTag("BulletPlayer"))
        {
            mainCamera = GenericSingleton<ScManager>.Instance.MainCamera.transform;
            fpsCamera = GenericSingleton<ScManager>.Instance.FpsCamera.transform;
            bulletActionCamera = GenericSingleton<ScManager>.Instance.BulletActionCamera.transform;
            bulletActionCameraHandlerScript = bulletActionCamera.GetComponent<BulletActionCameraHandler>();
        }            
	}

    void OnEnable()
    {
        BulletReset();
        mAudioSource.PlayOneShot(BulletFireSound);

        // Activating the action camera object runs BulletActionCameraHandler.OnEnable, which slows
        // time until OnDisable below deactivates it again.
        if (CompareTag("BulletPlayer"))
        {
            mainCamera.GetComponent<Camera>().enabled = false;
            fpsCamera.GetComponent<Camera>().enabled = false;
            bulletActionCamera.gameObject.SetActive(true);

            // The integer Random.Range excludes its upper bound, so this is 0 or 1: the camera
            // goes to the bullet's left or right by ActionCameraDist.
            int bulCamPos = Random.Range(0, 2);

            if (bulCamPos == 0)
            {
                bulletActionCamera.position = mTransform.position - mTransform.right * ActionCameraDist;
            }
            else
            {
                bulletActionCamera.position = mTransform.position + mTransform.right * ActionCameraDist;
            }

            bulletActionCameraHandlerScript.FncTargetBullet(mTransform);
            GenericSingleton<UiManager>.Instance.FncActionCameraActive(true);
        }
    }

    void OnDisable()
    {
        if (CompareTag("BulletPlayer"))
        {
            mainCamera.GetComponent<Camera>().enabled = true;
            fpsCamera.GetComponent<Camera>().enabled = true;
            bulletActionCamera.gameObject.SetActive(false);
            GenericSingleton<UiManager>.Instance.FncActionCameraActive(false);
        }
    }

    void Update()
    {
        RaycastHit forwardHit;

        // isBlasted keeps a bullet from applying damage twice. The ray reaches only
        // ForwardRayLength ahead, and any collider it meets ends the flight, whatever its tag.
        if (!isBlasted && Physics.Raycast(mTransform.position, mTransform.forward, out forwardHit, ForwardRayLength))
        {
            Debug.DrawRay(mTransform.position, mTransform.forward, Color.red, ForwardRayLength);

            if (CompareTag("BulletPlayer") && forwardHit.collider.CompareTag("Enemy"))
            {
                isBlasted = true;
                forwardHit.collider.GetComponent<DamageHandler>().FncApplyDamage(BulletDamage);

                if (BlastEffect)
                {
                    // Unparented, so the effect stays at the hit after the bullet is put away.
                    BlastEffect.transform.parent = null;
                    BlastEffect.transform.position = forwardHit.point;
                    BlastEffect.SetActive(true);
                }
            }

            if (CompareTag("BulletEnemy") && forwardHit.collider.CompareTag("Player"))
            {
                isBlasted = true;
                forwardHit.collider.GetComponent<DamageHandler>().FncApplyDamage(BulletDamage);

                if (BlastEffect)
                {
                    BlastEffect.transform.parent = null;
                    BlastEffect.transform.position = forwardHit.point;
                    BlastEffect.SetActive(true);
                }
            }

            // After a blast the reset waits for the next firing, which hides the effect.
            if (!isBlasted)
            {
                BulletReset();
            }
            gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // An impulse is added on every physics step, so speed keeps rising over the flight;
        // BulletReset clears it before the next firing.
        mRigidbody.AddForce(mTransform.forward * BulletSpeed, ForceMode.Impulse);
    }

    /// <summary>
    /// Puts the blast effect back at the bullet's local origin and hides it, and stops all motion
    /// so a reused bullet starts from rest.
    /// </summary>
    void BulletReset()
    {
        isBlasted = false;

        if (BlastEffect)
        {
            BlastEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
            BlastEffect.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            BlastEffect.SetActive(false);
        }

        mRigidbody.velocity = new Vector3(0f, 0f, 0f);
        mRigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
    }
}
