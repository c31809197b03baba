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

            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
        }
    }
}
