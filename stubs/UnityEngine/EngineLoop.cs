// Stand-in runtime (no Unity type of this name): the engine's frame loop. Awake/OnEnable on add, Start, Update, the animations, coroutines, LateUpdate, Invoke, Destroy; prints the tree ("screen").
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> endOfFrame = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static DateTime nextFrameAt = DateTime.UtcNow;
        static GameObject tapped;
        static int tapFrame;

        /// <summary>A finger lifted over a scene object (the player's tap): in the next frame the mouse button is up
        /// (Input) and a ray from the camera hits that object (Physics).</summary>
        public static void Tap(GameObject go)
        {
            tapped = go;
            tapFrame = Time.frameCount + 1;
        }

        internal static GameObject Tapped { get { return Time.frameCount == tapFrame ? tapped : null; } }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at;
            public float repeat;
        }

        internal static void AddRoot(GameObject go) { objects.Add(go); }

        internal static void RemoveRoot(GameObject go) { objects.Remove(go); }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects) if (go.transform.parent == null) roots.Add(go);
            return roots;
        }

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            Refresh(b);
        }

        /// <summary>Awake once the object is active in the hierarchy; OnEnable/OnDisable as the behaviour turns live or not.</summary>
        static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                b.CallByName("Awake", null);
            }
            bool live = b.awoken && b.isActiveAndEnabled;
            if (live == b.live || b.destroyed) return;
            b.live = live;
            b.CallByName(live ? "OnEnable" : "OnDisable", null);
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(b);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour m = b as MonoBehaviour;
            if (m != null) Refresh(m);
        }

        internal static void DestroyAtEndOfFrame(Object obj) { endOfFrame.Add(obj); }

        internal static void DestroyLater(Object obj, float at) { delayed.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsScheduled(MonoBehaviour target, string method)
        {
            return invocations.Exists(i => i.target == (object)target && i.method == method);
        }

        /// <summary>Runs one frame: Start, Update, the animations (their events), Invoke, coroutines, LateUpdate, then the destroys; waits for Application.targetFrameRate first.</summary>
        public static void Frame()
        {
            if (Application.targetFrameRate > 0)
            {
                TimeSpan wait = nextFrameAt - DateTime.UtcNow;
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                nextFrameAt = DateTime.UtcNow.AddSeconds(1.0 / Application.targetFrameRate);
            }
            Time.NextFrame();
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.CallByName("Start", null);
                }
            // This loop never calls FixedUpdate or OnGUI, though Unity's player loop calls both on
            // enabled behaviours.
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled) b.CallByName("Update", null);
            Animation.Advance(Time.deltaTime);
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.at > Time.time) continue;
                if (i.repeat >= 0f) i.at += Math.Max(i.repeat, 0.0001f);
                else invocations.Remove(i);
                if (!i.target.destroyed) i.target.CallByName(i.method, null);
            }
            foreach (MonoBehaviour b in live)
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (b.destroyed || !b.gameObject.activeInHierarchy) c.done = true;
                    c.Step();
                }
                b.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled) b.CallByName("LateUpdate", null);
            foreach (KeyValuePair<Object, float> d in delayed.ToArray())
                if (d.Value <= Time.time)
                {
                    delayed.Remove(d);
                    endOfFrame.Add(d.Key);
                }
            Object[] doomed = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (Object o in doomed) o.DestroyNow();
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>The stand-in's screen: the active GameObject tree, one line a node, with the text of every component that has a public string `text` (property or field).</summary>
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Roots())
                if (root.activeSelf) DumpNode(sb, root.transform, 0);
            return sb.ToString();
        }

        static string TextOf(Component c)
        {
            PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.PropertyType == typeof(string) && p.CanRead) return (string)p.GetValue(c, null);
            // A bar (NGUI's progress bar, slider) shows its fill, 0..1.
            PropertyInfo v = c.GetType().GetProperty("value", BindingFlags.Instance | BindingFlags.Public);
            if (v != null && v.PropertyType == typeof(float)) return ((float)v.GetValue(c, null)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            FieldInfo f = c.GetType().GetField("text", BindingFlags.Instance | BindingFlags.Public);
            return f != null && f.FieldType == typeof(string) ? (string)f.GetValue(c) : null;
        }

        static void DumpNode(StringBuilder sb, Transform t, int depth)
        {
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            foreach (Component c in t.gameObject.components)
            {
                string text = TextOf(c);
                if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            }
            sb.Append('\n');
            foreach (Transform child in t.children)
                if (child.gameObject.activeSelf) DumpNode(sb, child, depth + 1);
        }
    }
}
