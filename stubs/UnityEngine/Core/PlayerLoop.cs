// Stand-in for Unity's player loop: lifecycle messages, coroutines, end-of-frame destroys and the object registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        sealed class Messages
        {
            internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;

            internal bool Updates
            {
                get { return Update != null || LateUpdate != null || FixedUpdate != null; }
            }
        }

        static readonly Dictionary<Type, Messages> s_messages = new Dictionary<Type, Messages>();
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Behaviour> s_updaters = new List<Behaviour>();
        static readonly List<Behaviour> s_toStart = new List<Behaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly HashSet<Object> s_destroying = new HashSet<Object>();
        static readonly List<AsyncOperation> s_operations = new List<AsyncOperation>();
        static readonly List<Action> s_endOfFrame = new List<Action>();
        static float s_fixedAccumulator;
        static bool s_inFrame;

        // Messages found by reflection on the concrete type (any access, declared anywhere below the Unity base class).

        static Messages MessagesOf(Object target)
        {
            Type type = target.GetType();
            if (s_messages.TryGetValue(type, out Messages m))
                return m;
            m = new Messages();
            if (target is MonoBehaviour || target is ScriptableObject)
            {
                m.Awake = FindMessage(type, "Awake");
                m.OnEnable = FindMessage(type, "OnEnable");
                m.Start = FindMessage(type, "Start");
                m.Update = FindMessage(type, "Update");
                m.LateUpdate = FindMessage(type, "LateUpdate");
                m.FixedUpdate = FindMessage(type, "FixedUpdate");
                m.OnDisable = FindMessage(type, "OnDisable");
                m.OnDestroy = FindMessage(type, "OnDestroy");
            }
            s_messages[type] = m;
            return m;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        internal static void Send(Object target, string message)
        {
            Call(target, FindMessage(target.GetType(), message));
        }

        static void Call(Object target, MethodInfo method)
        {
            if (method == null)
                return;
            try
            {
                object result = method.Invoke(target, null);
                if (result is IEnumerator routine && method.Name == "Start" && target is MonoBehaviour mb)
                    StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // Objects

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return s_objects.Where(go => !go.m_destroyed).ToList();
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return s_objects.Where(go => !go.m_destroyed && !go.IsAsset).ToList();
        }

        internal static List<Transform> Roots(int scene)
        {
            return s_objects.Where(go => !go.m_destroyed && !go.m_isAsset && go.m_scene == scene && go.m_transform.m_parent == null)
                .Select(go => go.m_transform).ToList();
        }

        internal static void MoveToEnd(GameObject go)
        {
            s_objects.Remove(go);
            s_objects.Add(go);
        }

        internal static void SetRootIndex(Transform t, int index)
        {
            List<Transform> roots = Roots(t.m_gameObject.m_scene);
            roots.Remove(t);
            s_objects.Remove(t.m_gameObject);
            if (index < 0)
                index = 0;
            if (index >= roots.Count)
                s_objects.Add(t.m_gameObject);
            else
                s_objects.Insert(s_objects.IndexOf(roots[index].m_gameObject), t.m_gameObject);
        }

        // Lifecycle

        internal static void AwakeAndEnable(Behaviour b)
        {
            Messages m = MessagesOf(b);
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                if (m.Updates)
                    s_updaters.Add(b);
                Call(b, m.Awake);
                if (b.m_destroyed || !b.m_gameObject.IsLive)
                    return;
            }
            Enable(b);
        }

        static void Enable(Behaviour b)
        {
            if (!b.m_enabled || b.m_enableCalled)
                return;
            b.m_enableCalled = true;
            if (!b.m_started && !b.m_startQueued)
            {
                b.m_startQueued = true;
                s_toStart.Add(b);
            }
            Call(b, MessagesOf(b).OnEnable);
        }

        static void Disable(Behaviour b)
        {
            if (!b.m_enableCalled)
                return;
            b.m_enableCalled = false;
            Call(b, MessagesOf(b).OnDisable);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_destroyed || !b.m_awoken || b.m_gameObject == null || !b.m_gameObject.IsLive)
                return;
            if (b.m_enabled)
                Enable(b);
            else
                Disable(b);
        }

        // Runs Awake/OnEnable through the object's active hierarchy once it has become live, or OnDisable once it has stopped being live.
        internal static void PropagateActivation(GameObject go, bool live)
        {
            if (!live)
            {
                DisableHierarchy(go);
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Behaviour b && !b.m_destroyed && go.IsLive)
                    AwakeAndEnable(b);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                GameObject cg = child.m_gameObject;
                if (child.m_parent == go.m_transform && cg.IsLive)
                    PropagateActivation(cg, true);
            }
        }

        // OnDisable for the enabled behaviours of the object and its active children, whose coroutines stop.
        internal static void DisableHierarchy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_destroyed)
                    continue;
                Disable(b);
                if (b is MonoBehaviour mb)
                    StopCoroutines(mb);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf && !child.m_gameObject.m_destroyed)
                    DisableHierarchy(child.m_gameObject);
            }
        }

        // Destroy

        internal static void QueueDestroy(Object obj)
        {
            if (!s_destroyQueue.Contains(obj))
                s_destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsDead(obj) || !s_destroying.Add(obj))
                return;
            try
            {
                switch (obj)
                {
                    case GameObject go:
                        DestroyGameObject(go);
                        break;
                    case Transform _:
                        Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                        break;
                    case Component c:
                        DestroyComponent(c);
                        break;
                    default:
                        if (obj is ScriptableObject)
                        {
                            Call(obj, MessagesOf(obj).OnDisable);
                            Call(obj, MessagesOf(obj).OnDestroy);
                        }
                        obj.m_destroyed = true;
                        break;
                }
            }
            finally
            {
                s_destroying.Remove(obj);
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            DisableHierarchy(go);
            SendOnDestroy(go);
            Transform t = go.m_transform;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            MarkDestroyed(go);
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Behaviour b && b.m_awoken && !b.m_destroyed)
                    Call(b, MessagesOf(b).OnDestroy);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                SendOnDestroy(child.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb);
            }
            foreach (Transform child in go.m_transform.m_children)
                MarkDestroyed(child.m_gameObject);
        }

        /// <summary>
        /// Unity refuses to remove a component that another component on the same object depends on
        /// through RequireComponent, but this stub removes any non-Transform component without
        /// checking such dependencies.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                Disable(b);
                if (b.m_awoken)
                    Call(b, MessagesOf(b).OnDestroy);
            }
            if (c is MonoBehaviour mb)
                StopCoroutines(mb);
            c.m_gameObject?.m_components.Remove(c);
            c.m_destroyed = true;
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && s_destroyQueue.Count > 0; guard++)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            s_objects.RemoveAll(go => go.m_destroyed);
            s_updaters.RemoveAll(b => b.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (owner.m_gameObject == null || !owner.m_gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_routine = routine };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static IEnumerable<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            return s_coroutines.Where(c => c.m_owner == (object)owner && !c.m_done).ToList();
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (c.m_owner == (object)owner)
                    c.Stop();
            }
        }

        // Runs the routine on to its next yield; nested IEnumerators run inside it, a finished one hands back to its caller,
        // and a finished coroutine resumes those that yielded it.
        static void Advance(Coroutine c)
        {
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.Stop();
                    return;
                }
                if (c.m_done)
                    return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        c.m_done = true;
                        foreach (Coroutine waiter in s_coroutines.ToArray())
                        {
                            if (!waiter.m_done && waiter.m_wait == c)
                                Advance(waiter);
                        }
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.m_stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && other.m_done)
                    continue;
                c.m_wait = y;
                c.m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                    c.m_resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.m_wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case Coroutine other:
                    return !endOfFrame && other.m_done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                case WaitForSeconds _:
                    return !endOfFrame && Time.frameCount > c.m_yieldFrame && Time.time >= c.m_resumeAt;
                default:
                    // Any yielded value not listed above, such as a WaitForFixedUpdate, resumes
                    // here on a later frame after Update, whereas Unity resumes WaitForFixedUpdate
                    // right after a fixed step.
                    return !endOfFrame && Time.frameCount > c.m_yieldFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done)
                    continue;
                if (Object.IsDead(c.m_owner) || !c.m_owner.m_gameObject.IsLive)
                {
                    c.Stop();
                    continue;
                }
                if (Ready(c, endOfFrame))
                    Advance(c);
            }
        }

        // Frame

        internal static void AtEndOfFrame(Action action)
        {
            if (s_inFrame)
                s_endOfFrame.Add(action);
            else
                action();
        }

        internal static void AddOperation(AsyncOperation op)
        {
            s_operations.Add(op);
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 100 && s_toStart.Count > 0; guard++)
            {
                Behaviour[] batch = s_toStart.ToArray();
                s_toStart.Clear();
                foreach (Behaviour b in batch)
                {
                    b.m_startQueued = false;
                    if (b.m_started || b.m_destroyed || !b.m_enabled || !b.m_gameObject.IsLive)
                        continue;
                    b.m_started = true;
                    Call(b, MessagesOf(b).Start);
                }
            }
        }

        static void RunUpdates(Func<Messages, MethodInfo> select)
        {
            foreach (Behaviour b in s_updaters.ToArray())
            {
                MethodInfo m = select(MessagesOf(b));
                if (m != null && !b.m_destroyed && b.m_started && b.m_enabled && b.m_gameObject.IsLive)
                    Call(b, m);
            }
        }

        internal static void Frame(float deltaTime)
        {
            if (s_inFrame)
                throw new InvalidOperationException("Host.Frame called from inside a frame");
            s_inFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                foreach (AsyncOperation op in s_operations.ToArray())
                {
                    if (op.m_step == null || op.m_step())
                    {
                        s_operations.Remove(op);
                        op.Complete();
                    }
                }
                RunStarts();
                s_fixedAccumulator = Math.Min(s_fixedAccumulator + Time.deltaTime, Time.maximumDeltaTime);
                while (Time.fixedDeltaTime > 0f && s_fixedAccumulator >= Time.fixedDeltaTime)
                {
                    s_fixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_inFixedStep = true;
                    try
                    {
                        RunUpdates(m => m.FixedUpdate);
                    }
                    finally
                    {
                        Time.s_inFixedStep = false;
                    }
                }
                RunUpdates(m => m.Update);
                RunCoroutines(false);
                RunUpdates(m => m.LateUpdate);
                ProcessDestroys();
                RunCoroutines(true);
                ProcessDestroys();
                for (int guard = 0; guard < 100 && s_endOfFrame.Count > 0; guard++)
                {
                    Action[] actions = s_endOfFrame.ToArray();
                    s_endOfFrame.Clear();
                    foreach (Action a in actions)
                        a();
                    ProcessDestroys();
                }
            }
            finally
            {
                s_inFrame = false;
            }
        }

        internal static void Reset()
        {
            s_inFrame = false;
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.m_transform.m_parent == null)
                    DestroyNow(go);
            }
            s_objects.Clear();
            s_updaters.Clear();
            s_toStart.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_operations.Clear();
            s_endOfFrame.Clear();
            s_fixedAccumulator = 0f;
            Time.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Application.Reset();
        }
    }
}
