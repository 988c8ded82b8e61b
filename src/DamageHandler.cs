/*
 * Tracks health for a player or enemy and plays a random hurt clip on each hit. When health
 * reaches zero it swaps the object for a ragdoll on the ground below and tells ScManager, and for
 * the player also UiManager.
 */
using UnityEngine;

public class DamageHandler : MonoBehaviour
{
    public float TotalHealth = 100f;
    public float CurrentHealth = 100f;

    Transform mTransform;
    Rigidbody mRigidBody;
    AudioSource mAudioSource;

    public bool IsDead;
    public GameObject RagdollDummy;
    public AudioClip HitSound;
    public AudioClip[] HurtSounds;

    void Awake()
    {
        mTransform = transform;
        mRigidBody = GetComponent<Rigidbody>();
        mAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Pressing O calls Die directly, without touching health or IsDead.
        if (Input.GetKeyDown(KeyCode.O))
        {
            Die();
        }
    }

    public void FncApplyDamage(float damage)
    {
        if (!IsDead)
        {
            CurrentHealth -= damage;

            // The integer range excludes its upper bound, so any clip index can be picked; an
            // empty array leaves no valid index.
            int hurtRan = Random.Range(0, HurtSounds.Length);
            mAudioSource.PlayOneShot(HurtSounds[hurtRan]);

            if (CompareTag("Player"))
            {
                GenericSingleton<UiManager>.Instance.FncUpdatePlayerHealth(damage);
            }

            // Example: 100 health takes two 50-damage bullets, reaching 0 on the second, which is
            // clamped and triggers Die.
            if (CurrentHealth <= 0f)
            {
                CurrentHealth = 0f;
                IsDead = true;
                Die();
            }
        }
    }

    void Die()
    {
        // Without a ragdoll prefab, Die does nothing and the object stays active.
        if (RagdollDummy)
        {
            gameObject.SetActive(false);

            GameObject dummyInstance = Instantiate(RagdollDummy) as GameObject;

            RaycastHit ragHit;

            // The ragdoll lands on ground within 20 units below. Otherwise it is dropped by the
            // capsule height, which requires a CapsuleCollider.
            if (Physics.Raycast(mTransform.position, -Vector3.up, out ragHit, 20f))
            {
                dummyInstance.transform.position = ragHit.point;
                dummyInstance.transform.rotation = mTransform.rotation;
            }
            else
            {
                dummyInstance.transform.position = mTransform.position + new Vector3(0f, -GetComponent<CapsuleCollider>().height, 0f);
                dummyInstance.transform.rotation = mTransform.rotation;
            }

            if (CompareTag("Player"))
            {
                GenericSingleton<ScManager>.Instance.FncPlayerDied(dummyInstance.transform);
                GenericSingleton<UiManager>.Instance.FncPlayerDied();
            }

            if (CompareTag("Enemy"))
            {
                GenericSingleton<ScManager>.Instance.FncEnemyKilled(1);
            }

            Destroy(dummyInstance, 3f);
        }
    }

    /// <summary>
    /// Restores health and clears IsDead but does not reactivate an object that Die disabled.
    /// </summary>
    public void FncRevive()
    {
        CurrentHealth = TotalHealth;
        IsDead = false;
    }
}
