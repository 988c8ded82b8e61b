/*
 * Looks up the player and the EnemyAi on the root object at start, but its raycast in Update and
 * its trigger handler take no action.
 */
using UnityEngine;

public class EyeSight : MonoBehaviour
{
    public float EyeSightRange = 20.0f;

    private Transform mTransform;
    private Transform player;
    private bool isPlayerInSight;
    private EnemyAi enemyAiScript;

    private void Start()
    {
        mTransform = transform;
        player = GenericSingleton<ScManager>.Instance.Player.transform;
        // transform.root is the topmost parent, so the EnemyAi must sit on the hierarchy's root
        // object.
        enemyAiScript = transform.root.GetComponent<EnemyAi>();
    }

    private void Update()
    {
        RaycastHit hitInfo;

        if (isPlayerInSight && Physics.Raycast(mTransform.position, player.position, out hitInfo))
        {
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
        }
    }
}
