// Stands in for UnityEngine.Events: UnityAction, UnityEvent, UnityEvent<T0> and the inspector-wired (persistent) calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // How a persistent call passes its argument, as in Unity's inspector.
    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    // One call wired in the data: a method on the target object, with a fixed argument or the event's own.
    [Serializable]
    public class PersistentCall
    {
        public GameObject target;
        public string method;
        public PersistentListenerMode mode = PersistentListenerMode.Void;
        public bool boolArgument;
        public int intArgument;
        public float floatArgument;
        public string stringArgument;

        // The argument the call passes, and whether it passes one: its fixed argument, or the event's own.
        internal (object arg, bool hasArg) argument(object eventArg, bool eventHasArg)
        {
            switch (mode)
            {
                case PersistentListenerMode.Bool: return (boolArgument, true);
                case PersistentListenerMode.Int: return (intArgument, true);
                case PersistentListenerMode.Float: return (floatArgument, true);
                case PersistentListenerMode.String: return (stringArgument, true);
                case PersistentListenerMode.EventDefined: return (eventArg, eventHasArg);
                default: return (null, false);
            }
        }

        internal void invoke(object eventArg, bool eventHasArg)
        {
            if (target == null || string.IsNullOrEmpty(method)) return;
            var (arg, hasArg) = argument(eventArg, eventHasArg);
            object receiver = this.receiver(hasArg);
            if (receiver != null) { find(receiver.GetType(), hasArg ? 1 : 0).Invoke(receiver, hasArg ? new object[] { arg } : new object[0]); return; }
            Debug.LogError("UnityEvent: no method " + method + " on " + target.name);
        }

        // The first component of the target with the method, or, as Unity's inspector allows, the GameObject itself (SetActive).
        internal object receiver(bool hasArg)
        {
            if (target == null || string.IsNullOrEmpty(method)) return null;
            foreach (Component c in target.GetComponents<Component>())
                if (c != null && find(c.GetType(), hasArg ? 1 : 0) != null) return c;
            return find(typeof(GameObject), hasArg ? 1 : 0) != null ? target : null;
        }

        private MethodInfo find(Type t, int parameters)
        {
            for (; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == parameters) return m;
                }
            }
            return null;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Calls wired in the scene/prefab data (Unity's inspector list).
        [SerializeField] protected List<PersistentCall> calls = new List<PersistentCall>();

        // What the event reaches, for the typed `tap`: each call wired in the data (the component it reaches, method and fixed
        // argument, null for the event's own) and each listener added in code (its component, method and no argument).
        internal IEnumerable<(object target, string method, object argument)> wiring()
        {
            if (calls != null)
                foreach (PersistentCall call in calls)
                {
                    var (argument, hasArg) = call.argument(null, !(this is UnityEvent));
                    yield return (call.receiver(hasArg), call.method, argument);
                }
            foreach (Delegate d in codeListeners()) yield return (d.Target, d.Method.Name, null);
        }

        internal abstract IEnumerable<Delegate> codeListeners();

        protected void invokePersistent(object arg, bool hasArg)
        {
            if (calls == null) return;
            foreach (PersistentCall call in calls.ToArray())
            {
                call.invoke(arg, hasArg);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> m_Listeners;
        private List<UnityAction> listeners { get { return m_Listeners ?? (m_Listeners = new List<UnityAction>()); } }

        internal override IEnumerable<Delegate> codeListeners() { return listeners; }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            invokePersistent(null, false);
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> m_Listeners;
        private List<UnityAction<T0>> listeners { get { return m_Listeners ?? (m_Listeners = new List<UnityAction<T0>>()); } }

        internal override IEnumerable<Delegate> codeListeners() { return listeners; }

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            invokePersistent(arg0, true);
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
