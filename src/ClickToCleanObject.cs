/*
 * Drives the visual cleanliness of an object by scaling a root transform. SetCleanliness passes a
 * fraction to SetScale, which clamps it to 0..1, maps it through an animation curve and multiplies
 * by a maximum scale. Awake applies the fully clean value of 1. The object also stores its owning
 * workstation for callers to read back.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class ClickToCleanObject : MonoBehaviour
    {
        //Private:
        ExtendedWorkStation m_owner;

        //Serialized
        [SerializeField] Transform m_scaleRoot;
        [SerializeField] bool m_debugMode;
        [SerializeField] AnimationCurve m_scaleCurve;
        [SerializeField] float m_maxScale = 0.2f;
        [Range(0f, 1f)][SerializeField] float m_debugScrub = 1f;

        void Awake()
        {
            //Default:
            SetScale(1f);
        }

        private void OnDestroy() 
        {
        }

        void SetScale(float _factor)
        {
            _factor = Mathf.Clamp01(_factor);
            float evaluatedCurve = m_scaleCurve.Evaluate(_factor);

            Vector3 targetScale = Vector3.one * evaluatedCurve;
            // z is set before the multiply, so it ends as m_maxScale. For example, with the
            // default 0.2 and a curve value of 0.5, the scale is (0.1, 0.1, 0.2).
            targetScale.z = 1;
            m_scaleRoot.localScale = targetScale * m_maxScale;
        }

        public void SetOwner(ExtendedWorkStation _owner)
        {
            m_owner = _owner;
        }

        public ExtendedWorkStation GetOwner()
        {
            return m_owner;
        }

        public void SetCleanliness(float _fraction)
        {
            SetScale(_fraction);
        }
    }
}
