/*
 * Collects the settable static fields of the listed classes into one map by name. It then reads
 * the table rows and parses each row's Value text according to its field's type, writing the
 * result into the field. Parse handles strings, numbers, bools and enums directly. Dictionaries
 * are read as key:value lists, and types with a string conversion operator go through that
 * operator. Other classes and structs are read as field=value lists, recursing into each part.
 * Parse problems are logged rather than thrown, and a failed row leaves its field as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Fills the static fields of the constants classes from a table whose Id column holds the field names
// and whose Value column holds the values.
public static class DesignConstants
{
    /// <summary>
    /// A row names only a field, so field names must be unique across these classes.
    /// </summary>
    static readonly Type[] s_constantClasses = {
        typeof(CareerConstants),
        typeof(HeatConstants),
        typeof(OverclockConstants),
        typeof(SimConstants),
        typeof(ProgramConstants)
    };

    class Row : HTMLTableReadable
    {
        public string m_value = string.Empty;
        public string m_where = string.Empty;

        public bool ImportProp(string name, string value, GetString errorStack)
        {
            // This is set on every column call, so the row keeps the location passed with its last
            // column.
            m_where = errorStack();
            switch (name)
            {
                case "Id":
                case "Notes":
                    // These columns are accepted without being stored.
                    return true;
                case "Value":
                    m_value = value;
                    return true;
            }
            Debug.LogErrorFormat("Unknown column '{0}' in {1}", name, m_where);
            return false;
        }
    }

    public static void Load(TextAsset asset)
    {
        if (asset == null)
        {
            Debug.LogError("No design constants table");
            return;
        }

        Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
        foreach (Type type in s_constantClasses)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // const and readonly fields are skipped, as are compiler-generated ones such as
                // auto-property backing fields.
                if (field.IsLiteral || field.IsInitOnly || field.IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    continue;
                }
                if (fields.ContainsKey(field.Name))
                {
                    Debug.LogErrorFormat("Design constant {0} is declared in both {1} and {2}", field.Name, fields[field.Name].DeclaringType.Name, type.Name);
                    // The class listed first keeps the name, and the later duplicate is left
                    // unloaded.
                    continue;
                }
                fields[field.Name] = field;
            }
        }

        Dictionary<string, Row> rows = HTMLTableReader.GetContents<Row>(asset);
        foreach (KeyValuePair<string, Row> row in rows)
        {
            FieldInfo field;
            if (!fields.TryGetValue(row.Key, out field))
            {
                Debug.LogErrorFormat("Design constant {0} in {1} belongs to no constants class", row.Key, row.Value.m_where);
                continue;
            }
            string where = row.Value.m_where;
            object value;
            // On a failed parse the field keeps whatever value it had before.
            if (Parse(field.FieldType, row.Value.m_value, () => where, out value))
            {
                field.SetValue(null, value);
            }
        }

        // Fields with no row keep their defaults, and loading carries on.
        foreach (KeyValuePair<string, FieldInfo> field in fields)
        {
            if (!rows.ContainsKey(field.Key))
            {
                Debug.LogErrorFormat("Design constant {0}.{1} has no row in {2}", field.Value.DeclaringType.Name, field.Key, asset.name);
            }
        }
    }

    static bool Parse(Type type, string text, GetString errorStack, out object value)
    {
        // Trimming here happens at every level of nesting, so " 5 " inside a dictionary entry or
        // an object field parses as 5.
        text = text.Trim();
        value = null;
        if (type == typeof(string))
        {
            value = text;
        }
        else if (type == typeof(int))
        {
            value = HTMLTableReader.GetIntFromString(errorStack, text);
        }
        else if (type == typeof(float))
        {
            value = HTMLTableReader.GetFloatFromString(errorStack, text);
        }
        else if (type == typeof(bool))
        {
            value = HTMLTableReader.GetBoolFromString(errorStack, text);
        }
        else if (type.IsEnum)
        {
            value = Enum.ToObject(type, HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(type), text));
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            // A dictionary reports its own success, since one bad entry fails the whole field.
            return ParseDictionary(type, text, errorStack, out value);
        }
        else
        {
            MethodInfo fromString = FindConversionFromString(type);
            if (fromString != null)
            {
                // The operator does its own parsing, and anything it throws comes out of Invoke as
                // an exception rather than a log entry.
                value = fromString.Invoke(null, new object[] { text });
            }
            else if ((type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type)) || (type.IsValueType && !type.IsPrimitive))
            {
                return ParseObject(type, text, errorStack, out value);
            }
            else
            {
                Debug.LogErrorFormat("Design constants can't hold a {0} ({1})", type.Name, errorStack());
                return false;
            }
        }
        return true;
    }

    // "key:value,key:value"
    static bool ParseDictionary(Type type, string text, GetString errorStack, out object value)
    {
        Type[] args = type.GetGenericArguments();
        IDictionary dict = (IDictionary)Activator.CreateInstance(type);
        value = dict;
        // An empty Value gives an empty dictionary rather than an error.
        if (text == string.Empty)
        {
            return true;
        }
        // Entries are split before any trimming, and Parse trims each part. For example, "100: 10,
        // 500: 50" gives {100:10, 500:50}. A key or value can't itself contain ',' or ':'.
        foreach (string entry in text.Split(','))
        {
            string[] pair = entry.Split(':');
            object key, item;
            if (pair.Length != 2)
            {
                Debug.LogErrorFormat("'{0}' is not a key:value pair in {1}", entry, errorStack());
                // Returning false discards the partly filled dictionary, so the field keeps its
                // old value.
                return false;
            }
            if (!Parse(args[0], pair[0], errorStack, out key) || !Parse(args[1], pair[1], errorStack, out item))
            {
                return false;
            }
            if (dict.Contains(key))
            {
                Debug.LogErrorFormat("Key '{0}' appears twice in {1}", key, errorStack());
                return false;
            }
            dict.Add(key, item);
        }
        return true;
    }

    // "m_field=value;m_field=value", one entry for every public field of the object
    static bool ParseObject(Type type, string text, GetString errorStack, out object value)
    {
        // Classes without a parameterless constructor are created uninitialized, so their
        // constructor and field initializers don't run. Structs start from default values.
        value = type.GetConstructor(Type.EmptyTypes) != null || type.IsValueType ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
        HashSet<string> given = new HashSet<string>();
        foreach (string entry in text.Split(';'))
        {
            // Empty entries, such as the one after a trailing ';', are skipped.
            if (entry.Trim() == string.Empty)
            {
                continue;
            }
            // Only the first '=' splits the entry, so "m_name=a=b" sets m_name to "a=b".
            int equals = entry.IndexOf('=');
            if (equals == -1)
            {
                Debug.LogErrorFormat("'{0}' is not a field=value pair in {1}", entry, errorStack());
                return false;
            }
            string name = entry.Substring(0, equals).Trim();
            // Non-public fields can be set here, but only public ones are checked for completeness
            // below.
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null)
            {
                Debug.LogErrorFormat("{0} has no field {1} ({2})", type.Name, name, errorStack());
                return false;
            }
            object fieldValue;
            if (!Parse(field.FieldType, entry.Substring(equals + 1), errorStack, out fieldValue))
            {
                return false;
            }
            field.SetValue(value, fieldValue);
            given.Add(name);
        }
        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!given.Contains(field.Name))
            {
                // A missing field is only logged. The object is still used, and that field keeps
                // the value it was created with.
                Debug.LogErrorFormat("No value for {0}.{1} in {2}", type.Name, field.Name, errorStack());
            }
        }
        return true;
    }

    static MethodInfo FindConversionFromString(Type type)
    {
        // Only a public implicit or explicit operator taking exactly one string and returning
        // exactly this type qualifies, and the first one found is used.
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
        {
            if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == type)
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string))
                {
                    return method;
                }
            }
        }
        return null;
    }
}
