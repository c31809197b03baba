/*
 * Extends a workstation with per-station state kept in the story progression under an index: a
 * cleanable mess object and the ids of four installed peripherals. SetIndex must be called first,
 * because every access to Data fetches the record for the current index, which starts at -1.
 * OnConfigChange copies the installed peripheral ids into that record, and SetUpPeripherals
 * replays them into the slots. Cleanliness is a fraction that falls from 1 as the mess is cleaned,
 * and the object is removed once it reaches 0.5.
 */
using UnityEngine;

namespace ElraTor
{
    public class ExtendedWorkStation : WorkStation
    {
        [Header("Cleaning up")]
        [SerializeField]
        private ClickToCleanObject m_cleanPrefab;
        [SerializeField]
        private Transform m_cleanUpSpawnTransform;
        private ClickToCleanObject m_cleanObject;

        [SerializeField]
        private CanvasGroup m_canvasGroupForMonitor;

        /// <summary>
        /// Stays -1 until SetIndex is called. Data is fetched anew on every access, not cached.
        /// </summary>
        private int m_index = -1;

        private EsportsStoryDLC.EsportsProgression.ExtendedWorkStationData Data
        {
            get { return SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetExtendedWorkStationData(m_index); }
        }

        public void SetIndex(int _index)
        {
            m_index = _index;
        }
        public void RefreshData()
        {
            // A stored fraction of -1, written when cleaning finishes, or of 0 recreates nothing;
            // any positive value rebuilds the mess at that fraction.
            if (Data.m_cleanableObjectFraction > 0f)
            {
                CreateCleanableObject(Data.m_cleanableObjectFraction);
            }
        }
        
