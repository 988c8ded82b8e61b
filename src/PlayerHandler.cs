/*
 * Plays the inhale and exhale clips on the attached AudioSource. The source is cached in Start, so
 * calls before Start have no source to play on.
 */
using UnityEngine;

public class PlayerHandler : MonoBehaviour
{
    public AudioClip SoundInhale;
    public AudioClip SoundExhale;

    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void FncInhale()
    {
        audioSource.PlayOneShot(SoundInhale);
    }

    public void FncExhale()
    {
        audioSource.PlayOneShot(SoundExhale);
    }
}
