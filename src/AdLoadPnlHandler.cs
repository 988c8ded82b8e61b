/*
 * Counts down two timers from the moment the panel is enabled, using unscaled time so they still
 * run when Time.timeScale is slowed or zero. When the ad timer runs out it asks UiManager to show
 * the interstitial ad. When the hide timer runs out it hides the panel and passes the scene name
 * stored by FncAfterAdIsShown to SceneFader.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class AdLoadPnlHandler : MonoBehaviour
{
    public float TimerAd = 2f;
    public float TimerAdPnlHide = 3f;
    public Text TxtAdTimer;

    float timerAd;
    float timerAdPnlHide;

    string sceneName;

    void OnEnable()
    {
        timerAd = TimerAd;
        timerAdPnlHide = TimerAdPnlHide;
    }

    void Update()
    {
        CustomTimer();

        if (TxtAdTimer)
        {
            // The label shows whole seconds left, cut down rather than rounded: 1.7 seconds
            // displays as "1".
            TxtAdTimer.text = ((int)timerAd).ToString();
        }
    }

    public void FncAfterAdIsShown(string scName)
    {
        sceneName = scName;
    }

    void CustomTimer()
    {
        if (timerAd > 0)
        {
            timerAd -= Time.unscaledDeltaTime;

            if (timerAd <= 0)
            {
                timerAd = 0f;

                GenericSingleton<UiManager>.Instance.FncShowAdmobInterstitialAd();
            }
        }

        if (timerAdPnlHide > 0)
        {
            timerAdPnlHide -= Time.unscaledDeltaTime;

            if (timerAdPnlHide <= 0)
            {
                timerAdPnlHide = 0f;

                gameObject.SetActive(false);

                if (sceneName != string.Empty)
                {
                    GenericSingleton<SceneFader>.Instance.FncLoadScene(sceneName);
                }
            }
        }
    }
}
