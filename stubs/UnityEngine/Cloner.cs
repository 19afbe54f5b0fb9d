// Stand-in for the Unity engine: Instantiate. The copy is a new hierarchy with new components;
// the serialized fields are copied the way the engine serializes them (public or
// [SerializeField], of serializable types), and references that point into the original
// hierarchy point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MAX_DEPTH = 10;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        public static Object Clone(Object original)
        {
            var sourceGo = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();

            var target = Engine.CreationScene;
            Engine.CreationScene = null;
            GameObject clone;
            try { clone = CopyHierarchy(sourceGo, map, pairs); }
            finally { Engine.CreationScene = target; }
            clone.scene = target;
            target?.roots.Add(clone);
            clone.name = sourceGo.name + "(Clone)";
            clone.transform.localPosition = sourceGo.transform.position;
            clone.transform.localRotation = sourceGo.transform.rotation;

            foreach (var (from, to) in pairs) CopyFields(from, to, map, 0);
            Engine.Refresh(clone);
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;

            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.components.Add(cc);
                if (c is Behaviour b) ((Behaviour)cc).SetEnabledSilently(b.enabled);
                map[c] = cc;
                pairs.Add((c, cc));
            }

            foreach (var child in source.transform.children)
            {
                var childCopy = CopyHierarchy(child.gameObject, map, pairs);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        private static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type)) return true;
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract && !typeof(Object).IsAssignableFrom(type)) return false;
            if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            if (type.IsGenericType) return false;
            return type.IsSerializable || type.Namespace == "UnityEngine";
        }

        /// <summary>Gives every serialized field left null the value that loading a scene or a
        /// prefab gives it: an empty string, array or list, or a new serializable object.</summary>
        internal static void FillNulls(object target, int depth)
        {
            if (depth > MAX_DEPTH) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var type = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType) continue;
                object value;
                if (type == typeof(string)) value = string.Empty;
                else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.GetConstructor(Type.EmptyTypes) != null) value = Activator.CreateInstance(type);
                else value = RuntimeHelpers.GetUninitializedObject(type);
                if (!type.IsArray && !(value is IList) && !(value is string)) FillNulls(value, depth + 1);
                f.SetValue(target, value);
            }
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the copy, where the engine's serializer gives a null string,
            // array, list or serializable class field an empty value.
            if (value == null) return null;
            if (value is Object obj) return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            var vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string) return value;
            if (depth > MAX_DEPTH) return null;
            if (value is Array array)
            {
                var element = vt.GetElementType();
                var copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), element, map, depth + 1), i);
                return copy;
            }
            if (value is IList list && vt.IsGenericType)
            {
                var element = vt.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(vt);
                foreach (var item in list) copy.Add(CopyValue(item, element, map, depth + 1));
                return copy;
            }
            if (vt.Namespace == "UnityEngine" && vt.IsValueType) return value;
            // The copy keeps the runtime type of the value, where the engine's serializer, without
            // SerializeReference, rebuilds it as the declared field type.
            var result = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(vt, true)
                : RuntimeHelpers.GetUninitializedObject(vt);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
