// Stand-in for Unity's UnityEngine.QualitySettings (six quality levels; holds the level and vSync count set).
namespace UnityEngine
{
    public static class QualitySettings
    {
        private const int kLevelCount = 6;
        private static int s_level = kLevelCount - 1;

        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel()
        {
            return s_level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            s_level = Mathf.Clamp(index, 0, kLevelCount - 1);
        }
    }
}
