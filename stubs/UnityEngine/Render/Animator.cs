// Stands in for UnityEngine.Animator: keeps its parameters and fires the clips' animation events named in the data; only the child rotations the data ties to a float are animated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    // An animation event declared on the Animator in the data: when `parameter` is set (a trigger, a bool set true,
    // an int or float changed), `method` is sent to the Animator's object after `delay` seconds; with `repeat` > 0 it is
    // sent again every `repeat` seconds while that bool stays true. An event with no parameter is the default state's:
    // it comes each time the Animator is enabled. A parameter "!name" is the clip that a bool set false starts.
    [Serializable]
    public class AnimatorParameterEvent
    {
        public string parameter;
        public string method;
        public float delay;
        public float repeat;
        // The clip also turns the object off at that time (a curve on its active state, as a panel's "out" clip has).
        public bool deactivates;
        // The clip also turns on, or off, the child of this path at that time (a curve on the child's active state).
        public string activates;
        public string deactivatesChild;
    }

    // A float parameter that turns a child, as a clip blended by it does (an aiming clip turning the arm): the child's
    // local z angle goes from `from` degrees at 0 to `to` degrees at 1.
    [Serializable]
    public class AnimatorParameterRotation
    {
        public string parameter;
        public string child;
        public float from;
        public float to;
    }

    public class Animator : Behaviour
    {
        public List<AnimatorParameterEvent> events = new List<AnimatorParameterEvent>();
        public List<AnimatorParameterRotation> rotations = new List<AnimatorParameterRotation>();

        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        [SerializeField] private AnimatorUpdateMode m_UpdateMode = AnimatorUpdateMode.Normal;

        // Runtime state (not part of the asset).
        [NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] private Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] private HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] private List<Pending> pending = new List<Pending>();

        // An event waiting to be sent: its index in `events` and the clip time left until then.
        private class Pending
        {
            public int index;
            public float remaining;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                if (m_Controller == value) return;
                m_Controller = value;
                reset();
            }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void SetBool(string name, bool value)
        {
            bool old;
            bools.TryGetValue(name, out old);
            bools[name] = value;
            if (value && !old) schedule(name);
            else if (!value && old) schedule("!" + name);
        }

        public bool GetBool(string name)
        {
            bool value;
            if (bools.TryGetValue(name, out value)) return value;
            return triggers.Contains(name);
        }

        public void SetFloat(string name, float value)
        {
            float old;
            bool had = floats.TryGetValue(name, out old);
            floats[name] = value;
            if (!had || old != value) schedule(name);
            if (rotations != null) foreach (AnimatorParameterRotation r in rotations)
            {
                Transform child = r.parameter == name && r.child != null ? transform.Find(r.child) : null;
                if (child != null) child.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(r.from, r.to, value));
            }
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetInteger(string name, int value)
        {
            int old;
            bool had = ints.TryGetValue(name, out old);
            ints[name] = value;
            if (!had || old != value) schedule(name);
        }

        public void SetTrigger(string name)
        {
            if (triggers.Add(name)) schedule(name);
        }

        private void schedule(string parameter)
        {
            if (events == null) return;
            for (int i = 0; i < events.Count; i++)
            {
                AnimatorParameterEvent ev = events[i];
                if (ev == null || (ev.parameter ?? string.Empty) != parameter) continue;
                pending.RemoveAll(p => p.index == i);
                pending.Add(new Pending { index = i, remaining = ev.delay });
            }
        }

        private void setChildActive(string path, bool on)
        {
            Transform child = string.IsNullOrEmpty(path) ? null : transform.Find(path);
            if (child != null) child.gameObject.SetActive(on);
        }

        private void reset()
        {
            bools.Clear();
            floats.Clear();
            ints.Clear();
            triggers.Clear();
            pending.Clear();
        }

        // Clips advance by scaled time (unscaled time in UnscaledTime mode) times speed; a trigger is used up by the frame's update.
        private void Update()
        {
            triggers.Clear();
            if (pending.Count == 0) return;
            float dt = (m_UpdateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * m_Speed;
            foreach (Pending p in pending.ToArray())
            {
                if (!pending.Contains(p)) continue;
                AnimatorParameterEvent ev = p.index < events.Count ? events[p.index] : null;
                if (ev == null) { pending.Remove(p); continue; }
                p.remaining -= dt;
                while (p.remaining <= 0f)
                {
                    if (!isActiveAndEnabled) return;
                    if (!string.IsNullOrEmpty(ev.method)) gameObject.SendMessage(ev.method, null, SendMessageOptions.DontRequireReceiver);
                    setChildActive(ev.activates, true);
                    setChildActive(ev.deactivatesChild, false);
                    if (ev.deactivates && isActiveAndEnabled) gameObject.SetActive(false);
                    if (!pending.Contains(p)) break;
                    bool on;
                    if (ev.repeat > 0f && bools.TryGetValue(ev.parameter, out on) && on)
                    {
                        p.remaining += ev.repeat;
                    }
                    else
                    {
                        pending.Remove(p);
                        break;
                    }
                }
            }
        }

        // An enabled Animator plays its default state from the start: the events with no parameter are that clip's.
        private void OnEnable()
        {
            schedule(string.Empty);
        }

        // A disabled Animator goes back to its defaults, as Unity's does.
        private void OnDisable()
        {
            reset();
        }
    }
}
