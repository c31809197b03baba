// Stand-in for I2 Localization's I2.Loc.Localize component (puts its term's translation into the object's Text).
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            if (!string.IsNullOrEmpty(primary))
            {
                mTerm = primary;
            }
            OnLocalize(true);
        }

        public void OnLocalize(bool Force = false)
        {
            string translation = LocalizationManager.GetTermTranslation(mTerm);
            if (translation == null)
            {
                return;
            }
            // Only a UI Text is filled in this stub, whereas I2's Localize also drives other
            // targets such as TextMeshPro.
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = translation;
            }
        }

        private void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalizeAll;
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalizeAll;
        }

        private void OnLocalizeAll()
        {
            OnLocalize(true);
        }
    }
}
