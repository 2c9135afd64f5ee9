// Stand-in for the Unity engine's GameObject: components, activation, messages, Find.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool kept;
        internal bool isAsset;
        internal bool registered;
        private Transform transformValue;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// This always gives the active scene, while Unity gives the scene the object belongs to,
        /// which can differ when several scenes are loaded.
        /// </summary>
        public Scene scene { get { return SceneManager.GetActiveScene(); } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every object made here gets a RectTransform, while in Unity a new GameObject gets a
            // plain Transform unless a RectTransform is added.
            transformValue = new RectTransform();
            attach(transformValue);
            if (register && !StandInPlayer.loading) StandInPlayer.register(this);
        }

        internal void attach(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        internal bool activeSelfChain { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeSelfChain); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transform.parent;
                if (p == null) return registered && !isAsset;
                return p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
            activeSelfValue = value;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) tree[i].becameActive();
                else if (!now && before[i]) tree[i].becameInactive();
            }
        }

        internal void collect(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.collect(into);
        }

        internal void becameActive()
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; StandInPlayer.callMessage(b, "Awake"); }
                if (b.enabled && activeInHierarchy && !b.onEnableCalled) { b.onEnableCalled = true; StandInPlayer.callMessage(b, "OnEnable"); }
            }
        }

        internal void becameInactive()
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (b.onEnableCalled) { b.onEnableCalled = false; StandInPlayer.callMessage(b, "OnDisable"); }
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (object a in type.GetCustomAttributes(true))
            {
                if (a.GetType().Name != "RequireComponent") continue;
                foreach (System.Reflection.FieldInfo f in a.GetType().GetFields())
                {
                    Type req = f.GetValue(a) as Type;
                    if (req != null && GetComponent(req) == null) AddComponent(req);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            DataLoader.fillDefaults(c);
            attach(c);
            if (activeInHierarchy && !StandInPlayer.loading) becameActive();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return collectComponents<T>(false, true); }
        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = collectComponents<T>(true, includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in collectComponents<Component>(true, false)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return collectComponents<T>(true, false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return collectComponents<T>(true, includeInactive); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && t != transform) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            // Components on inactive ancestors are included here, while Unity's
            // GetComponentsInParent without arguments leaves out components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        internal T[] collectComponents<T>(bool children, bool includeInactive)
        {
            List<T> list = new List<T>();
            List<GameObject> objects = new List<GameObject>();
            if (children) collect(objects); else objects.Add(this);
            foreach (GameObject go in objects)
            {
                if (children && !includeInactive && !go.activeSelfChain) continue;
                foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // As in Unity, a disabled Behaviour still receives SendMessage (and so the physics messages).
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                if (StandInPlayer.callMessage(b, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            // The options argument is ignored and no receiver is ever required, while Unity logs
            // an error under RequireReceiver when no component takes the message.
            foreach (GameObject go in tree) if (go.activeInHierarchy) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in StandInPlayer.roots())
            {
                if (!go.activeInHierarchy) continue;
                if (parts.Length > 1 || name.StartsWith("/"))
                {
                    if (go.name != parts[0]) continue;
                    if (parts.Length == 1) return go;
                    Transform t = go.transform.Find(path.Substring(parts[0].Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                List<GameObject> tree = new List<GameObject>();
                go.collect(tree);
                foreach (GameObject g in tree) if (g.name == name && g.activeInHierarchy) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, while Unity throws a
            // UnityException for it.
            foreach (GameObject go in StandInPlayer.allObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
