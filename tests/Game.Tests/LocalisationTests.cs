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

            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
        }
    }
}
