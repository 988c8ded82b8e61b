/*
 * Gives an enemy line-of-sight detection. Trigger events track whether a Player-tagged collider is
 * inside this object's trigger volume. While one is, Update casts a ray toward the player every
 * frame, and if the first collider hit is tagged Player, it calls FncPlayerInSight on the owning
 * EnemyAi.
 */
using UnityEngine;

public class EnemyEyeSight : MonoBehaviour
{
    public GameObject Self;
    public float EyeSightRange = 200.0f;

    private Transform mTransform;
    private Transform player;
    private bool isPlayerInTrigger;
    private bool isPlayerInSight;
    private EnemyAi enemyAiScript;

    private int layerMask;

    void Start()
    {
        mTransform = transform;
        player = GenericSingleton<ScManager>.Instance.Player.transform;

        // Self selects the owner explicitly; otherwise the nearest EnemyAi on this object or a
        // parent is used.
        if (Self)
        {
            enemyAiScript = Self.GetComponent<EnemyAi>();
        }
        else
        {
            enemyAiScript = transform.GetComponentInParent<EnemyAi>();
        }

        layerMask = 1 << LayerMask.NameToLayer("Player");
    }

    private void zUpdate()
    {
    }

    void Update()
    {
        if (isPlayerInTrigger)
        {
            RaycastHit hit;
            Vector3 dir = (player.position - mTransform.position);
            Ray ray = new Ray(mTransform.position, dir);
            // The ray has no length limit and no layer mask, so any collider between the eye and
            // the player blocks sight.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.CompareTag("Player"))
                {
                    Debug.DrawRay(mTransform.position, hit.point, Color.red);
                    isPlayerInSight = true;
                    enemyAiScript.FncPlayerInSight();
                }
                else
                {
                    Debug.DrawRay(mTransform.position, hit.point, Color.green);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInTrigger = false;
        }
    }
}
