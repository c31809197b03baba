// Stand-in for Rewired's Rewired.InputMapper (while it listens, the next key pressed in Host replaces the context's binding; a key that another action of the map uses is first a conflict for the listener to answer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    /// <summary>
    /// Listens with no time limit: options.timeout and the mouse-axis flags are stored but never
    /// read, while Rewired's mapper stops listening once its timeout passes.
    /// </summary>
    public class InputMapper
    {
        private readonly Options m_options = new Options();
        private Context m_context;

        public event Action<InputMappedEventData> InputMappedEvent;

        public event Action<StoppedEventData> StoppedEvent;

        public event Action<ConflictFoundEventData> ConflictFoundEvent;

        public Options options
        {
            get { return m_options; }
        }

        public bool Start(Context context)
        {
            if (context == null || context.controllerMap == null)
            {
                return false;
            }
            m_context = context;
            UnityEngine.Host.KeyPressed -= OnKeyPressed;
            UnityEngine.Host.KeyPressed += OnKeyPressed;
            return true;
        }

        public void Stop()
        {
            if (m_context == null)
            {
                return;
            }
            UnityEngine.Host.KeyPressed -= OnKeyPressed;
            m_context = null;
            if (StoppedEvent != null)
            {
                StoppedEvent(new StoppedEventData());
            }
        }

        private void OnKeyPressed(string key)
        {
            UnityEngine.Host.KeyPressed -= OnKeyPressed;
            Context context = m_context;
            m_context = null;
            // A key that another action of the map already uses is a conflict: the listener answers, then or later.
            List<ElementAssignmentConflictInfo> conflicts = context.controllerMap.ElementMapsWithKey(key).FindAll(x => x.actionId != context.actionId)
                .ConvertAll(x => new ElementAssignmentConflictInfo { action = ReInput.mapping.Actions.First(a => a.id == x.actionId), elementMap = x });
            if (conflicts.Count > 0 && ConflictFoundEvent != null)
            {
                ConflictFoundEvent(new ConflictFoundEventData(conflicts, response => OnConflictResponse(context, key, conflicts, response)));
                return;
            }
            Map(context, key);
        }

        // Cancel maps nothing and stops; Replace removes the conflicting bindings, then maps the key.
        private void OnConflictResponse(Context context, string key, List<ElementAssignmentConflictInfo> conflicts, ConflictResponse response)
        {
            if (response == ConflictResponse.Cancel)
            {
                if (StoppedEvent != null)
                {
                    StoppedEvent(new StoppedEventData());
                }
                return;
            }
            if (response == ConflictResponse.Replace)
            {
                conflicts.ForEach(x => x.elementMap.controllerMap.Remove(x.elementMap));
            }
            Map(context, key);
        }

        private void Map(Context context, string key)
        {
            if (context.actionElementMapToReplace != null)
            {
                context.controllerMap.Remove(context.actionElementMapToReplace);
            }
            ActionElementMap elementMap = new ActionElementMap(context.actionId, key, ControllerElementType.Button, 0,
                context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive);
            context.controllerMap.Add(elementMap);
            if (InputMappedEvent != null)
            {
                InputMappedEvent(new InputMappedEventData(elementMap));
            }
        }

        public enum ConflictResponse
        {
            Cancel,
            Replace,
            Add,
            Ignore
        }

        public sealed class Options
        {
            public float timeout { get; set; }

            public bool ignoreMouseXAxis { get; set; }

            public bool ignoreMouseYAxis { get; set; }
        }

        public sealed class Context
        {
            public int actionId { get; set; }

            public AxisRange actionRange { get; set; }

            public ControllerMap controllerMap { get; set; }

            public ActionElementMap actionElementMapToReplace { get; set; }
        }

        public sealed class InputMappedEventData
        {
            internal InputMappedEventData(ActionElementMap actionElementMap)
            {
                this.actionElementMap = actionElementMap;
            }

            public ActionElementMap actionElementMap { get; private set; }
        }

        public sealed class StoppedEventData
        {
            internal StoppedEventData()
            {
            }
        }

        public sealed class ConflictFoundEventData
        {
            internal ConflictFoundEventData(IList<ElementAssignmentConflictInfo> conflicts, Action<ConflictResponse> responseCallback)
            {
                this.conflicts = conflicts;
                this.responseCallback = responseCallback;
            }

            public IList<ElementAssignmentConflictInfo> conflicts { get; private set; }

            public Action<ConflictResponse> responseCallback { get; private set; }
        }
    }

    public struct ElementAssignmentConflictInfo
    {
        public InputAction action { get; internal set; }

        public ActionElementMap elementMap { get; internal set; }
    }
}
