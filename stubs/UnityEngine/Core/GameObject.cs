// Stand-in for Unity's UnityEngine.GameObject (components, activation, tags, layers, Find).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal int m_scene;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_scene = SceneManager.CreationHandle;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            m_transform = (Transform)Component.Create(rect ? typeof(RectTransform) : typeof(Transform), this);
            m_components.Add(m_transform);
            PlayerLoop.Register(this);
            if (components == null)
                return;
            foreach (Type t in components)
                AddComponent(t);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is kept as the layer here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag
        {
            get { return m_tag; }
            set { m_tag = value ?? "Untagged"; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                        return false;
                }
                return true;
            }
        }

        internal bool IsAsset
        {
            get { return transform.root.gameObject.m_isAsset; }
        }

        // Active in a scene (not a registered prefab asset) and not destroyed: the lifecycle runs.
        internal bool IsLive
        {
            get { return !m_destroyed && activeInHierarchy && !IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed)
                return;
            bool was = IsLive;
            m_activeSelf = value;
            bool now = IsLive;
            if (was != now)
                PlayerLoop.PropagateActivation(this, now);
        }

        // Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_transform is RectTransform))
                    m_transform.ReplaceBy((Transform)Component.Create(typeof(RectTransform), this));
                return m_transform;
            }
            // [DisallowMultipleComponent] is not checked here, while Unity refuses to add a second
            // component of such a type.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
                }
            }
            if (!(m_transform is RectTransform) && NeedsRectTransform(componentType))
                AddComponent(typeof(RectTransform));
            Component c = Component.Create(componentType, this);
            m_components.Add(c);
            if (c is Behaviour b && IsLive)
                PlayerLoop.AwakeAndEnable(b);
            return c;
        }

        static bool NeedsRectTransform(Type type)
        {
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.UI" || t.Namespace == "TMPro" || t.FullName == "UnityEngine.Canvas")
                    return true;
            }
            return false;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return Collect(typeof(T), false, true, false).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)Collect(typeof(T), true, includeInactive, false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Collect(typeof(T), true, includeInactive, false).Cast<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)Collect(typeof(T), false, false, true).FirstOrDefault();
        }

        // Components of this object, then (children) depth first or (parents) up the chain;
        // objects not active in the hierarchy are left out unless includeInactive.
        internal List<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
        {
            var result = new List<Component>();
            if (parents)
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (includeInactive || t.m_gameObject.activeInHierarchy)
                        AddMatches(t.m_gameObject, type, result);
                }
                return result;
            }
            if (!children)
            {
                AddMatches(this, type, result);
                return result;
            }
            CollectChildren(this, type, includeInactive, result);
            return result;
        }

        static void CollectChildren(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            AddMatches(go, type, result);
            foreach (Transform child in go.m_transform.m_children)
                CollectChildren(child.m_gameObject, type, includeInactive, result);
        }

        static void AddMatches(GameObject go, Type type, List<Component> result)
        {
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    result.Add(c);
            }
        }

        // Find

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop.LiveObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                    continue;
                Transform t = go.m_transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!rooted || t.m_parent == null))
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, while Unity throws instead.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return PlayerLoop.LiveObjects().FirstOrDefault(go => go.m_tag == tag && go.activeInHierarchy);
        }

        internal static List<Object> FindAll(Type type, bool includeInactive, bool includeAssets)
        {
            var list = new List<Object>();
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if ((!includeAssets && go.IsAsset) || (!includeInactive && !go.activeInHierarchy))
                    continue;
                if (type.IsInstanceOfType(go))
                    list.Add(go);
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                        list.Add(c);
                }
            }
            return list;
        }
    }
}
