using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.PlayerTests;

namespace Game.Tests
{
    // The desk PC's apps from the player: installed with Add Programs and used through the player's input lines.
    public class PlayerAppsTests
    {
        // A new career (at `kudos`, its tutorials dismissed) at the desk PC, with Add/Remove Programs open.
        static void DeskPc(int kudos = 0)
        {
            // Starts a new career and dismisses its tutorials. The second click on Add or remove
            // programs completes the double click that opens it.
            Run("wait 150", "click newGame", "click Workshop_V2", "click confirm", "wait 300");
            CareerStatus.Get().AddKudos(kudos);
            Dismiss();
            Run("look monitor", "key Left Mouse Button", "wait 5", "click Add or remove programs", "click Add or remove programs");
        }

        // Dismisses the tutorials that have popped up.
        static void Dismiss()
        {
            // Loops because dismissing one tutorial can bring up the next.
            while (Screen().Contains("[dismiss: OK]"))
            {
                Run("click dismiss", "wait 2");
            }
        }

        // Clicks, dismissing the tutorials that pop up first.
        static void Click(params string[] names)
        {
            foreach (string name in names)
            {
                // A tutorial can cover the target, so it is dismissed before every click.
                Dismiss();
                Run("click " + name, "wait 2");
            }
        }

        // Installs the programs with Add Programs (a double click on each), then restarts the PC.
        static void Install(params string[] programs)
        {
            foreach (string program in programs)
            {
                // Only the last program accepts the restart; the others decline it. The check
                // compares names, so an earlier program with the same name as the last would
                // restart early.
                Run("click " + program, "click " + program, "wait 300", program == programs.Last() ? "click restartYes" : "click restartNo");
            }
            // Waits out the restart.
            Run("wait 900");
        }

        // Opens a program from its desktop icon (a double click).
        static void Open(string program)
        {
            // Closes the window in front first so the desktop icon can be reached.
            Run("click close", "click " + program, "click " + program, "wait 5");
        }

        static ComputerSave Desk()
        {
            // Whichever VirtualComputer Unity finds first, which is the desk PC while it is the
            // only one.
            return UnityEngine.Object.FindObjectOfType<VirtualComputer>().GetComputer();
        }

        static bool Owns(string id)
        {
            return CareerStatus.Get().GetInventory().Any(x => x.GetPartId() == id);
        }

        // A grey 3x2 JPEG picture.
        const string Jpeg3x2 = "/9j/2wBDAAEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQH/wAALCAACAAMBAREA/8QAJgABAAAAAAAAAAAAAAAAAAAAABABAAAAAAAAAAAAAAAAAAAAAP/aAAgBAQAAPwA//9k=";

