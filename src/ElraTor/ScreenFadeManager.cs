/*
 * Fades a CanvasGroup's alpha along an animation curve over real time. StartFade resets the single
 * fade state, Update advances it each frame until it ends, and StartFadeAndWaitForCompletion lets
 * a coroutine wait for that end. A current time of -1 marks that no fade is running.
 */
using System.Collections;
using UnityEngine;

namespace ElraTor
{
	public class ScreenFadeManager : MonoBehaviour
	{
		public void StartFade(ScreenFadeManager.FadeType _type, float _time)
		{
			this.m_currFade.m_type = _type;
			this.m_currFade.m_totalTime = _time;
			this.m_currFade.m_currTime = 0f;
		}

		public IEnumerator StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType _type, float _time)
		{
			this.StartFade(_type, _time);
			while (!this.m_currFade.IsFadeComplete())
			{
				yield return new WaitForEndOfFrame();
			}
			yield break;
		}

		public bool IsFading()
		{
			// Reports whether the overlay is still visible, not whether a fade is running.
			return this.m_canvasGroup.alpha > 0.01f;
		}

		private void Update()
		{
			if (!this.m_currFade.IsFadeComplete())
			{
				// Unscaled time keeps fades moving while the time scale is zero.
				this.m_currFade.m_currTime += Time.unscaledDeltaTime;
				this.m_currFade.m_currTime = Mathf.Clamp(this.m_currFade.m_currTime, 0f, this.m_currFade.m_totalTime);
				float fadeProgress = this.m_currFade.m_currTime / this.m_currFade.m_totalTime;
				if (this.m_currFade.m_type == ScreenFadeManager.FadeType.FadeFromBlack)
				{
					// Reversing progress runs the same curve backwards; at 0.5 s of a 2 s fade,
					// progress 0.25 becomes 0.75.
					fadeProgress = 1f - fadeProgress;
				}
				this.m_canvasGroup.alpha = this.m_fadeCurve.Evaluate(fadeProgress);
				if (this.m_currFade.m_currTime >= this.m_currFade.m_totalTime)
				{
					this.m_currFade.m_currTime = -1f;
				}
			}
		}

		[SerializeField]
		private CanvasGroup m_canvasGroup;

		[SerializeField]
		private AnimationCurve m_fadeCurve;

		private ScreenFadeManager.SingleFade m_currFade = new ScreenFadeManager.SingleFade();

		public enum FadeType
		{
			FadeToBlack,
			FadeFromBlack
		}

		private class SingleFade
		{
			public bool IsFadeComplete()
			{
				return this.m_currTime == -1f;
			}

			public ScreenFadeManager.FadeType m_type;

			public float m_totalTime = -1f;

			public float m_currTime = -1f;
		}
	}
}
