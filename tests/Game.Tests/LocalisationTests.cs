using I2.Loc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class LocalisationTests
    {
        [Fact]
        public void ScriptLocalizationTermFollowsTheCurrentLanguage()
        {
            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
            Assert.Equal("Free Build", ScriptLocalization.Menu.FreeBuild);

            LocalizationManager.CurrentLanguage = "French";
            Assert.Equal("Construction libre", ScriptLocalization.Menu.FreeBuild);
            // A term with no French text falls back to the first language
            Assert.Equal("Press a new key for {0}", ScriptLocalization.Input.PressNew);
            // but the eSports blacklist, a pseudo-language, keeps its empty cells (RandomText takes the terms left empty)
            LocalizationManager.CurrentLanguage = "EsportsBlacklist";
            Assert.Equal("", ScriptLocalization.Get("RandomJob/Salutation_1"));

            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
        }
    }
}
