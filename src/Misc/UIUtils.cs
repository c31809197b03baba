/*
 * Fades an Image fully in or out, first snapping its alpha to the opposite end so every fade has a
 * full range.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PCBS
{
    public class UIUtils : MonoBehaviour {

		public static void CrossFadeAlphaFixed( Image img, bool fadeIn, float fadeTime ) {
			float alpha = fadeIn ? 0 : 1, targetAlpha = fadeIn ? 1 : 0;

			img.canvasRenderer.SetAlpha( alpha );
			img.CrossFadeAlpha( targetAlpha, fadeTime, false );
		}

	}
}
