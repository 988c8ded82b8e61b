/*
 * Runs an in-scene screen transition on a per-object fader rather than a singleton.
 * FncStartScreenTransition stores a callback and sets isScreenTransitionStarting. Update then runs
 * EndScene, which covers the screen in black and shows the loading image. EndScene calls the
 * callback once at full cover, and StartScene then fades back to clear and hides the fader object.
 * The loading image spins every frame around whichever axes are ticked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenTransitioner : MonoBehaviour
{
	public delegate void FncDelegate();
	public FncDelegate FncScreenTransitionDelegate;

	private Image mImg;
	public Image ImgFader;
	public Image ImgLoading;
	public float FadeSpeed = 1.5f;
	public float MinOpacityVal = 0.05f;
	public float MaxOpacityVal = 0.95f;
	/// <summary>
	/// Degrees per second, applied separately on each selected axis.
	/// </summary>
	public float ImgLoadingRotateSpeed = 200f;
	public bool RotateX;
	public bool RotateY;
	public bool RotateZ;
	public bool isScreenTransitionStarting;
	public bool isScreenTransitionEnding;
	private float loadingProgress;
	private int levelId;
	private string sceneName;

	void Awake()
	{
		mImg = GetComponent<Image>();

		if (!ImgFader)
		{
			ImgFader = transform.Find("Img_Fader").GetComponent<Image>();
		}

		if (!ImgLoading)
		{
			// GameObject.Find searches every active object in the loaded scenes by name. The
			// transform.Find above looks only among this object's children.
			ImgLoading = GameObject.Find("Img_LoadingScene").GetComponent<Image>();
		}
	}

	/// <summary>
	/// Each enable cancels any transition in progress and hides the fader.
	/// </summary>
	void OnEnable()
	{
		isScreenTransitionStarting = false;
		isScreenTransitionEnding = false;
		ImgFader.gameObject.SetActive(false);
	}

	void Update()
	{
		if (isScreenTransitionStarting)
		{
			EndScene();
		}

		if (isScreenTransitionEnding)
		{
			StartScene();
		}

		RotateImgLoading();
	}

	void RotateImgLoading()
	{
		if (ImgLoading)
		{
			if (RotateX)
			{
				ImgLoading.transform.Rotate(Vector3.right, ImgLoadingRotateSpeed * Time.deltaTime);
			}

			if (RotateY)
			{
				ImgLoading.transform.Rotate(Vector3.up, ImgLoadingRotateSpeed * Time.deltaTime);
			}

			if (RotateZ)
			{
				ImgLoading.transform.Rotate(Vector3.forward, ImgLoadingRotateSpeed * Time.deltaTime);
			}
		}
	}

	void FadeToClear()
	{
		ImgFader.color = Color.Lerp(ImgFader.color, Color.clear, FadeSpeed * Time.deltaTime);
	}

	void FadeToBlack()
	{
		ImgFader.color = Color.Lerp(ImgFader.color, Color.black, FadeSpeed * Time.deltaTime);
	}

	void StartScene()
	{
		FadeToClear();

		// The loading image is hidden once the screen is about 20 percent uncovered.
		if (ImgFader.color.a <= 0.8f && ImgLoading)
		{
			ImgLoading.gameObject.SetActive(false);
		}

		if (ImgFader.color.a <= MinOpacityVal)
		{
			ImgFader.color = Color.clear;
			ImgFader.enabled = false;
			ImgFader.gameObject.SetActive(false);
			isScreenTransitionEnding = false;
		}
	}

	void EndScene()
	{
		ImgFader.gameObject.SetActive(true);
		ImgFader.enabled = true;
		FadeToBlack();
		if (ImgFader.color.a >= MaxOpacityVal)
		{
			ImgFader.color = Color.black;

			if (ImgLoading)
			{
				ImgLoading.gameObject.SetActive(true);
			}

			// The phase switches from covering to uncovering before the callback runs, so the
			// callback's changes are revealed on the next frames.
			isScreenTransitionEnding = true;
			isScreenTransitionStarting = false;
			FncScreenTransitionDelegate();
		}
	}

	public void FncStartScreenTransition(FncDelegate fncScreenTransitionDelegate, bool isTranisitionStarting)
	{
		FncScreenTransitionDelegate = fncScreenTransitionDelegate;
		isScreenTransitionStarting = isTranisitionStarting;
	}
}
