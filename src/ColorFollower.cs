/*
 * Copies the color of UI graphics onto whatever Image, RawImage and Text sit on this object, every
 * frame. Awake first collects the local components. For each target slot left empty in the
 * Inspector, it takes the matching component from the parent. Update then writes each present
 * target's color onto every local graphic, or only its alpha when OnlyFollowAlpha is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorFollower : MonoBehaviour
{
	private Transform mTransform;
	private Image mImage;
	private RawImage mRawImage;
	private Text mText;

	public Image TargetImage;
	public RawImage TargetRawImage;
	public Text TargetText;
	public bool OnlyFollowAlpha;

	void Awake()
	{
		mTransform = transform;

		if (GetComponent<Image>())
		{
			mImage = GetComponent<Image>();
		}

		if (GetComponent<RawImage>())
		{
			mRawImage = GetComponent<RawImage>();
		}

		if (GetComponent<Text>())
		{
			mText = GetComponent<Text>();
		}

		// A target assigned in the Inspector is kept. Only an empty slot is filled from the
		// parent, and it stays null if the parent has no such component.
		if (!TargetImage && mTransform.parent.GetComponent<Image>())
		{
			TargetImage = transform.parent.GetComponent<Image>();
		}

		if (!TargetRawImage && mTransform.parent.GetComponent<RawImage>())
		{
			TargetRawImage = transform.parent.GetComponent<RawImage>();
		}

		if (!TargetText && mTransform.parent.GetComponent<Text>())
		{
			TargetText = transform.parent.GetComponent<Text>();
		}
	}

	void Update()
	{
		// The three target blocks run in the order Image, RawImage, Text, and each overwrites the
		// last. With both TargetImage and TargetText set, the Text's alpha or color is what
		// remains on the local graphics.
		if (OnlyFollowAlpha)
		{
			if (TargetImage)
			{
				if (mImage)
				{
					// The local RGB is kept and only alpha is taken. For example, a local (1, 0,
					// 0, 1) following a target with alpha 0.3 becomes (1, 0, 0, 0.3).
					mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, TargetImage.color.a);
				}

				if (mRawImage)
				{
					mRawImage.color = new Color(mRawImage.color.r, mRawImage.color.g, mRawImage.color.b, TargetImage.color.a);
				}

				if (mText)
				{
					mText.color = new Color(mText.color.r, mText.color.g, mText.color.b, TargetImage.color.a);
				}
			}

			if (TargetRawImage)
			{
				if (mImage)
				{
					mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, TargetRawImage.color.a);
				}

				if (mRawImage)
				{
					mRawImage.color = new Color(mRawImage.color.r, mRawImage.color.g, mRawImage.color.b, TargetRawImage.color.a);
				}

				if (mText)
				{
					mText.color = new Color(mText.color.r, mText.color.g, mText.color.b, TargetRawImage.color.a);
				}
			}

			if (TargetText)
			{
				if (mImage)
				{
					mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, TargetText.color.a);
				}

				if (mRawImage)
				{
					mRawImage.color = new Color(mRawImage.color.r, mRawImage.color.g, mRawImage.color.b, TargetText.color.a);
				}

				if (mText)
				{
					mText.color = new Color(mText.color.r, mText.color.g, mText.color.b, TargetText.color.a);
				}
			}
		}

		else
		{
			// Here the whole color, alpha included, replaces the local one, so any tint set on the
			// local graphic is lost each frame.
			if (TargetImage)
			{
				if (mImage)
				{
					mImage.color = TargetImage.color;
				}

				if (mRawImage)
				{
					mRawImage.color = TargetImage.color;
				}

				if (mText)
				{
					mText.color = TargetImage.color;
				}
			}

			if (TargetRawImage)
			{
				if (mImage)
				{
					mImage.color = TargetRawImage.color;
				}

				if (mRawImage)
				{
					mRawImage.color = TargetRawImage.color;
				}

				if (mText)
				{
					mText.color = TargetRawImage.color;
				}
			}

			if (TargetText)
			{
				if (mImage)
				{
					mImage.color = TargetText.color;
				}

				if (mRawImage)
				{
					mRawImage.color = TargetText.color;
				}

				if (mText)
				{
					mText.color = TargetText.color;
				}
			}
		}
	}
}
