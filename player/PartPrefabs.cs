using System.Linq;
using UnityEngine;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // The part models, as blank placeholders: one generic model per part type with the game's components and the
    // slots, connectors, screws and pins its code looks up (the art is not here). Every part of the tables whose model
    // is not registered gets the generic model of its type, with a light if the table gives it one.
    internal static class PartPrefabs
    {
        const int PartLayer = 19;

        static string Path(PartDesc.Type type)
        {
            return "Prefabs/Generic/" + type;
        }

        // PartsDatabase.m_placeholderPrefabs: the generic model of each part type, made here.
        internal static string[] Generic()
        {
            foreach (PartDesc.Type type in System.Enum.GetValues(typeof(PartDesc.Type)).Cast<PartDesc.Type>().Where(t => t < PartDesc.Type.COUNT))
            {
                Prefab(Path(type), go => Model(type, go));
            }
            Screw pciScrew = null;
            Prefab("CodeReferenced/GenericPCIScrews", go => pciScrew = Collide(Add<Screw>("screw", go.transform)));
            Prefab<PowerConnector>("CodeReferenced/PowerConnector", c => c.m_type = PowerConnector.Type.START);
            Prefab("Prefabs/Generic/WaterConnectorHighlight", go => go.AddComponent<MeshRenderer>());
            // The SLI/CrossFire bridges that the bridges table names
            TextAsset bridges = Resources.Load<TextAsset>("SLIBridges");
            HTMLTableReader reader = bridges ? new HTMLTableReader(bridges) : null;
            int path = reader == null ? -1 : reader.m_columns.IndexOf("AssetPath");
            while (path >= 0 && reader.NextRow())
            {
                Prefab<MGPUBridge>(reader.GetColumn(path), b => Collide(b));
            }
            CacheResources.ClearCache();
            return Enumerable.Range(0, PartDesc.s_typeNames.Length).Select(i => Path((PartDesc.Type)i)).ToArray();
        }

        // The parts' own model paths, once the tables are read: each is its type's generic model, or a copy of it with a
        // light for a part whose table names its lighting.
        internal static void RegisterParts()
        {
            foreach (PartDesc part in PartsDatabase.GetAllParts())
            {
                if (!string.IsNullOrEmpty(part.m_assetPath) && !Resources.Load<GameObject>(part.m_assetPath) && part.m_type < PartDesc.Type.COUNT)
                {
                    if (string.IsNullOrEmpty(part.m_componentLighting))
                    {
                        Resources.Register(part.m_assetPath, Resources.Load<GameObject>(Path(part.m_type)));
                    }
                    else
                    {
                        World(() => Prefab(part.m_assetPath, go =>
                        {
                            Model(part.m_type, go);
                            Led(go, part.m_componentLighting);
                        }));
                    }
                }
            }
            CacheResources.ClearCache();
        }

        // The pipes' empty material and the colours of pipes and coolants (Opaque: the alphas of opaque coolants), which
        // the parts database finds among its own components.
        internal static void Pipes(PartsDatabase parts)
        {
            parts.m_emptyPipe = new Material(Shader.Find("Pipe")) { name = "emptyPipe" };
            Add<ColourLib>(parts.gameObject, lib =>
            {
                lib.m_name = "Pipe Colours";
                lib.m_colours = new[]
                {
                    Colours("Clear", new Color(1f, 1f, 1f, 0.25f), new Color(1f, 1f, 1f, 0.25f)),
                    Colours("Black", new Color(0.05f, 0.05f, 0.05f), new Color(0.05f, 0.05f, 0.05f)),
                    Colours("Blue", new Color(0f, 0.3f, 1f, 0.6f), new Color(0f, 0.2f, 0.8f, 0.6f)),
                    Colours("Dark Grey", new Color(0.25f, 0.25f, 0.25f, 0.6f), new Color(0.2f, 0.2f, 0.2f, 0.6f)),
                    Colours("Opaque", new Color(1f, 1f, 1f, 0.95f), new Color(1f, 1f, 1f, 0.9f)),
                };
            });
        }

        static ColourLib.NamedColour Colours(string name, params Color[] colours)
        {
            return new ColourLib.NamedColour { m_name = name, m_colours = colours };
        }

        // Cables of any kind between any connectors, with their plugs (a plug is pulled out to take a cable off).
        internal static CableDesc AnyCable(Transform parent)
        {
            return Add<CableDesc>("cableDesc", parent, c =>
            {
                c.m_fromId = c.m_toId = global::Cable.GenericId.Any;
                c.m_start = c.m_end = Prefab<Plug>("Prefabs/Plug", plug => Collide(plug));
            });
        }

        static void Model(PartDesc.Type type, GameObject go)
        {
            if (type == PartDesc.Type.Keyboards || type == PartDesc.Type.Mice)
            {
                _ = type == PartDesc.Type.Keyboards ? (Component)go.AddComponent<KeyboardPerif>() : go.AddComponent<MousePerif>();
                go.AddComponent<MeshRenderer>();
                return;
            }
            // Pipes, fittings and coolant are no parts of the PC: what a pipe is made of, the fittings, the coolant's look
            if (type == PartDesc.Type.PIPES)
            {
                PipeDesc pipe = go.AddComponent<PipeDesc>();
                pipe.m_radius = 0.006f;
                pipe.m_liquidRadius = 0.005f;
                Set(pipe, "m_material", new Material(Shader.Find("Standard")) { name = "pipe" });
                return;
            }
            if (type == PartDesc.Type.PIPE_CONNECTORS)
            {
                go.AddComponent<PipeConnectorDesc>();
                return;
            }
            if (type == PartDesc.Type.PIPE_COOLANT)
            {
                Set(go.AddComponent<WaterCoolant>(), "m_material", new Material(Shader.Find("Coolant")) { name = "coolant" });
                return;
            }
            ComponentPC part = go.AddComponent<ComponentPC>();
            part.Type = type switch
            {
                PartDesc.Type.MOTHERBOARD => "MB", PartDesc.Type.PSU => "PSU", PartDesc.Type.CPU => "CPU", PartDesc.Type.RAM => "RAM",
                PartDesc.Type.AIR_COOLER or PartDesc.Type.LIQUID_COOLER => "Cooler", PartDesc.Type.GPU => "PCI", PartDesc.Type.HDD => "3.5bay",
                PartDesc.Type.SSD => "2.5bay", PartDesc.Type.M2 => "M2", PartDesc.Type.USB_DRIVE => "USB", PartDesc.Type.CASE_FAN => "Fan",
                PartDesc.Type.RESERVOIR => "Reservoir", PartDesc.Type.CPU_BLOCK => "Cooler", PartDesc.Type.WATER_COOLED_GPU => "PCI",
                PartDesc.Type.RADIATOR => "Radiator120mm", _ => "",
            };
            Collide(part);
            go.AddComponent<MeshRenderer>();
            Transform t = go.transform;
            switch (type)
            {
                case PartDesc.Type.CASE:
                    // its slots held by the case itself
                    go.AddComponent<Case>().slotsHolder = t;
                    Slot(t, global::Slot.SlotType.MOTHERBOARD, "MB");
                    Slot(t, global::Slot.SlotType.PSU, "PSU");
                    Slot bay = Slot(t, global::Slot.SlotType.STORAGE, "3.5bay");
                    // The second drive's power connector takes the slot's number (0261)
                    Slot(t, global::Slot.SlotType.STORAGE, "2.5bay").slotOrderNumber = 1;
                    // The side panel, a part of the case: taken off (it is left beside the case), the case is open
                    Slot side = Slot(t, global::Slot.SlotType.CASE_PART_REQUIRED, "SidePanel", "sidePanelSlot");
                    side.m_uninstallDirection = global::Slot.Direction.LEFT;
                    side.leaveAttachedWhenRemoved = true;
                    Collide(Add<ComponentPC>("sidePanel", side.transform, p =>
                    {
                        p.Type = "SidePanel";
                        p.UIName = CasePartName.SidePanel;
                        p.gameObject.AddComponent<MeshRenderer>();
                    }));
                    bay.blockedBy.Add(side);
                    Collide(Add<PowerButton>("powerButton", t, b => b.cableConnector = Connector(t, "PWR_SW", PowerConnector.Type.START)));
                    // The dust that gathers on the parts inside
                    Add<DustVolume>("dustVolume", t);
                    // The water loop: the pump-reservoir's slot and the grid the pipes are laid along
                    Slot(t, global::Slot.SlotType.RESERVOIR, "Reservoir").transform.localPosition = new Vector3(0.1f, 0.1f, 0f);
                    // Two fan mounts side by side (12 cm apart) that take a 240 radiator
                    for (int i = 0; i < 2; i++)
                    {
                        Slot mount = Slot(t, global::Slot.SlotType.RADIATOR, "Radiator", "radiator" + i);
                        mount.slotOrderNumber = i;
                        mount.maxPartThicknessAllowed = 60f;
                        mount.transform.localPosition = new Vector3(-0.06f + 0.12f * i, 0.15f, 0f);
                    }
                    Add<PipePathing>("pipeGrid", t, g => g.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.48f, 0.48f, 0.24f));
                    foreach (string[] ends in new[] { new[] { "007", "115" }, new[] { "012", "116" }, new[] { "0251", "117" }, new[] { "026", "SATA_PWR" },
                        new[] { "0261", "SATA_PWR1" }, new[] { "02511", "118" }, new[] { "PWR_SW", "PWR_HDR" }, new[] { "028", "MB_FAN_CPU" },
                        new[] { "PUMP", "MB_PUMP" } })
                    {
                        Add<global::Cable>("cable " + ends[0] + "-" + ends[1], t, c =>
                        {
                            Set(c, "originPoints", new System.Collections.Generic.List<string> { ends[0] });
                            Set(c, "endPoints", new System.Collections.Generic.List<string> { ends[1] });
                        });
                    }
                    break;
                case PartDesc.Type.MOTHERBOARD:
                    Motherboard board = go.AddComponent<Motherboard>();
                    Slot socket = Slot(t, global::Slot.SlotType.CPU, "CPU");
                    Slot cooler = Slot(t, global::Slot.SlotType.CPU_COOLER, "Cooler");
                    // The socket's handle (held down by a cooler) lifts before its shield opens and goes down after it
                    // closes; closed, they hold the CPU in, and open, they keep a cooler out
                    Pin handle = Pin(t, PinName.CPUHandle, cooler);
                    Pin shield = Pin(t, PinName.CPUShield, handle);
                    handle.m_BlockedByOpenPins = new CBlocker[] { shield };
                    socket.blockedBy.AddRange(new CBlocker[] { handle, shield });
                    cooler.closePins = new CPin[] { handle, shield };
                    for (int i = 0; i < 4; i++)
                    {
                        Slot(t, global::Slot.SlotType.RAM, "RAM", "RAM" + i).slotOrderNumber = i;
                    }
                    Slot(t, global::Slot.SlotType.PCI, "PCI", "PCI0");
                    Slot(t, global::Slot.SlotType.PCI, "PCI", "PCI1").slotOrderNumber = 1;
                    Slot(t, global::Slot.SlotType.USB, "USB");
                    Slot(t, global::Slot.SlotType.M2, "M2");
                    board.mainPowerCable = Connector(t, "007", PowerConnector.Type.START);
                    board.cpuPowerCable = Connector(t, "012", PowerConnector.Type.START);
                    Connector(t, "PWR_HDR", PowerConnector.Type.END);
                    Connector(t, "MB_FAN_CPU", PowerConnector.Type.END);
                    Connector(t, "MB_PUMP", PowerConnector.Type.END);
                    break;
                case PartDesc.Type.CABLE:
                    CableVisuals visuals = go.AddComponent<CableVisuals>();
                    visuals.m_bundle = CableVisuals.Bundle.Sleeved;
                    visuals.m_materials = Enumerable.Range(0, 17).Select(i => new Material((Shader)null)).ToArray();
                    break;
                case PartDesc.Type.CPU:
                    CPU cpu = go.AddComponent<CPU>();
                    cpu.m_thermalPaste = Obj("paste", t);
                    cpu.m_thermalPasteSpread = Obj("pasteSpread", t);
                    break;
                case PartDesc.Type.AIR_COOLER:
                case PartDesc.Type.LIQUID_COOLER:
                    Connector(t, "028", PowerConnector.Type.START);
                    break;
                case PartDesc.Type.GPU:
                    Connector(t, "0251", PowerConnector.Type.START);
                    Connector(t, "HDMI1", PowerConnector.Type.START);
                    break;
                case PartDesc.Type.WATER_COOLED_GPU:
                    Connector(t, "0251", PowerConnector.Type.START);
                    Connector(t, "HDMI1", PowerConnector.Type.START);
                    Water(go, "gpuBlock");
                    break;
                case PartDesc.Type.RESERVOIR:
                    // The pump's power, from its header on the motherboard
                    Connector(t, "PUMP", PowerConnector.Type.START);
                    Water(go, "reservoir");
                    break;
                case PartDesc.Type.CPU_BLOCK:
                    Water(go, "cpuBlock");
                    break;
                case PartDesc.Type.RADIATOR:
                    go.AddComponent<Radiator>();
                    go.GetComponent<ComponentPC>().numberOfSlotsOccupied = 2;
                    Water(go, "radiator");
                    break;
                case PartDesc.Type.HDD:
                case PartDesc.Type.SSD:
                    Connector(t, "026", PowerConnector.Type.START);
                    break;
                case PartDesc.Type.PSU:
                    foreach (string id in new[] { "115", "116", "117", "118", "SATA_PWR", "SATA_PWR1" })
                    {
                        Connector(t, id, PowerConnector.Type.END);
                    }
                    break;
            }
        }

        // A part's collider, on the layer of PC parts (the rays at the bench look for it).
        static T Collide<T>(T c) where T : Component
        {
            c.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.01f, 0.02f, 0.01f);
            c.gameObject.layer = PartLayer;
            return c;
        }

        // A water-cooling part: what it holds of the loop, and its two fittings (`name` + In, Out) the pipes are laid from.
        static void Water(GameObject go, string name)
        {
            go.GetComponent<BoxCollider>().size = new Vector3(0.04f, 0.04f, 0.04f);
            go.AddComponent<WaterComponent>().m_capacity = 0.5f;
            Collide(Add<WaterConnector>(name + "In", go.transform)).transform.localPosition = new Vector3(0f, 0.03f, -0.03f);
            Collide(Add<WaterConnector>(name + "Out", go.transform)).transform.localPosition = new Vector3(0f, -0.03f, -0.03f);
        }

        // A light on a part, as the parts table names it: RGB lights take the PC's colours and effects, a coloured one
        // keeps its colour.
        static void Led(GameObject go, string lighting)
        {
            bool rgb = lighting == "RGB" || lighting == "Razer Chroma";
            Material glow = new Material(Shader.Find("Standard")) { name = "led" };
            glow.SetColor("_EmissionColor", Color.white);
            MeshRenderer light = Obj("led", go.transform).AddComponent<MeshRenderer>();
            light.sharedMaterials = new[] { glow };
            LED led = go.AddComponent<LED>();
            led.m_renderers = new System.Collections.Generic.List<Renderer> { light };
            led.m_onlyAffectMaterials = new Material[0];
            led.m_lightColor = !rgb && ColorUtility.TryParseHtmlString(lighting, out Color colour) ? colour : Color.white;
            led.m_defaultEffect = LEDEffect.STATIC;
            led.m_allowRecolour = led.m_allowEffects = rgb;
        }

        static Pin Pin(Transform parent, PinName name, CBlocker blocker)
        {
            return Collide(Add<Pin>(name.ToString(), parent, p =>
            {
                p.m_uiName = name;
                p.rotPoint = p.gameObject;
                p.blockedBy = new[] { blocker };
                p.gameObject.AddComponent<MeshRenderer>();
            }));
        }

        static Slot Slot(Transform parent, Slot.SlotType type, string partType, string name = null)
        {
            return Add<Slot>(name ?? type.ToString(), parent, s =>
            {
                s.m_slotType = type;
                s.partType = partType;
                s.m_uninstallDirection = global::Slot.Direction.UP;
            });
        }

        internal static PowerConnector Connector(Transform parent, string id, PowerConnector.Type type)
        {
            return Add<PowerConnector>(id, parent, c =>
            {
                c.id = id;
                c.m_type = type;
                Obj("mesh", c.transform).AddComponent<MeshRenderer>();
                Collide(c);
            });
        }
    }
}
