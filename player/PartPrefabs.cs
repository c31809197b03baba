using System.Linq;
using UnityEngine;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // The part models, as blank placeholders: one generic model per part type with the game's components and the
    // slots, connectors, screws and pins its code looks up (the art is not here). Every part of the tables whose model
    // is not registered gets the generic model of its type.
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

        // The parts' own model paths, once the tables are read: each is its type's generic model.
        internal static void RegisterParts()
        {
            foreach (PartDesc part in PartsDatabase.GetAllParts())
            {
                if (!string.IsNullOrEmpty(part.m_assetPath) && !Resources.Load<GameObject>(part.m_assetPath) && part.m_type < PartDesc.Type.COUNT)
                {
                    Resources.Register(part.m_assetPath, Resources.Load<GameObject>(Path(part.m_type)));
                }
            }
            CacheResources.ClearCache();
        }

        // Cables of any kind between any connectors.
        internal static CableDesc AnyCable(Transform parent)
        {
            return Add<CableDesc>("cableDesc", parent, c => c.m_fromId = c.m_toId = global::Cable.GenericId.Any);
        }

        static void Model(PartDesc.Type type, GameObject go)
        {
            if (type == PartDesc.Type.Keyboards || type == PartDesc.Type.Mice)
            {
                _ = type == PartDesc.Type.Keyboards ? (Component)go.AddComponent<KeyboardPerif>() : go.AddComponent<MousePerif>();
                go.AddComponent<MeshRenderer>();
                return;
            }
            ComponentPC part = go.AddComponent<ComponentPC>();
            part.Type = type switch
            {
                PartDesc.Type.MOTHERBOARD => "MB", PartDesc.Type.PSU => "PSU", PartDesc.Type.CPU => "CPU", PartDesc.Type.RAM => "RAM",
                PartDesc.Type.AIR_COOLER or PartDesc.Type.LIQUID_COOLER => "Cooler", PartDesc.Type.GPU => "PCI", PartDesc.Type.HDD => "3.5bay",
                PartDesc.Type.SSD => "2.5bay", PartDesc.Type.M2 => "M2", PartDesc.Type.USB_DRIVE => "USB", PartDesc.Type.CASE_FAN => "Fan", _ => "",
            };
            Collide(part);
            go.AddComponent<MeshRenderer>();
            Transform t = go.transform;
            switch (type)
            {
                case PartDesc.Type.CASE:
                    go.AddComponent<Case>();
                    Slot(t, global::Slot.SlotType.MOTHERBOARD, "MB");
                    Slot(t, global::Slot.SlotType.PSU, "PSU");
                    Slot bay = Slot(t, global::Slot.SlotType.STORAGE, "3.5bay");
                    Slot(t, global::Slot.SlotType.STORAGE, "2.5bay");
                    Pin panel = Collide(Add<Pin>("sidePanel", t, p =>
                    {
                        p.m_uiName = PinName.Panel;
                        p.rend = p.gameObject.AddComponent<MeshRenderer>();
                        p.rotPoint = Obj("hinge", p.transform);
                    }));
                    bay.blockedBy.Add(panel);
                    // The side panel, a part of the case in the slot it must fill: taken off, the case is open
                    Collide(Add<ComponentPC>("SidePanel", Slot(t, global::Slot.SlotType.CASE_PART_REQUIRED, "SidePanel").transform, p => p.Type = "SidePanel"));
                    Collide(Add<PowerButton>("powerButton", t, b => b.cableConnector = Connector(t, "PWR_SW", PowerConnector.Type.START)));
                    foreach (string[] ends in new[] { new[] { "007", "115" }, new[] { "012", "116" }, new[] { "0251", "117" }, new[] { "026", "SATA_PWR" },
                        new[] { "PWR_SW", "PWR_HDR" }, new[] { "028", "MB_FAN_CPU" } })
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
                    Slot(t, global::Slot.SlotType.CPU, "CPU");
                    Slot(t, global::Slot.SlotType.CPU_COOLER, "Cooler");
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
                case PartDesc.Type.HDD:
                case PartDesc.Type.SSD:
                    Connector(t, "026", PowerConnector.Type.START);
                    break;
                case PartDesc.Type.PSU:
                    foreach (string id in new[] { "115", "116", "117", "SATA_PWR" })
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
                Collide(c);
                Obj("mesh", c.transform).AddComponent<MeshRenderer>();
            });
        }
    }
}
