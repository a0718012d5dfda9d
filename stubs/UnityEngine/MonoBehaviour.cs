// Stand-in for UnityEngine.MonoBehaviour: script component; its Awake/Start/Update/OnDestroy, coroutines and Invoke run from EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(methodName, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name != methodName || candidate.IsGenericMethodDefinition) continue;
                    int count = candidate.GetParameters().Length;
                    if (count == 0) { m = candidate; break; }
                    if (count == 1 && m == null) m = candidate;
                }
            byName[methodName] = m;
            return m;
        }

        internal object CallByName(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>An animation event: its function with the parameter its type takes (the event's string or int).</summary>
        internal void CallEvent(AnimationEvent e)
        {
            MethodInfo m = FindMethod(GetType(), e.functionName);
            if (m == null) return;
            ParameterInfo[] p = m.GetParameters();
            // A function whose parameter is a float, an Object or an AnimationEvent still gets the
            // event's intParameter in this stub, unlike Unity, which passes the event's
            // floatParameter, objectReferenceParameter or the event itself.
            CallByName(e.functionName, p.Length == 1 && p[0].ParameterType == typeof(string) ? e.stringParameter : (object)e.intParameter);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = CallByName(methodName, value) as IEnumerator;
            if (routine == null) return null;
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines) if (c.routine == routine) c.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
        }

        public void Invoke(string methodName, float time) { EngineLoop.Schedule(this, methodName, time, -1f); }

        public void CancelInvoke() { EngineLoop.Cancel(this, null); }

        public void CancelInvoke(string methodName) { EngineLoop.Cancel(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy.awoken = false;
            copy.live = false;
            copy.started = false;
            typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, new List<Coroutine>());
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (live)
            {
                live = false;
                CallByName("OnDisable", null);
            }
            if (awoken) CallByName("OnDestroy", null);
            StopAllCoroutines();
            EngineLoop.Cancel(this, null);
            base.DestroyNow();
        }
    }
}
