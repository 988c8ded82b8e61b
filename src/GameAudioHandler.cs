using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Persistent music source that is loud in the two menu scenes and quiet elsewhere. The scene names
/// must match exactly.
/// </summary>
public class GameAudioHandler : MonoBehaviour
{
    public float MinSoundVal = 0.2f;
    public float MidSoundVal = 0.5f;
    public float MaxSoundVal = 1f;

    AudioSource mAudioSource;

    void Awake()
    {
        mAudioSource = GetComponent<AudioSource>();

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        GameAudioHandler[] gameAudioArr = FindObjectsOfType<GameAudioHandler>();

        // After a scene load, a second handler can exist. The older copy is destroyed here, so the
        // one whose volume is set below is the one that stays.
        if (gameAudioArr.Length > 1)
        {
            Destroy((gameAudioArr[0] == this ? gameAudioArr[1] : gameAudioArr[0]).gameObject);
        }

        if (SceneManager.GetActiveScene().name == "S1_MainMenu" || SceneManager.GetActiveScene().name == "S2_SelectLevel")
        {
            mAudioSource.volume = MaxSoundVal;
        }
        else
        {
            mAudioSource.volume = MinSoundVal;
        }
    }
}
