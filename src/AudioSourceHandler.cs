/*
 * Sets the attached AudioSource volume from saved preferences, using the music slider value for
 * GameBgMusic-tagged objects and the effects value otherwise, and reapplies it on each enable.
 */
using UnityEngine;

public class AudioSourceHandler : MonoBehaviour
{
    AudioSource mAudioSource;

    void OnEnable()
    {
        Start();
    }

    void Start()
    {
        mAudioSource = GetComponent<AudioSource>();

        if (CompareTag("GameBgMusic"))
        {
            mAudioSource.volume = PlayerPrefs.GetFloat("SdrMusicVal");
        }
        else
        {
            mAudioSource.volume = PlayerPrefs.GetFloat("SdrSfxVal");
        }
    }
}
