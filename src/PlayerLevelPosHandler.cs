/*
 * Hides the first child when the level starts and holds horizontal and vertical limits as minimum
 * and maximum pairs.
 */
using UnityEngine;

public class PlayerLevelPosHandler : MonoBehaviour
{
    public Vector2 HorizontalLimits = new Vector2(-30f, 30f);
    public Vector2 VerticalLimits = new Vector2(-60f, 60f);

    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
