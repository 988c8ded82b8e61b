// Stand-in for the Standard Assets image effect: it holds the saturation the game sets; nothing is
// rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public float saturation = 1f;
    }
}
