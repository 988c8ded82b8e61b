/*
 * Runs one-shot countdowns that end in a single callback. The scaled countdown uses Time.deltaTime
 * and pauses with the time scale, while the unscaled one keeps counting when the time scale is
 * zero.
 */
using UnityEngine;

public class TimerManager : GenericSingleton<TimerManager>
{
    public FncDelegate FncTimerDelegate;

    float timerScaledDelay;
    float timerUnScaledDelay;

    private void Update()
    {
        CustomTimer();
    }

    void CustomTimer()
    {
        if (timerScaledDelay > 0)
        {
            timerScaledDelay -= Time.deltaTime;
            if (timerScaledDelay <= 0)
            {
                timerScaledDelay = 0;
                FncTimerDelegate();
            }
        }
        if (timerUnScaledDelay > 0)
        {
            timerUnScaledDelay -= Time.unscaledDeltaTime;
            if (timerUnScaledDelay <= 0)
            {
                timerUnScaledDelay = 0;
                FncTimerDelegate();
            }
        }
    }
    
    public delegate void FncDelegate();

    /// <summary>
    /// Both starters write the same delegate field, so starting either timer replaces the callback
    /// the other will call.
    /// </summary>
    public void FncCustomScaledTimer(FncDelegate fncTimerDelegate, float timerDelay)
    {
        FncTimerDelegate = fncTimerDelegate;
        timerScaledDelay = timerDelay;
    }
    public void FncCustomUnScaledTimer(FncDelegate fncTimerDelegate, float timerDelay)
    {
        FncTimerDelegate = fncTimerDelegate;
        timerUnScaledDelay = timerDelay;
    }
}