        /// <summary>
        /// True only for the five eSports stage table bench ids.
        /// </summary>
        public bool IsEsportsArenaTable()
        {
            switch (m_benchID)
            {
                case PerifBenchID.ESportsDLC_StageTable1:
                case PerifBenchID.ESportsDLC_StageTable2:
                case PerifBenchID.ESportsDLC_StageTable3:
                case PerifBenchID.ESportsDLC_StageTable4:
                case PerifBenchID.ESportsDLC_StageTable5:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Stores the fraction in the progression record, then spawns the prefab under the spawn
        /// transform and registers this station as its owner. The default of 1 means fully dirty.
        /// </summary>
        public void CreateCleanableObject(float _initialFraction = 1f)
        {
            Data.m_cleanableObjectFraction = _initialFraction;
            m_cleanObject = Instantiate(m_cleanPrefab, m_cleanUpSpawnTransform);
            m_cleanObject.transform.SetParent(m_cleanUpSpawnTransform, false);
            m_cleanObject.SetOwner(this);
        }

        public void UpdateCleanliness(float _change)
        {
            // Captured before subtracting, so the job re-evaluation fires only on the call that
            // takes the fraction from 0.5 or above down to the threshold.
            bool wasDirty = (Data.m_cleanableObjectFraction >= 0.5f);
            this.Data.m_cleanableObjectFraction -= _change;
            // E.g. fraction 0.8 with change 0.4 leaves 0.4, so a job evaluation is requested, the
            // object is destroyed and -1 is stored. A change of 0.1 instead leaves 0.7 and only
            // updates the object's look.
            if (Data.m_cleanableObjectFraction <= 0.5f)
            {
                if (wasDirty)
                {
                    RequestImmediateJobEval();
                }
                
                Destroy(m_cleanObject.gameObject);
                m_cleanObject = null;
                // A value of -1 marks the mess as gone: IsObjectCleanedUp reads it as cleaned, and
                // RefreshData will not recreate it.
                Data.m_cleanableObjectFraction = -1f;
            }
            else
            {
                m_cleanObject.SetCleanliness(Data.m_cleanableObjectFraction);
            }
        }

        public bool IsObjectCleanedUp()
        {
            return (Data.m_cleanableObjectFraction <= 0f);
        }
        
        /// <summary>
        /// Returns the installed part's description id, or null when the station has no slot of
        /// that type or the slot is empty.
        /// </summary>
        public string GetPeripheralID(PartDesc.Type _type)
        {
            // find the correct peripheral slot...
            PeripheralSlot _slot = GetPeripheralSlot(_type);

            if (_slot == null)
                return null;

            // ensure we found a part in the slot...
            var _part = _slot.GetPeripheral();
            if (_part == null)
                return null;

            // remember WHICH part we have installed in each peripheral slot...
            return _part.GetDesc().m_id;
        }
        
        /// <summary>
        /// Runs the base handling first, then stores the current keyboard, mouse, mouse pad and
        /// monitor ids in the record, with null for empty slots.
        /// </summary>
        public override void OnConfigChange()
        {
            base.OnConfigChange();

            Data.m_keyboardPeripheralID = GetPeripheralID(PartDesc.Type.Keyboards);
            Data.m_mousePeripheralID = GetPeripheralID(PartDesc.Type.Mice);
            Data.m_mousePadPerhiperalID = GetPeripheralID(PartDesc.Type.MousePads);
            Data.m_monitorPeripheralID = GetPeripheralID(PartDesc.Type.Monitors);
        }

        public void SetUpPeripherals()
        {
            // All four saved ids are read before the first swap begins.
            string keyBoardPeripheralID = Data.m_keyboardPeripheralID;
            string mousePeripheralID = Data.m_mousePeripheralID;
            string mousePadPerhiperalID = Data.m_mousePadPerhiperalID;
            string monitorPeripheralID = Data.m_monitorPeripheralID;
            
            SetPeripheral(PartDesc.Type.Keyboards, keyBoardPeripheralID);
            SetPeripheral(PartDesc.Type.Mice, mousePeripheralID);
            SetPeripheral(PartDesc.Type.MousePads, mousePadPerhiperalID);
            SetPeripheral(PartDesc.Type.Monitors, monitorPeripheralID);
        }

        /// <summary>
        /// A null or empty id leaves the slot as it is. Otherwise a new part instance is built from
        /// the database entry and swapped into the slot.
        /// </summary>
        private void SetPeripheral(PartDesc.Type _slot, string _id)
        {
            if (string.IsNullOrEmpty(_id))
                return;

            // get the correct part...
            PartDesc _part = PartsDatabase.GetPartFromID(_id);
            // create an instance of it...
            PartInstance _instance = new PartInstance(_part.m_id);

            // find the correct peripheral slot...
            PeripheralSlot _bind = GetPeripheralSlot(_slot);
            // set the instance...
            _bind.SwapPerif(_instance);
        }

        /// <summary>
        /// Shows or hides the monitor's screen content by setting the canvas group alpha to 1 or 0;
        /// without a canvas group nothing changes.
        /// </summary>
        public void ShowDisplayOnMonitor(bool _show)
        {
            float opacity = 1f;
            if (_show == false)
            {
                opacity = 0f;
            }
            
            if (m_canvasGroupForMonitor != null)
            {
                m_canvasGroupForMonitor.alpha = opacity;
            }
        }

        private bool IsMonitorAllowedToShowDisplay()
        {
            return m_canvasGroupForMonitor.alpha > 0f;
        }

        /// <summary>
        /// Monitors are hidden by zeroing the screen canvas rather than the model. Other types
        /// disable the first Renderer found under the slot.
        /// </summary>
        public void HidePerhipheral(PartDesc.Type _slot)
        {
            if (_slot == PartDesc.Type.Monitors)
            {
                ShowDisplayOnMonitor(false);
                return;
            }
            PeripheralSlot peripheralSlot = GetPeripheralSlot(_slot);
            Renderer peripheralRenderer = peripheralSlot.GetComponentInChildren<Renderer>();
            peripheralRenderer.enabled = false;
        }

        /// <summary>
        /// Mirrors HidePerhipheral: monitors report whether the canvas alpha is above 0, and other
        /// types whether that first Renderer is enabled.
        /// </summary>
        public bool IsPeripheralVisible(PartDesc.Type _slot)
        {
            if (_slot == PartDesc.Type.Monitors)
            {
                return IsMonitorAllowedToShowDisplay();
            }
            PeripheralSlot peripheralSlot = GetPeripheralSlot(_slot);
            Renderer peripheralRenderer = peripheralSlot.GetComponentInChildren<Renderer>();
            bool isVisible = (peripheralRenderer.enabled == true);
            return isVisible;
        }
        
        /// <summary>
        /// Asks the station's slot for a quick update; UpdateCleanliness calls this when the mess
        /// drops to the threshold.
        /// </summary>
        public void RequestImmediateJobEval()
        {
            m_slot.RequestQuickUpdate();
        }
    }
}
