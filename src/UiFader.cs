using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image from its starting color toward FinalColor and hides or destroys the object, as
/// DestroyMethod says, once alpha reaches MinFadeToClearColor or less. Lerp only approaches the
/// target, so the threshold ends the fade; at FadeSpeed 2 and 60 fps, each frame closes about 3% of
/// the remaining gap.
/// </summary>
public class UiFader : MonoBehaviour
{
    public enum DestroyMethods { Hide, Destroy }
    public enum TimerTypes { Scaled, Unscaled }

    public DestroyMethods DestroyMethod;
    public TimerTypes TimerType;

    public float FadeStartDelay;
    public float FadeSpeed = 2.0f;

    public float MinFadeToClearColor = 0.05f;
    public float MaxFadeToOpaqueColor = 0.95f;

    public Color FinalColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    private Color startColor;
    private Image img;
    private float timerFadeStartDelay;

    private void Awake()
    {
        img = GetComponent<Image>();
        // Captured once, so every OnEnable restarts from the original color instead of the faded
        // one.
        startColor = img.color;
    }

    private void OnEnable()
    {
        img.color = startColor;
        timerFadeStartDelay = FadeStartDelay;
    }

    private void Update()
    {
        CustomTimer();

        if (timerFadeStartDelay <= 0.0f)
            ChangeColor();
    }

    private void ChangeColor()
    {
        if (img.color.a <= MinFadeToClearColor)
        {
            img.color = Color.clear;
            if (DestroyMethod == DestroyMethods.Destroy)
                Destroy(img.gameObject);
            else
                img.gameObject.SetActive(false);
        }

        FadeOut();
    }

    private void FadeOut()
    {
        if (TimerType == TimerTypes.Scaled)
            img.color = Color.Lerp(img.color, FinalColor, Time.deltaTime * FadeSpeed);
        else if (TimerType == TimerTypes.Unscaled)
            img.color = Color.Lerp(img.color, FinalColor, Time.unscaledDeltaTime * FadeSpeed);
    }

    private void CustomTimer()
    {
        if (timerFadeStartDelay > 0.0f)
        {
            // The start delay always counts scaled time, even when TimerType is Unscaled, so with
            // timeScale 0 the fade never starts.
            timerFadeStartDelay -= Time.deltaTime;
            if (timerFadeStartDelay <= 0.0f)
                timerFadeStartDelay = 0.0f;
        }
    }
}
