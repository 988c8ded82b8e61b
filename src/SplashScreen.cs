/*
 * Shows the splash object only in "S1_MainMenu" and only the first time there per application run.
 * The static isGameStarted survives scene reloads, so later visits and any other scene deactivate
 * the object at once. On the first visit it hides itself after DisplayTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public enum TimerTypes
	{
		Scaled,
		Unscaled
	}

	public TimerTypes TimerType;

	private static bool isGameStarted;
	private float timerDisplayDuration;
	public float DisplayTime = 3f;

	void Start()
	{
		CheckForValidity();
	}

	void CheckForValidity()
	{
		if (SceneManager.GetActiveScene().name == "S1_MainMenu")
		{
			if (!isGameStarted)
			{
				timerDisplayDuration = DisplayTime;
				isGameStarted = true;
			}

			else
			{
				gameObject.SetActive(false);
			}
		}

		else
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		CustomTimer();
	}

	void CustomTimer()
	{
		if (timerDisplayDuration > 0)
		{
			if (TimerType == TimerTypes.Scaled)
			{
				timerDisplayDuration -= Time.deltaTime;
			}

			else
			{
				// Unscaled time keeps counting while Time.timeScale is 0, such as during a pause.
				timerDisplayDuration -= Time.unscaledDeltaTime;
			}

			if (timerDisplayDuration <= 0)
			{
				timerDisplayDuration = 0;
				gameObject.SetActive(false);
			}
		}
	}
}
