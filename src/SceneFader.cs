/*
 * Provides a singleton full-screen fade around scene loads and in-scene screen transitions. Update
 * drives two independent phases from isSceneStarting and isSceneEnding. StartScene fades ImgFader
 * toward SceneStartColor and then disables it. EndScene fades it toward SceneEndColor and shows
 * the progress indicators. FncLoadScene pairs the fade-out with an asynchronous load.
 * FncStartScreenTransition fades out, calls the stored callback at full cover, then fades back in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneFader : GenericSingleton<SceneFader>
{
	public delegate void FncDelegate();
	public FncDelegate FncScreenTransitionDelegate;
	public GameObject SceneFaderBodyHolder;
	public Image ImgFader;
	public Image ImgProgressBar;
	public Image ImgProgressWheel;

	public Color SceneStartColor = Color.clear;
	public Color SceneEndColor = Color.white;
	public float FadeSpeed = 1.5f;
	public float MinOpacityVal = 0.05f;
	public float MaxOpacityVal = 0.95f;

	/// <summary>
	/// Starts true so the first frames after creation fade the screen in.
	/// </summary>
	private bool isSceneStarting = true;
	private bool isSceneEnding;
	private bool isScreenTransition;
	private float loadingProgress;
	private int levelId;
	private string sceneName;

	void Awake()
	{
		if (!ImgFader)
		{
			ImgFader = transform.Find("Img_Fader").GetComponent<Image>();
		}
	}

	void Update()
	{
		if (isSceneStarting)
		{
			StartScene();
		}

		if (isSceneEnding)
		{
			EndScene();
		}
	}

	void FadeToClear()
	{
		ImgFader.color = Color.Lerp(ImgFader.color, SceneStartColor, FadeSpeed * Time.deltaTime);
	}

	void FadeToBlack()
	{
		ImgFader.color = Color.Lerp(ImgFader.color, SceneEndColor, FadeSpeed * Time.deltaTime);
	}

	void StartScene()
	{
		FadeToClear();
		SceneFaderBodyHolder.SetActive(false);

		// At alpha 0.8 or below the progress indicators are hidden, before the fade itself
		// completes.
		if (ImgFader.color.a <= 0.8f)
		{
			if (ImgProgressBar)
			{
				ImgProgressBar.gameObject.SetActive(false);
			}

			if (ImgProgressWheel)
			{
				ImgProgressWheel.gameObject.SetActive(false);
			}
		}

		if (ImgFader.color.a <= MinOpacityVal)
		{
			ImgFader.color = SceneStartColor;
			ImgFader.enabled = false;
			isSceneStarting = false;
		}
	}

	void EndScene()
	{
		ImgFader.enabled = true;
		FadeToBlack();
		if (ImgFader.color.a >= MaxOpacityVal)
		{
			ImgFader.color = SceneEndColor;

			if (ImgProgressBar)
			{
				ImgProgressBar.gameObject.SetActive(true);
			}

			if (ImgProgressWheel)
			{
				ImgProgressWheel.gameObject.SetActive(true);
			}

			isSceneEnding = false;
			SceneFaderBodyHolder.SetActive(true);

			// The fade-in is armed before the callback runs, so whatever the callback changes is
			// revealed by the following frames.
			if (isScreenTransition)
			{
				isSceneStarting = true;
				FncScreenTransitionDelegate();
				isScreenTransition = false;
			}
		}
	}

	public void FncLoadScene(string scName)
	{
		sceneName = scName;
		isSceneEnding = true;
		// Loading begins in the same frame as the fade-out; the two proceed side by side rather
		// than one after the other.
		StartCoroutine(LoadNewScene(sceneName));
	}

	IEnumerator LoadNewScene(string sceneName)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

		while (!async.isDone)
		{
			// progress is the AsyncOperation's value between 0 and 1. The wheel turns a fixed 50
			// degrees per frame, so its speed follows the frame rate.
			loadingProgress = async.progress;
			if (ImgProgressBar)
			{
				ImgProgressBar.fillAmount = loadingProgress;
			}

			if (ImgProgressWheel)
			{
				ImgProgressWheel.rectTransform.Rotate(Vector3.forward, 50f);
			}

			yield return null;
		}
	}

	/// <summary>
	/// Passing false stores the callback but clears isSceneEnding, which stops a fade-out already
	/// under way.
	/// </summary>
	public void FncStartScreenTransition(FncDelegate fncScreenTransitionDelegate, bool isTranisitionStarting)
	{
		FncScreenTransitionDelegate = fncScreenTransitionDelegate;
		isScreenTransition = isTranisitionStarting;
		isSceneEnding = isTranisitionStarting;

	}
}
