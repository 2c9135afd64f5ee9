// Part of the engine stand-in: Instantiate's deep copy of an object tree, remapping references inside the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject), typeof(ScriptableObject) };

        internal static Object instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)DataLoader.create(so.GetType());
                copyFields(so, copy, new Dictionary<Object, Object>(), 0);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = StandInPlayer.loading;
            StandInPlayer.loading = true;
            GameObject clone = cloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component c && !(c is Transform)) copyFields(c, pair.Value, map, 0);
            Transform t = clone.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent != null && worldSpace) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            StandInPlayer.loading = was;
            if (parent == null) StandInPlayer.register(clone);
            if (clone.activeInHierarchy)
            {
                List<GameObject> tree = new List<GameObject>();
                clone.collect(tree);
                foreach (GameObject go in tree) if (!go.destroyed && go.activeInHierarchy) go.becameActive();
            }
            return original is GameObject ? clone : map[original];
        }

        private static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.activeSelfValue = source.activeSelfValue;
            go.layer = source.layer;
            go.tag = source.tag;
            Transform st = source.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)DataLoader.create(c.GetType());
                go.attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = cloneTree(child.gameObject, map);
                childCopy.transform.SetParent(t, false);
            }
            return go;
        }

        private static void copyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && Array.IndexOf(coreTypes, t) < 0 && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool stub = DataLoader.isStub(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || (stub && f.IsNotSerialized) || (!stub && !DataLoader.isSerialized(f))) continue;
                    f.SetValue(target, clone(f.GetValue(source), map, depth + 1));
                }
            }
        }

        private static object clone(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value is Delegate || value is Type || value is MemberInfo) return value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (depth > 8) return value;
            if (type.IsValueType)
            {
                if (type.Namespace == "UnityEngine" || type.Namespace == "System") return value;
                object boxed = value;
                copyFields(value, boxed, map, depth);
                return boxed;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(clone(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(clone(item, map, depth + 1));
                return copy;
            }
            if (value is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[e.Key] = clone(e.Value, map, depth + 1);
                return copy;
            }
            if (type.Namespace == "System" || type.Namespace?.StartsWith("System.") == true) return value;
            if (!DataLoader.isStub(type) && !type.IsSerializable) return value;
            object instance = DataLoader.create(type);
            copyFields(value, instance, map, depth);
            return instance;
        }
    }
}
