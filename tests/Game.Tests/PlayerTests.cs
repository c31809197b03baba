using System;
using System.IO;
using System.Linq;
using ElraTor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The program start: the player's scenes from the splash to a running career, driven by the player's own input lines.
    public class PlayerTests
    {
        [Fact]
        public void PlayerBootsToTheMenuAndStartsANewClassicCareer()
        {
            InPlayer(() =>
            {
                Run("wait 150");
                string[] menu = Screen();
                Assert.Equal("Menu_V2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                // The classic career is open at the first start; hard mode is not unlocked yet, the eSports add-on is not owned
                Assert.Contains("[newGame: New Game]", menu);
                Assert.DoesNotContain(menu, l => l.StartsWith("[newGameHard"));
                Assert.Contains("locked: (locked: not owned)", menu);
                Run("click options", "type language Français", "click apply", "key Escape");
                string[] french = Screen();
                Run("click options", "type language English", "click apply", "key Escape");
                Assert.Contains("[freePlay: Construction libre]", french);
                // A workshop not owned says why; Back goes from a workshop to the list, then to the menu
                Run("click newGame", "click Workshop_Razer", "click confirm");
                Assert.Contains("text: " + I2.Loc.ScriptLocalization.Menu.SCENE_BLOCKED_LINK, Screen());
                Run("click no", "click back", "wait 30", "click back", "wait 30");
                Assert.Contains("[newGame: New Game]", Screen());

                Run("click newGame", "click Workshop_V2", "click confirm", "wait 300");
                Assert.Equal("Workshop_V2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Equal(GameMode.CAREER, GameController.Get().m_gameMode);
                Assert.Contains("cash: " + PlayerStatus.ToString(CareerConstants.s_startingCash), Screen());
                Assert.NotEmpty(CareerStatus.GetState().m_messages);

                // The pause menu's save
                Run("key Escape", "key Escape", "click save", "click New Save", "type enterSaveName My shop");
                Assert.Contains(SaveLoadSystem.GetSaveGames(), s => s.m_header.m_saveName == "My shop" && s.m_header.m_gameMode == GameMode.CAREER);
            });
        }

        // Once the add-on is owned (the GOG stand-in's test setter) and its files are there, its career starts the story
        // in its first workshop from the shipped eSports tables.
        [Fact]
        public void PlayerStartsTheEsportsStoryOnceTheAddOnIsOwned()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click eSportsCareer", "click newGame", "wait 300");
                Assert.Equal("Workshop_DLC1_Starter", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Equal(GameMode.DLC_ESPORTS, GameController.Get().m_gameMode);
                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Assert.Equal("LEAGUE_1", story.Progression.CurrentEvent.ID);
                Assert.Equal("TEAM_A_1", story.Progression.CurrentTeam.ID);
            }, OwnTheAddOn);
        }

        // The add-on owned (the GOG stand-in's test setter) and its files there.
        internal static void OwnTheAddOn()
        {
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "esports.bundle"), "");
            GogGalaxyManager.Instance.SetDlcInstalled(1000000002, true);
        }

        // What the run printed: its warnings and errors.
        internal static StringWriter s_printed;

        // Runs `body` on the player's scenes, from the first, in a fresh run folder; `before` (the DLC's ownership) runs
        // before the first scene loads, and is taken back after. Nothing the run does throws (a warning may quote a caught
        // exception).
        internal static void InPlayer(Action body, Action before = null)
        {
            string folder = Directory.GetCurrentDirectory();
            string own = Path.Combine(Path.GetTempPath(), "player-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(own);
            Directory.SetCurrentDirectory(own);
            TextWriter error = Console.Error;
            s_printed = new StringWriter();
            Console.SetError(s_printed);
            try
            {
                Host.Reset();
                PlayerPrefs.DeleteAll();
                before?.Invoke();
                ConsolePlayer.Scenes.Register();
                UnityEngine.SceneManagement.SceneManager.LoadScene(ConsolePlayer.Scenes.First);
                body();
            }
            finally
            {
                GogGalaxyManager.Instance.SetDlcInstalled(1000000002, false);
                GogGalaxyManager.Instance.SetDlcInstalled(1000000001, false);
                Host.Reset();
                PlayerPrefs.DeleteAll();
                Directory.SetCurrentDirectory(folder);
                Directory.Delete(own, true);
                Console.SetError(error);
            }
            Assert.DoesNotContain(s_printed.ToString().Split('\n'), l => l.StartsWith("Exception:"));
        }

        internal static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                ConsolePlayer.Program.Run(line);
            }
        }

        internal static string[] Screen()
        {
            ConsolePlayer.Program.Screen(out string[] lines);
            return lines;
        }
    }
}
