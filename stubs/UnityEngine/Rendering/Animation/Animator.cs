// Stand-in for Unity's UnityEngine.Animator (holds its parameters; no state machine runs).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        // Bools and triggers share one store, as in Unity (GetBool on a trigger tells whether it is set).
        private Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            Dictionary<string, bool> bools = new Dictionary<string, bool>(m_bools);
            bools[name] = value;
            m_bools = bools;
        }

        public void SetTrigger(string name)
        {
            SetBool(name, true);
        }

        public void ResetTrigger(string name)
        {
            SetBool(name, false);
        }
    }
}
