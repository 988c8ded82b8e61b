/*
 * Defines the option enums for bloom: HDR mode, screen blend mode, tweak level and lens flare
 * style.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode {
		Auto,
		On,
		Off
	}

	public enum BloomScreenBlendMode {
		Screen = 0,
		Add = 1,
	}

	public enum TweakMode34 {
		Basic,
		Complex
	}

	public enum LensflareStyle34 {
		Ghosting,
		Anamorphic,
		Combined
	}
}
