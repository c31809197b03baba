using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.PlayerTests;

namespace Game.Tests
{
    // The workshop from the player's input lines: the door of a continued career, the cupboard, the inventory's tabs, the
    // name plate, decorations and wall calendar, and the props of the add-ons' workshops.
    public class PlayerWorkshopTests
    {
        static readonly string[] s_newCareer = { "wait 150", "click newGame", "click Workshop_V2", "click confirm", "wait 300", "click dismiss", "wait 5" };

        [Fact]
        public void ContinuedCareerEndsTheDayAtTheDoor()
        {
            InPlayer(() =>
            {
                Run(s_newCareer);
                int today = CareerStatus.Get().GetToday();
                Run("key Escape", "click save", "click New Save", "type enterSaveName My shop", "click back", "click mainMenu", "click yes", "wait 300");
                Run("click continue", "wait 400", "click dismiss", "wait 5", "click dismiss", "wait 5", "look door");
                Assert.Equal(GameMode.CAREER, GameController.Get().m_gameMode);
                // The door and the name plate waited for the loaded career's mode
                string[] screen = Screen();
                Assert.Contains("text: Leave the workshop", screen);
                Assert.Contains("companyName: PC Fixers", screen);
                Run("key Left Mouse Button", "wait 5", "click dismiss", "wait 5", "click endDay", "wait 300");
                Assert.Equal(today + 1, CareerStatus.Get().GetToday());
                Assert.Contains("[startWork: Start Work]", Screen());
            });
        }

        // Free Build has no door (a career's object); its benches hold PCs.
        [Fact]
        public void FreeBuildPcIsStoredInTheCupboardAndTakenBackOut()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click freePlay", "click Workshop_V2", "click confirm", "wait 300", "click dismiss", "wait 5", "look door");
                Assert.Null(Host.LookedAt);
                SaveLoadSystem saves = WorkshopController.Get().slsys;
                BenchSlot bench = saves.benchSlots.First(b => b.GetComputer() != null);
                string pc = bench.GetComputer().caseID.GetPart().m_uiName;
                Run("look " + bench.transform.root.name, "key Right Mouse Button", "wait 5", "look cupboard", "key Left Mouse Button", "wait 5");
                Assert.Single(saves.localSaveGame.computersInStorage);
                Run("key Left Mouse Button", "wait 5");
                Assert.Contains("[StoredPC(Clone): " + pc + "]", Screen());
                Run("click " + pc, "wait 5");
                Assert.Empty(saves.localSaveGame.computersInStorage);
                Assert.Equal(pc, WorkshopController.Get().GetCarriedComputer().caseID.GetPart().m_uiName);
            });
        }

        [Fact]
        public void InventoryTabsSwitchBetweenPartsWaterCoolingAndPeripherals()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click freePlay", "click Workshop_V2", "click confirm", "wait 300", "click dismiss", "wait 5", "key Tab", "wait 5");
                Assert.Contains("[PartsShop: Parts] (disabled)", Screen());
                Run("click Water Cooling", "wait 5");
                Assert.Contains("[WaterShop: Water Cooling] (disabled)", Screen());
                Assert.Contains("[CategoryButton(Clone): Radiators] (disabled)", Screen());
                Run("click Peripherals", "wait 5");
                Assert.Contains("[PeripheralShop: Peripherals] (disabled)", Screen());
                Run("click Parts", "wait 5");
                Assert.Contains("[CategoryButton(Clone): All parts] (disabled)", Screen());
            });
        }

        // The shares a new career can't reach in minutes are bought as accepting the offers' e-mails does.
        [Fact]
        public void NamePlateRenamesTheCompanyWithEnoughSharesDecorationsGoUpAndAwayAndTheCalendarOpens()
        {
            InPlayer(() =>
            {
                Run(s_newCareer);
                Run("look namePlate", "key Left Mouse Button", "wait 5");
                Assert.Contains("text: Own 51\u00A0% of the company to rename it", Screen());
                Assert.False(WorkshopUI.m_renameCompany.gameObject.activeSelf);
                Assert.True(CareerStatus.Get().BuyShare(1, CareerConstants.s_sharesToChangeName, 0));
                Run("look", "look namePlate", "key Left Mouse Button", "wait 5", "type input Byte Size Repairs", "click apply", "wait 5");
                Assert.Contains("companyName: Byte Size Repairs", Screen());
                Assert.False(WorkshopUI.m_renameCompany.gameObject.activeSelf);

                Run("look christmasSwitch");
                Assert.Contains("text: Christmas decorations", Screen());
                Run("key Left Mouse Button", "wait 5");
                Assert.Contains("text: Put decorations away", Screen());
                Assert.True(GameObject.Find("christmasDecorations") && !GameObject.Find("everydayDecorations"));
                Run("key Left Mouse Button", "wait 5");
                Assert.True(!GameObject.Find("christmasDecorations") && GameObject.Find("everydayDecorations"));

                Run("look wallCalendar", "key Left Mouse Button", "wait 5");
                Assert.Contains("monthYear: January 2018", Screen());
            });
        }

        // Each add-on owned by the test's own call (the GOG stand-in), with its files there.
        [Fact]
        public void RazerWorkshopHasItsSignInOnceOwned()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click newGame", "click Workshop_Razer", "click confirm", "wait 300", "click dismiss", "wait 5", "look razerLogIn");
                Assert.Equal("Workshop_Razer", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Contains("text: Razer sign in", Screen());
                Run("key Left Mouse Button", "wait 5");
                Assert.Equal(PCBS.GameState.WebBrowsingState, GameController.Get().GetCurrentGameState());
                Run("key Escape", "wait 5");
                Assert.Equal(PCBS.GameState.WalkingState, GameController.Get().GetCurrentGameState());
            }, () =>
            {
                File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "workshop_razer.bundle"), "");
                GogGalaxyManager.Instance.SetDlcInstalled(1000000001, true);
            });
        }

        [Fact]
        public void EsportsWorkshopHasItsSponsorsPropsOnceOwned()
        {
            InPlayer(() =>
            {
                PlayerEsportsTests.NewCareer("yes");
                Run("look videoWall");
                Assert.Contains("text: Use video wall", Screen());
                Run("key Left Mouse Button", "wait 5");
                Assert.Equal(0, WorkshopController.Get().VideoWallWallpaperIndex);
                Run("look jalnovexGPU");
                Assert.Contains("text: Inspect JALNOVEX GPU", Screen());
                Run("look vrGlasses", "key Left Mouse Button", "wait 5");
                Assert.Contains("text: Exit VR", Screen());
                Run("key Q", "wait 5", "look elevator");
                Assert.Contains("text: Use elevator", Screen());
                Run("key Left Mouse Button", "wait 150");
                Assert.Equal(3.5f, WorkshopController.Get().PlayerController.transform.position.y);
            }, OwnTheAddOn);
        }
    }
}
