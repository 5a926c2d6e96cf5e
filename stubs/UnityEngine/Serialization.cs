// Stand-in for the Unity engine's serialization of component and asset fields: the fields it
// keeps, the defaults it gives them, the copy that Instantiate makes, and reading them from the
// JSON assets under Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const int MaxDepth = 7;

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                // An array of arrays or lists passes here, as does a list of them at the next
                // test, though the engine keeps no nested collections.
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]);
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System") || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) || type.IsValueType && type.Namespace == "UnityEngine";
        }

        /// <summary>
        /// The public fields that the engine keeps, of the type and its bases below the engine's own.
        /// </summary>
        private static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                // Only public fields are read, so a non-public field marked [SerializeField],
                // which the engine keeps, is neither defaulted, copied by Instantiate nor filled
                // from JSON.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(field.FieldType))
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// Arrays and lists left null become empty, and [Serializable] classes are created.
        /// </summary>
        internal static void InitDefaults(object target, int depth)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType || type == typeof(string))
                {
                    continue;
                }
                if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType || depth < MaxDepth)
                {
                    object value = Activator.CreateInstance(type, true);
                    if (!type.IsGenericType)
                    {
                        InitDefaults(value, depth + 1);
                    }
                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Copies the kept fields; references to objects of the copied tree go to their copies.
        /// </summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return result;
            }
            object target = Activator.CreateInstance(value.GetType(), true);
            IList list = value as IList;
            if (list != null)
            {
                foreach (object item in list)
                {
                    ((IList)target).Add(CopyValue(item, map));
                }
                return target;
            }
            CopyFields(value, target, map);
            return target;
        }

        /// <summary>
        /// Sets the target's fields from the JSON object's members, but for the one named skip.
        /// </summary>
        internal static void Fill(object target, JsonElement json, string skip)
        {
            foreach (JsonProperty property in json.EnumerateObject())
            {
                if (property.Name == skip)
                {
                    continue;
                }
                FieldInfo field = target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (field == null)
                {
                    throw new FormatException(target.GetType().Name + " has no field " + property.Name);
                }
                field.SetValue(target, Read(property.Value, field.FieldType));
            }
        }

        /// <summary>
        /// A value of the type: a number, string, boolean, enum name, array, object of fields, or an
        /// asset's Resources path.
        /// </summary>
        private static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, json.GetString());
            }
            if (type.IsPrimitive)
            {
                return type == typeof(bool) ? json.GetBoolean() : Convert.ChangeType(json.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return Resources.Load(json.GetString(), type);
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, json.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in json.EnumerateArray())
                {
                    array.SetValue(Read(item, elementType), i++);
                }
                return array;
            }
            object value = Activator.CreateInstance(type, true);
            if (!type.IsValueType)
            {
                InitDefaults(value, 0);
            }
            Fill(value, json, null);
            return value;
        }
    }
}
