using System.Linq;
using PCBS;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // What the workshop's prefabs add to the loader's panels (the cupboard's PC cards, the rename form's buttons, the
    // inventory's tabs), and the props of each workshop: the company's name plate, the wall calendar, the seasonal
    // decorations, Razer's sign-in and the eSports sponsors' props.
    internal static partial class Scenes
    {
        // A stored PC's card is a button that takes the PC out; the rename form applies the name or goes back.
        static void WorkshopPanels(Transform ui)
        {
            Storage storage = ui.GetComponentInChildren<Storage>(true);
            storage.computerDisplayPrefab = Prefab<StoredPC>("Prefabs/StoredPC", card => OnClick(Add<Button>(card.gameObject), card.PickUp));
            RenameCompany rename = ui.GetComponentInChildren<RenameCompany>(true);
            Button("apply", rename.transform, rename.OnApply, "Apply");
            Button("back", rename.transform, rename.OnBack, "Back");
        }

        // The inventory's tabs: parts, water cooling and peripherals.
        static void InventoryTabs(Inventory inv)
        {
            foreach (InventoryTab tab in inv.m_tabs.m_tabs)
            {
                Button button = tab.GetComponent<Button>();
                switch (tab.m_shopID)
                {
                    case PartDesc.ShopID.PartsShop:
                        Text("Text", button.transform, "Parts");
                        OnClick(button, inv.OnParts);
                        break;
                    case PartDesc.ShopID.WaterShop:
                        Text("Text", button.transform, "Water Cooling");
                        OnClick(button, inv.OnWaterCooling);
                        break;
                    case PartDesc.ShopID.PeripheralShop:
                        Text("Text", button.transform, "Peripherals");
                        OnClick(button, inv.OnPeripherals);
                        break;
                }
            }
        }

        // The props of the workshop being loaded: the eSports workshops have their sponsors' props, the arena none; the
        // others the name plate and the wall calendar, with the decorations in the first workshop and the sign-in in Razer's.
        static void Props()
        {
            string scene = SceneManager.GetActiveScene().name;
            if (scene.StartsWith("Workshop_DLC1"))
            {
                SponsorProps();
                return;
            }
            if (scene == ElraTor.EsportsStoryDLC.c_arenaSceneName)
            {
                return;
            }
            NamePlate();
            WallCalendar();
            if (scene == LevelLoadPersistency.kDefaultWorkshopSceneName)
            {
                Decorations();
            }
            else if (scene == "Workshop_Razer")
            {
                Interactable(Add<RazerLogInInteraction>("razerLogIn", null, r =>
                {
                    Set(r, "m_camera", Obj("browserCamera", r.transform).AddComponent<Camera>());
                    Set(r, "m_razerOAuth", Add<RazerOAuth>(r.gameObject));
                }));
            }
        }

        // The plate over the door: its text is drawn by its own camera onto the plate's mesh.
        static void NamePlate()
        {
            Interactable(Add<CompanyNamePlate>("namePlate", null, p =>
            {
                p.m_text = Text("companyName", p.transform);
                p.m_textCamera = Obj("textCamera", p.transform).AddComponent<Camera>();
                p.m_nameMesh = Obj("mesh", p.transform).AddComponent<MeshRenderer>();
                p.m_nameMesh.sharedMaterial = new Material(Shader.Find("Standard"));
            }));
        }

        // The wall calendar: the player looks at its page, the career's calendar, through its camera.
        static void WallCalendar()
        {
            Interactable(Add<CalendarInteraction>("wallCalendar", null, c =>
            {
                c.m_camera = Obj("camera", c.transform).AddComponent<Camera>().gameObject;
                Ui(() => Unset(typeof(CalendarWidget), "page", Obj("screen", c.transform).AddComponent<Canvas>().transform, null));
            }));
        }

        // The Christmas and Halloween switches: each puts up its decorations and takes down the everyday ones, with its
        // own look and tune; the workshop controller puts the saved one back.
        static void Decorations()
        {
            GameObject everyday = Obj("everydayDecorations");
            DecorationSwitch[] switches =
            {
                Decoration<ChristmasDecorationSwitch>("christmasSwitch", "christmasDecorations", everyday),
                Decoration<HalloweenDecorationSwitch>("halloweenSwitch", "halloweenDecorations", everyday),
            };
            Resources.FindObjectsOfTypeAll<WorkshopController>().Last().m_decorationSwitches = switches;
        }

        static T Decoration<T>(string name, string decorations, GameObject everyday) where T : DecorationSwitch
        {
            return Interactable(Add<T>(name, null, d =>
            {
                Set(d, "m_objectsToShow", new[] { Obj(decorations, null) });
                Set(d, "m_objectsToHide", new[] { everyday });
                Set(d, "m_lightsOnProfile", new PostProcessingProfile());
                Set(d, "m_lightsOffProfile", new PostProcessingProfile());
                Set(d, "m_customTune", AudioClip.Create(decorations, 44100, 1, 44100, false));
            }));
        }

        // The eSports workshops' props: JALNOVEX's video wall (a blank built-in wallpaper) and graphics card, Seltevia's
        // VR glasses with their camera and screen, and the elevator to the floor above.
        static void SponsorProps()
        {
            Interactable(Add<JALNOVEX_VideoWall_Interactable>("videoWall", null, v =>
            {
                v.videoPlayer = Obj("video", v.transform).AddComponent<VideoPlayer>();
                v.videoPlayer.targetTexture = new RenderTexture(1920, 1080, 0);
                v.wallPapers.Add(Sprite.Create(new Texture2D(1920, 1080), new Rect(0, 0, 1920, 1080), Vector2.zero));
            }));
            Interactable(Add<JALNOVEX_GPU_Interactable>("jalnovexGPU", null, g =>
            {
                g.partName = "JALNOVEX GPU";
                g.GPU_Animator = g.gameObject.AddComponent<Animator>();
            }));
            Interactable(Add<SelteviaVRGlasses>("vrGlasses", null, g =>
            {
                Set(g, "m_vrCamera", Obj("vrCamera", g.transform).AddComponent<Camera>());
                Set(g, "m_vrCanvas", Obj("vrCanvas", g.transform, false).AddComponent<Canvas>());
                Obj("glasses", g.transform).AddComponent<MeshRenderer>();
            }));
            Interactable(Add<WorkshopElevatorDoor>("elevator", null, e =>
            {
                Transform upstairs = Obj("upstairs").transform;
                upstairs.position = new Vector3(0f, 3.5f, 0f);
                Set(e, "m_teleportPoint", upstairs);
                Set(e, "m_doorAnimator", e.gameObject.AddComponent<Animator>());
                Transform sound = Obj("sound", e.transform).transform;
                Obj("source", sound).AddComponent<AudioSource>();
                Set(e, "m_soundToPlay", sound);
            }));
        }
    }
}
