// Stand-in for I2 Localization's I2.Loc.LocalizedString (a term that converts to its translation).
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString s)
        {
            return s.ToString();
        }

        public static implicit operator LocalizedString(string term)
        {
            return new LocalizedString { mTerm = term };
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(mTerm))
            {
                return string.Empty;
            }
            return LocalizationManager.GetTermTranslation(mTerm);
        }
    }
}
