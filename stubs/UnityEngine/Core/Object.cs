// Stand-in for Unity's UnityEngine.Object (identity, destroyed-equals-null, Instantiate, Destroy, Find).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;

        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_objectName = "";

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_objectName;
        }

        internal virtual void SetName(string value)
        {
            m_objectName = value ?? "";
        }

        internal static bool IsDead(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
                return IsDead(a) && IsDead(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsDead(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return m_destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        // Destroy

        public static void Destroy(Object obj)
        {
            if (!IsDead(obj))
                PlayerLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            // Unity refuses DestroyImmediate on an asset unless allowDestroyingAssets is true, but
            // this stub has no such check and passes any object straight to PlayerLoop.DestroyNow.
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsDead(go))
                return;
            go.transform.root.gameObject.m_scene = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        // Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.FindAll(typeof(T), false, false).Cast<T>().ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.FindAll(type, false, false).FirstOrDefault();
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_id = ++s_nextId;
            copy.m_destroyed = false;
            return copy;
        }
    }
}
