// Stand-in for Unity's Object.Instantiate copying: a GameObject hierarchy with its components' fields, references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;

        internal static Object Clone(Object original, Transform parent)
        {
            if (Object.IsDead(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return CloneAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject root = CloneShells(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            }

            root.m_transform.SetParent(parent, false);
            root.SetActive(source.m_activeSelf);
            return map[original];
        }

        // Builds the copy's objects and components, inactive (no lifecycle yet), and maps each original to its copy.
        static GameObject CloneShells(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.m_transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.m_activeSelf = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.m_transform] = copy.m_transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component cc = Component.Create(c.GetType(), copy);
                copy.m_components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.m_transform.m_children)
            {
                if (child.m_gameObject.m_destroyed)
                    continue;
                GameObject cg = CloneShells(child.m_gameObject, map);
                cg.m_transform.m_parent = copy.m_transform;
                copy.m_transform.m_children.Add(cg.m_transform);
                cg.m_activeSelf = child.m_gameObject.m_activeSelf;
            }
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                PlayerLoop.Send(copy, "Awake");
                PlayerLoop.Send(copy, "OnEnable");
            }
            else
            {
                copy = original.ShallowCopy();
                CopyFields(original, copy, new Dictionary<Object, Object>());
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // The stand-in's own types (this assembly) keep all their fields; the game's types copy what Unity serializes.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft)
            {
                CopyTransform(ft, (Transform)to);
                return;
            }
            if (from is Behaviour fb)
                ((Behaviour)to).m_enabled = fb.m_enabled;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                bool allHere = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsInitOnly && !allHere)
                        continue;
                    if (!allHere && !IsSerialized(f))
                        continue;
                    object value = f.GetValue(from);
                    if (allHere)
                        f.SetValue(to, CopyLoose(value, map, 0));
                    else if (TryCopySerialized(f.FieldType, value, map, 0, out object copied))
                        f.SetValue(to, copied);
                }
            }
        }

        static void CopyTransform(Transform from, Transform to)
        {
            if (from is RectTransform fr && to is RectTransform tr)
            {
                tr.anchorMin = fr.anchorMin;
                tr.anchorMax = fr.anchorMax;
                tr.pivot = fr.pivot;
                tr.sizeDelta = fr.sizeDelta;
                tr.anchoredPosition = fr.anchoredPosition;
                tr.m_localPosition.z = fr.m_localPosition.z;
            }
            else
            {
                to.m_localPosition = from.m_localPosition;
            }
            to.m_localRotation = from.m_localRotation;
            to.m_localScale = from.m_localScale;
            to.hasChanged = from.hasChanged;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly)
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool IsSerializableClass(Type t)
        {
            return (t.IsClass || t.IsValueType) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(Object o, Dictionary<Object, Object> map)
        {
            if ((object)o != null && map.TryGetValue(o, out Object mapped))
                return mapped;
            return o;
        }

        // Unity's rules: primitives, strings, enums, structs, Object references (remapped), [Serializable] classes, arrays and List<T> of those.
        static bool TryCopySerialized(Type type, object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // Every value type is copied whole here, including structs without [Serializable] and
            // their non-serialized fields, which Unity does not copy.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
                return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                result = Remap((Object)value, map);
                return true;
            }
            if (depth >= MaxDepth)
                return false;
            // A null array, list or [Serializable] object stays null in the copy here; Unity's
            // serialization gives the clone an empty one instead.
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                if (value == null)
                    return true;
                var src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    // Nested arrays and lists are copied here; Unity does not serialize them, so
                    // its clone keeps the field's initial value.
                    if (!TryCopySerialized(type.GetElementType(), src.GetValue(i), map, depth + 1, out object e))
                        return false;
                    dst.SetValue(e, i);
                }
                result = dst;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null)
                    return true;
                Type et = type.GetGenericArguments()[0];
                var dst = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    if (!TryCopySerialized(et, item, map, depth + 1, out object e))
                        return false;
                    dst.Add(e);
                }
                result = dst;
                return true;
            }
            if (IsSerializableClass(type))
            {
                if (value == null)
                    return true;
                // The copy keeps the value's runtime type; Unity serializes such a field by its
                // declared type, so a derived instance comes back as the base type.
                Type vt = value.GetType();
                bool constructed = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                object copy = constructed ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (f.IsLiteral)
                            continue;
                        object fv = f.GetValue(value);
                        if (IsSerialized(f) && TryCopySerialized(f.FieldType, fv, map, depth + 1, out object c))
                            f.SetValue(copy, c);
                        else if (!constructed)
                            f.SetValue(copy, fv);
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }

        // The stand-in's fields: Object references remapped, arrays/lists/dictionaries/sets copied, serializable classes copied, the rest shared.
        static object CopyLoose(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return Remap(o, map);
                case string _:
                case Delegate _:
                    return value;
            }
            Type type = value.GetType();
            if (type.IsValueType || depth >= MaxDepth)
                return value;
            if (value is Array src && type.GetArrayRank() == 1)
            {
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(CopyLoose(src.GetValue(i), map, depth + 1), i);
                return dst;
            }
            if (type.IsGenericType)
            {
                Type def = type.GetGenericTypeDefinition();
                if (def == typeof(List<>))
                {
                    var dst = (IList)Activator.CreateInstance(type);
                    foreach (object item in (IList)value)
                        dst.Add(CopyLoose(item, map, depth + 1));
                    return dst;
                }
                if (def == typeof(Dictionary<,>) || def == typeof(HashSet<>))
                    return Activator.CreateInstance(type, value);
            }
            if (IsSerializableClass(type) || type.Assembly == typeof(Object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (!f.IsLiteral)
                            f.SetValue(copy, CopyLoose(f.GetValue(value), map, depth + 1));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
