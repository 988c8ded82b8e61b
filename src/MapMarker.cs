using UnityEngine;

/// <summary>
/// The enemy's mark on the map: sprite 0 while casual, 1 once alert.
/// </summary>
public class MapMarker : MonoBehaviour
{
    public Sprite[] MarkerSprites;
    public SpriteRenderer MarkerRenderer;

    void Awake()
    {
        if (!MarkerRenderer)
        {
            MarkerRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }

    public void FncChangeMarkerSprite(int id)
    {
        MarkerRenderer.sprite = MarkerSprites[id];
    }
}
