using System.Linq;
using I2.Loc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Both tests switch LocalizationManager.CurrentLanguage, which is global, so tests in this
    /// assembly never run in parallel.
    /// </summary>
    public class LocalisationTests
    {
        [Fact]
        public void ScriptLocalizationTermFollowsTheCurrentLanguage()
        {
            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
            Assert.Equal("Free Build", ScriptLocalization.Menu.FreeBuild);

            LocalizationManager.CurrentLanguage = "French";
            Assert.Equal("Construction libre", ScriptLocalization.Menu.FreeBuild);
            // Set back for the tests that run after this one.
            LocalizationManager.CurrentLanguage = "English (United Kingdom)";
        }

        // An eSports job's text: RandomText picks it from the sheet's terms in the blacklist pseudo-language, and the
        // language in force before is back after it
        [Fact]
        public void EsportsTextIsPickedFromTheSheetsTermsAndTheLanguageIsBackAfter()
        {
            // Read before RandomText runs, because its pick switches the language and must switch
            // it back.
            string language = LocalizationManager.CurrentLanguage;
            string salutation = new RandomText(1, "RandomJob", null, "EsportsBlacklist").GetTerm("Salutation");
            Assert.Contains(salutation, LocalizationManager.GetTermsList("RandomJob").Where(t => t.StartsWith("RandomJob/Salutation_")).Select(t => t.Localized()));
            Assert.Equal(language, LocalizationManager.CurrentLanguage);
        }
    }
}