        // The key bindings' rows name their actions; then at level 1 the shop refuses an order beyond the bank's limit and
        // sells two parts for next-day delivery (they arrive the day after) and two programs; 3DMark scores the desk PC, HW
        // Monitor shows its temperatures, Will It Run and Rank list their results, notes are added, edited and deleted, the
        // music player shows its soundtrack, plays, skips and lists the radio, a wallpaper is set, then a PNG and a JPEG
        // through the file explorer, and the start menu opens the e-mail, whose text shows.
        [Fact]
        public void DeskPcAppsAreInstalledAndUsedAtTheFirstLevel()
        {
            InPlayer(() =>
            {
                // The key bindings are checked from the main menu, before any career starts.
                Run("wait 150", "click options", "click keyBindings");
                Assert.Contains("action: Inventory", Screen());
                Run("click back", "click back");
                DeskPc();
                Install("E-mail", "Notes", "HW Info", "Shop", "3DMark", "Music player", "Wallpaper");

                Open("Shop");
                // The seven "+" raise the quantity beyond the bank's limit, so the purchase fails
                // and the cash stays at 1000.
                Click("Graphics cards", "Acme GX 1070", "addToCart", "checkout", "+", "+", "+", "+", "+", "+", "+", "buy");
                Assert.Contains("message: Purchase failed: not enough money", Screen());
                Assert.Equal(1000, CareerStatus.Get().GetCash());
                // Checkout then remove empties the cart before the affordable order.
                Click("checkout", "remove", "Memory", "Acme Value 8 GB 2400 MHz", "addToCart", "Storage", "Acme Spin 1TB", "addToCart",
                    "Miscellaneous", "Rank", "addToCart", "back", "Will It Run?", "addToCart", "checkout", "delivery1", "buy");
                // The four items cost 260 in all, leaving 740.
                Assert.Equal(1000 - 50 - 60 - 50 - 100, CareerStatus.Get().GetCash());
                // The programs are owned at once; the RAM only comes with the next-day delivery.
                Assert.True(Owns("RANK") && Owns("WILL_IT_RUN") && !Owns("RAM"));
                Open("Add or remove programs");
                Install("Rank", "Will It Run?");

                Open("Rank");
                Run("type search gx", "click next");
                Assert.Contains("resultCount: 2 / 2", Screen());
                Open("Will It Run?");
                Click("Space Raiders", "Recommended");
                Assert.Contains("gameName: Space Raiders", Screen());
                Assert.Contains("needs: Acme GX 1070", Screen());
                Open("3DMark");
                // The wait gives the benchmark time to finish before its score is read.
                Run("click run", "wait 2400");
                // The score is shown with the "## ###" format, for example 12345 as "12 345".
                Assert.Contains("score: " + Desk().Get3dMarkScore().ToString("## ###"), Screen());
                Assert.True(Desk().m_status.ranBenchMark);
                Open("HW Info");
                Assert.Contains("name: Core #1", Screen());
                WindowFrame frame = UnityEngine.Object.FindObjectOfType<WindowFrame>();
                // Maximise toggles the window, so a second click restores it.
                Run("click maximise");
                Assert.True(frame.IsMaximised);
                Run("click maximise");
                Assert.False(frame.IsMaximised);

                Open("Notes");
                Run("click addNote", "type noteTitle Parts to order", "type noteText A fan");
                NotesAppCloud notes = WorkshopController.Get().NotesAppCloud;
                Assert.Equal(new[] { "New note", "Parts to order" }, notes.Notes.Select(n => n.Title));
                Assert.Equal("A fan", notes.Notes[1].Text);
                Run("click deleteNote", "click yes");
                Assert.Single(notes.Notes);

                Open("Music player");
                MusicManager music = MusicManager.Get();
                Run("click pause");
                Assert.False(music.IsPlaying());
                Run("click soundtrack");
                Assert.Contains("trackName: 1. PC Building Simulator - Main Theme", Screen());
                Run("click play", "click radio", "click 1. SomaFM Groove Salad", "click next");
                Assert.True(music.IsPlaying());
                Assert.Contains("trackName: 2. SomaFM DEF CON Radio", Screen());
                Open("Wallpaper");
                Run("click City");
                Assert.Contains("desktop: City", Screen());
                // A PNG and a JPEG of the run folder, through the explorer's folders from the root
                File.WriteAllBytes("cat.png", new Texture2D(2, 2).EncodeToPNG());
                File.WriteAllBytes("dog.jpg", Convert.FromBase64String(Jpeg3x2));
                Run("click Custom", "click /");
                // The run folder's path is split on '/', and each folder is clicked in turn from
                // the root down.
                Run(Directory.GetCurrentDirectory().Split('/', StringSplitOptions.RemoveEmptyEntries).Select(d => "click /" + d).ToArray());
                Run("click cat.png", "click Apply");
                // The wallpaper is stored as the picture's full path.
                Assert.Equal(Path.GetFullPath("cat.png"), Desk().m_software.m_wallpaper);
                Assert.Contains("desktop: (picture 2x2)", Screen());
                Run("click dog.jpg", "click Apply");
                Assert.Contains("desktop: (picture 3x2)", Screen());

                Run("click close", "click start", "click E-mail", "click Welcome to your workshop");
                Assert.Contains("body: Welcome to your new workshop! Check your e-mail for jobs, accept one and get building.", Screen());

                // Ends the day and starts the next, when the delivery box holds the next-day
                // order.
                Run("key Escape", "look door", "key Left Mouse Button", "wait 5");
                Dismiss();
                Run("key Left Mouse Button", "wait 5", "click endDay", "wait 600", "click startWork", "wait 5");
                Dismiss();
                Run("look deliveryBox", "key Left Mouse Button", "wait 5");
                Assert.True(Owns("RAM") && Owns("HDD"));
            }, () => File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "radios.txt"), Path.Combine(Directory.CreateDirectory("Data").FullName, "radios.txt")));
        }

        // At level 4, on the desk PC: the later levels' programs are bought in the shop with a part for same-day delivery;
        // PCBay buys an offer, the reviews show the stars, OCCT marks the PC tested, GPU Tuner applies and resets, and the
        // part, collected and offered on PCBay, is listed there.
        [Fact]
        public void LaterLevelsProgramsAreBoughtInstalledAndUsed()
        {
            InPlayer(() =>
            {
                // DeskPc(300) gives the kudos that put this career at level 4.
                DeskPc(300);
                Install("Shop");
                Open("Shop");
                // No delivery option is clicked, so the part comes with the same-day delivery.
                Click("Miscellaneous", "PC Bay", "addToCart", "back", "Bongle", "addToCart", "back", "OCCT", "addToCart", "back", "GPU Tuner", "addToCart",
                    "Memory", "Acme Value 8 GB 2400 MHz", "addToCart", "checkout", "buy");
                Assert.True(Owns("PCBAY") && Owns("BONGLE") && Owns("OCCT") && Owns("GPUTUNER"));
                Open("Add or remove programs");
                Install("PC Bay", "Bongle", "OCCT", "GPU Tuner");

                Open("PC Bay");
                // The cheapest offer without a computer, clicked below by its part's UI name.
                Offer offer = CareerStatus.Get().GetTodaysOffers().Where(o => o.m_computer == null).OrderBy(o => o.m_cost).First();
                int cash = CareerStatus.Get().GetCash();
                Click(PartsDatabase.GetDesc(offer.m_id).m_uiName, "buy");
                Assert.Equal(cash - offer.m_cost, CareerStatus.Get().GetCash());
                Assert.Contains(Screen(), l => l.StartsWith("messageText: Delivery in "));

                Open("Bongle");
                // 3.5 stars: three full, a half, an empty one (a star's fill runs between its margins)
                Assert.Equal(new[] { "star1: 82%", "star2: 82%", "star3: 82%", "star4: 50%", "star5: 19%" }, Screen().Where(l => l.StartsWith("star")).Take(5));
                Open("OCCT");
                Run("click on", "wait 1700");
                Assert.True(Desk().m_status.ranOCCT);
                Open("GPU Tuner");
                // Apply sets the GPU memory clock to 5500, and reset returns it to 5000.
                Run("type slider 5500", "click apply");
                Assert.Equal(5500, Desk().GetBiosConfig().m_gpuMemClock);
                Run("click reset");
                Assert.Equal(5000, Desk().GetBiosConfig().m_gpuMemClock);

                Run("click close", "key Escape");
                Dismiss();
                // Collects the delivery, then opens the inventory with Tab to offer the part on PC
                // Bay.
                Run("look deliveryBox", "key Left Mouse Button", "wait 5", "key Escape", "wait 2", "key Tab", "wait 5");
                Click("pcBayButton", "back");
                Dismiss();
                Run("look monitor", "key Left Mouse Button", "wait 5", "click PC Bay", "click PC Bay", "wait 2", "click sellTab");
                Assert.Single(CareerStatus.Get().GetAuctions());
                Assert.Contains("remaining: <b>" + CareerConstants.s_daysForAuction + "</b> days left", Screen());
            });
        }

        // At level 2, PC Bay's post-it from the whiteboard puts the desk PC, carried to the first workbench, up for auction;
        // the next morning its first bids are in.
        [Fact]
        public void PcOnAWorkbenchIsPutUpOnPcBayWithThePostIt()
        {
            InPlayer(() =>
            {
                // DeskPc(100) gives the kudos that put this career at level 2.
                DeskPc(100);
                Run("key Escape", "wait 5");
                Dismiss();
                // The right mouse button picks up the desk PC, and the left places it on the first
                // workbench.
                Run("look deskPC/slot", "key Right Mouse Button", "wait 5", "look bench1", "key Left Mouse Button", "wait 5");
                Dismiss();
                Run("look pcBay", "key Left Mouse Button", "wait 5", "look bench1/postIt", "key Left Mouse Button", "wait 5");
                Auction auction = Assert.Single(CareerStatus.Get().GetAuctions());
                Dismiss();
                Run("look door", "key Left Mouse Button", "wait 5");
                Click("endDay");
                Run("wait 300");
                Click("startWork");
                Dismiss();
                // Bids only arrive overnight, so they are checked once the next day has started.
                Assert.True(auction.m_bid > 0 && auction.m_numberBids > 0);
                Assert.Contains("from: Current bid: " + auction.m_bid.ToCash(), Screen());
            });
        }

        // The classic story job VIRUS: its PC (infected) on the first workbench takes the USB drive, Add Programs on the
        // bench's monitor installs the virus scan from it, and the scan finds the threats and clears the customer's PC.
        [Fact]
        public void VirusScanClearsTheThreatsOfTheCustomersPcOnTheBench()
        {
            InPlayer(() =>
            {
                DeskPc();
                Install("E-mail");
                Open("E-mail");
                Click("My PC is acting strangely", "positive", "close");
                Run("key Escape", "look door", "key Left Mouse Button", "wait 5");
                Click("endDay");
                Run("wait 300");
                Click("startWork");
                // The customer's PC is carried from the delivery bench to the first workbench.
                Run("wait 300", "look deliveryBench", "key Right Mouse Button", "wait 5", "look bench1", "key Left Mouse Button", "wait 5",
                    "key Left Mouse Button", "wait 5");
                Dismiss();
                Run("key 1", "wait 5");
                Click("Miscellaneous", "OS Installer USB Drive/installBtn");
                Run("look bench1/USB", "hold Left Mouse Button 300", "wait 30");
                Dismiss();
                Run("key P", "wait 900", "key Escape", "wait 5", "look monitor1", "key Left Mouse Button", "wait 5");
                Click("Add or remove programs", "Add or remove programs");
                // The screen shows the bench's monitor only, not the desk PC's
                Assert.Equal(new[] { "desktop: City" }, Screen().Where(l => l.StartsWith("desktop:")));
                Install("Virus scan");

                // The bench's own PC, found under bench1, not the desk PC.
                ComputerSoftware software = UnityEngine.GameObject.Find("bench1").GetComponentInChildren<VirtualComputer>().GetComputer().m_software;
                Assert.True(software.m_needsScan && software.m_wallpaper == "Wallpapers/City");
                // A double click opens the scan, and the button starts it.
                Run("click Virus scan", "click Virus scan", "wait 5", "click button", "wait 600");
                Assert.Contains("title: Threats found", Screen());
                Run("click button");
                Assert.False(software.m_needsScan);
            });
        }
    }
}
