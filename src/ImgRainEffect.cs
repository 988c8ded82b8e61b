/*
 * Runs a cycling rain overlay: a RawImage whose texture scrolls while it rains, with rain audio
 * and random thunder from the AudioSource on the same object. CustomTimer alternates a dry
 * countdown and a rain countdown, each drawn from an Inspector range. It raises isRainStarting and
 * isRainEnding, which Update turns into per-frame fades through StartRain and EndRain. Nothing
 * happens until ScManager reports a started mission, and turning the "TglRain" preference off
 * returns everything to the dry, hidden state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgRainEffect : MonoBehaviour
{
	private AudioSource mAudioSource;
	private RawImage rImgRain;

	public AudioClip SoundRain;
	public AudioClip SoundThunder;

	[Space(5.0f)]
	public Color InitialColor = new Color(1f, 1f, 1f, 0f);
	public Color TargetColor = new Color(1f, 1f, 1f, 1f);

	[Space(5.0f)]
	public float FadeSpeed = 2.0f;
	public float MinOpacityVal = 0.05f;
	public float MaxOpacityVal = 0.95f;

	[Space(5.0f)]
	public Vector2 RainfallTimeRange = new Vector2(10f, 15f);
	public Vector2 RainStopTimeRange = new Vector2(15f, 20f);
	public Vector2 ThunderTimeGap = new Vector2(1f, 5f);

	/// <summary>
	/// The countdowns are serialized so their live values can be watched in the Inspector.
	/// </summary>
	[SerializeField]
	private float timerRaining;

	[SerializeField]
	private float timerNotRaining;

	[SerializeField]
	private float timerTillThunder;
	
	[Space(5.0f)]
	public Vector2 Speed = new Vector2(0, 2f);

	/// <summary>
	/// isRaining spans the whole wet period including both fades. isRainStarting and isRainEnding
	/// mark only the fade-in and fade-out phases.
	/// </summary>
	private bool isRaining;
	private bool isRainStarting;
	private bool isRainEnding;

	void Awake()
	{
		if (GetComponent<AudioSource>())
		{
			mAudioSource = GetComponent<AudioSource>();
		}

		if (GetComponent<RawImage>())
		{
			rImgRain = GetComponent<RawImage>();
			rImgRain.color = InitialColor;
		}
	}

	void OnEnable()
	{
		// Each enable begins with a dry spell, 15 to 20 seconds with the default range.
		timerNotRaining = Random.Range(RainStopTimeRange.x, RainStopTimeRange.y);
	}

	void Update()
	{
		if (ScManager.Instance.IsMissionStarted)
		{
			if (PlayerPrefs.GetInt("TglRain") == 1)
			{
				CustomTimer();

				if (rImgRain)
				{
					if (isRainStarting)
					{
						StartRain();
					}

					if (isRainEnding)
					{
						EndRain();
					}

					if (isRaining)
					{
						// The uvRect offset advances by Speed per second. The default (0, 2)
						// slides the texture two full heights per second, and the offset grows
						// without bound.
						float x = rImgRain.uvRect.x + Speed.x * Time.deltaTime;
						float y = rImgRain.uvRect.y + Speed.y * Time.deltaTime;

						rImgRain.uvRect = new Rect(new Vector2(x, y), new Vector2(rImgRain.uvRect.width, rImgRain.uvRect.height));
					}
				}
			}

			else
			{
				// This runs every frame while the preference is off, re-rolling the dry countdown
				// each time. Re-enabling rain therefore always starts a fresh dry spell.
				ResetRain();
			}
		}
	}

	void FadeIn()
	{
		// Lerp with t = FadeSpeed * deltaTime closes a fraction of the remaining gap each frame.
		// At 60 fps and speed 2, t is about 0.033, so the target is only approached. That is why
		// StartRain and EndRain snap at a threshold.
		rImgRain.color = Color.Lerp(rImgRain.color, TargetColor, FadeSpeed * Time.deltaTime);
		mAudioSource.volume = Mathf.Lerp(mAudioSource.volume, 1f, FadeSpeed * Time.deltaTime);
	}

	void FadeOut()
	{
		rImgRain.color = Color.Lerp(rImgRain.color, InitialColor, FadeSpeed * Time.deltaTime);
		mAudioSource.volume = Mathf.Lerp(mAudioSource.volume, 0f, FadeSpeed * Time.deltaTime);
	}

	void StartRain()
	{
		rImgRain.enabled = true;
		FadeIn();
		// Past MaxOpacityVal the color snaps to plain white whatever TargetColor is, volume goes
		// to full, and the fade-in phase ends.
		if (rImgRain.color.a >= MaxOpacityVal)
		{
			rImgRain.color = Color.white;
			mAudioSource.volume = 1f;
			isRainStarting = false;
		}
	}

	void EndRain()
	{
		FadeOut();
		// Below MinOpacityVal the overlay is hidden and audio stopped. Clearing isRaining here
		// also halts scrolling and the thunder countdown.
		if (rImgRain.color.a <= MinOpacityVal)
		{
			rImgRain.color = Color.clear;
			mAudioSource.volume = 0f;
			mAudioSource.Stop();
			rImgRain.enabled = false;
			isRainEnding = false;
			isRaining = false;
		}
	}

	void ResetRain()
	{
		isRaining = false;
		isRainStarting = false;
		isRainEnding = false;
		timerNotRaining = Random.Range(RainStopTimeRange.x, RainStopTimeRange.y);
		rImgRain.color = InitialColor;
		// The scroll offset goes back to zero; the texture keeps its size.
		rImgRain.uvRect = new Rect(new Vector2(0, 0), new Vector2(rImgRain.uvRect.width, rImgRain.uvRect.height));
		rImgRain.enabled = false;
		mAudioSource.Stop();
	}

	void CustomTimer()
	{
		if (timerNotRaining > 0)
		{
			timerNotRaining -= Time.deltaTime;
			if (timerNotRaining <= 0)
			{
				// Pinning the dry timer at zero idles this branch until the rain's end re-arms it.
				timerNotRaining = 0;
				timerRaining = Random.Range(RainfallTimeRange.x, RainfallTimeRange.y);
				timerTillThunder = Random.Range(ThunderTimeGap.x, ThunderTimeGap.y);
				isRainStarting = true;
				isRaining = true;
				mAudioSource.Play();
			}
		}
		
		if (timerRaining > 0)
		{
			timerRaining -= Time.deltaTime;
			
			if (timerRaining <= 0)
			{
				timerRaining = 0;
				// The dry countdown restarts at the moment rain ends, so it runs while the
				// fade-out is still in progress.
				timerNotRaining = Random.Range(RainStopTimeRange.x, RainStopTimeRange.y);
				isRainEnding = true;
			}
		}

		// Thunder counts only while isRaining, so it can still fire during the fade-out. A null
		// SoundThunder skips it entirely.
		if (timerTillThunder > 0 && SoundThunder && isRaining)
		{
			timerTillThunder -= Time.deltaTime;
			
			if (timerTillThunder <= 0)
			{
				timerTillThunder = 0;
				timerTillThunder = Random.Range(ThunderTimeGap.x, ThunderTimeGap.y);
				mAudioSource.PlayOneShot(SoundThunder);
			}
		}
	}
}
