/*
 * Fills any unset level reference from this object's children: the player position from the first
 * child, the intro camera from the second and the enemy from the third.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public Transform PlayerPos;
    public Transform IntroCameraPos;
    public Transform Enemy;

    Transform mTransform;

    void Awake()
    {
        mTransform = transform;
        AwakeGetGameObjects();
    }

    /// <summary>
    /// Child order matters here, and a needed fallback throws if that child index does not exist.
    /// </summary>
    void AwakeGetGameObjects()
    {
        if (!PlayerPos)
        {
            PlayerPos = mTransform.GetChild(0);
        }

        if (!IntroCameraPos)
        {
            IntroCameraPos = mTransform.GetChild(1);
        }

        if (!Enemy)
        {
            Enemy = mTransform.GetChild(2);
        }
    }
}
