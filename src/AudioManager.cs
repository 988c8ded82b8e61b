/*
 * Holds the shared sound-effect and music volume levels, both starting at full volume (1).
 */
using UnityEngine;

public class AudioManager : GenericSingleton<AudioManager>
{
    public float SfxVolume = 1f;
    public float MusicVolume = 1f;

    void Awake()
    {
    }
}
