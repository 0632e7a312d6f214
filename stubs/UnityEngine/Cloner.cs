// Stand-in for the Unity engine (not the real thing): Instantiate, copying as Unity's serializer does.
// A copy is made fresh (its field initializers run), then its serialized fields are copied:
// references inside the copied hierarchy point at the copies, those outside stay, and
// [Serializable] classes, lists and arrays are copied, not shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (original is Component component) return (Object)Map(CloneTree(component.gameObject), component);
            if (original is GameObject go) return CloneTree(go)[go] as GameObject;
            var copy = (Object)original.Copy();
            copy._destroyed = false;
            return copy;
        }

        static object Map(Dictionary<object, object> map, object key) => map[key];

        static Dictionary<object, object> CloneTree(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            Host.Defer(() =>
            {
                var root = Make(original, null, map, pairs);
                root.transform.localPosition = original.transform.position;
                root.transform.localRotation = original.transform.rotation;
                foreach (var (from, to) in pairs) CopyFields(from, to, map, 0);
            });
            return map;
        }

        static GameObject Make(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(parent == null ? from.name + "(Clone)" : from.name) { layer = from.layer, tag = from.tag, _activeSelf = from._activeSelf };
            map[from] = to;
            map[from.transform] = to.transform;
            if (parent != null) to.transform.SetParent(parent);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            foreach (var c in from._components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                to.Attach(copy);
                Host.Created(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in from.transform._children) Make(child.gameObject, to.transform, map, pairs);
            return to;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType);

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            switch (value)
            {
                // Here a null list, array or [Serializable] field stays null in the copy. Unity's
                // serializer cannot store null for these, so in Unity the copy gets an empty list
                // or array or a fresh default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    return copy;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map, depth));
                    return newList;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            if (depth >= 10) return null;
            var instance = Activator.CreateInstance(t, true);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
