// Stand-in for the Unity engine's MonoBehaviour: coroutines, Invoke and InvokeRepeating on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<InvokeCall> invokes = new List<InvokeCall>();

        public bool useGUILayout { get; set; }

        /// <summary>
        /// There is no activity check here, while Unity refuses to start a coroutine on an inactive
        /// GameObject and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = StandInPlayer.findMethod(GetType(), methodName);
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            Coroutine c = StartCoroutine(e);
            if (c != null) c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) c.stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.stop();
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.stop(); }

        public void Invoke(string methodName, float time) { invokes.Add(new InvokeCall(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new InvokeCall(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.methodName == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.methodName == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    internal class InvokeCall
    {
        public string methodName;
        public float due, repeat;
        public InvokeCall(string methodName, float due, float repeat) { this.methodName = methodName; this.due = due; this.repeat = repeat; }
    }
}
