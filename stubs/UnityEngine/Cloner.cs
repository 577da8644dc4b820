// Stand-in for the Unity engine, written for this project (not Unity's code): Instantiate's copy
// of a hierarchy, with the fields Unity would serialize and references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) throw new ArgumentException("Instantiate needs a GameObject or a Component, got " + original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // Nothing in the copy wakes before its fields are copied and it is placed.
            bool playing = Engine.playing;
            Engine.playing = false;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
            }
            Transform t = copy.transform;
            if (parent is object) t.SetParent(parent, false);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            Engine.playing = playing;
            Engine.WakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(to, false);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t is object && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(type, typeof(Component)))
            {
                object value = f.GetValue(from);
                if (Copy(value, f.FieldType, map, out object copied)) f.SetValue(to, copied);
            }
        }

        static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object copied)
        {
            copied = value;
            // These values pass over unchanged, null included. A null field of a serializable
            // class stays null, where Unity gives the copy a new empty instance. A struct is
            // copied whole, without the remapping of Object references inside it that Unity
            // performs.
            if (value is null || value is string || type.IsPrimitive || type.IsEnum || type.IsValueType) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) copied = mapped;
                return true;
            }
            if (value is Array array)
            {
                Type element = type.GetElementType() ?? typeof(object);
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (Copy(array.GetValue(i), element, map, out object item)) result.SetValue(item, i);
                }
                copied = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    Copy(item, element, map, out object itemCopy);
                    result.Add(itemCopy);
                }
                copied = result;
                return true;
            }
            if (value.GetType().IsSerializable)
            {
                // Uses the value's runtime type, so a subclass stored in a base-class field is
                // copied as the subclass. Unity serializes such a field by its declared type
                // unless it is marked SerializeReference.
                Type kind = value.GetType();
                object result = kind.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is object
                    ? Activator.CreateInstance(kind, true) : RuntimeHelpers.GetUninitializedObject(kind);
                CopyFields(value, result, kind, map);
                copied = result;
                return true;
            }
            return false;
        }
    }
}
