// Stand-in for the HOTween tween engine (Holoville.HOTween): tweens named properties of an object on the engine stand-in's frame loop.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTween : MonoBehaviour
    {
        static readonly List<Sequence> running = new List<Sequence>();
        static HOTween runner;

        // The options (permanent instance, overwrite manager, warnings) change nothing here.
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) { }

        // A tween of target's properties as parms name them, played from the next frame unless a sequence takes it.
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tweener = new Tweener(target, duration, parms);
            tweener.Alone = new Sequence(new SequenceParms());
            tweener.Alone.Append(tweener);
            tweener.Alone.Play();
            return tweener;
        }

        internal static void Run(Sequence sequence)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("HOTween");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<HOTween>();
            }
            if (!running.Contains(sequence)) running.Add(sequence);
        }

        void Update()
        {
            foreach (Sequence sequence in running.ToArray())
                if (sequence.Step(Time.deltaTime)) running.Remove(sequence);
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
        internal float DelaySeconds;

        // isRelative: the end value is added to the start value.
        public TweenParms Prop(string propName, object endVal, bool isRelative)
        {
            Props.Add(new KeyValuePair<string, object>(isRelative ? "+" + propName : propName, endVal));
            return this;
        }

        public TweenParms Delay(float delay)
        {
            DelaySeconds = delay;
            return this;
        }
    }

    public class SequenceParms
    {
        internal int LoopCount = 1;
        internal bool Yoyo;

        // loopType: the tree's own Holoville.HOTween.LoopType; Yoyo plays every second loop backwards.
        public SequenceParms Loops(int loops, System.Enum loopType)
        {
            LoopCount = loops;
            Yoyo = loopType.ToString() == "Yoyo";
            return this;
        }
    }

    public class Tweener
    {
        internal Sequence Alone;
        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly List<object> starts = new List<object>();

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal float Length { get { return parms.DelaySeconds + duration; } }

        // Puts the properties where they are at time t of this tween (t from its start, delay included).
        internal void Sample(float t)
        {
            if (starts.Count == 0) foreach (var prop in parms.Props) starts.Add(Property(prop.Key).GetValue(target));
            float f = duration <= 0f ? 1f : Mathf.Clamp01((t - parms.DelaySeconds) / duration);
            for (int i = 0; i < parms.Props.Count; i++)
            {
                string name = parms.Props[i].Key;
                object start = starts[i], end = parms.Props[i].Value;
                object value;
                if (start is Vector3 a) value = Vector3.Lerp(a, name[0] == '+' ? a + (Vector3)end : (Vector3)end, f);
                else if (start is Color c) value = Color.Lerp(c, (Color)end, f);
                else value = Mathf.Lerp(System.Convert.ToSingle(start), name[0] == '+' ? System.Convert.ToSingle(start) + System.Convert.ToSingle(end) : System.Convert.ToSingle(end), f);
                Property(name).SetValue(target, value is float v && Property(name).PropertyType == typeof(int) ? (object)(int)v : value);
            }
        }

        PropertyInfo Property(string name) { return target.GetType().GetProperty(name.TrimStart('+')); }
    }

    public class Sequence
    {
        readonly SequenceParms parms;
        readonly List<Tweener> tweeners = new List<Tweener>();
        float elapsed;

        public Sequence(SequenceParms parms) { this.parms = parms; }

        // Adds the tween after the ones already appended; the sequence now plays it.
        public void Append(Tweener tweener)
        {
            if (tweener.Alone != null && tweener.Alone != this) tweener.Alone.tweeners.Remove(tweener);
            tweener.Alone = this;
            tweeners.Add(tweener);
        }

        public void Play() { HOTween.Run(this); }

        // Advances by delta seconds; true once every loop has played.
        internal bool Step(float delta)
        {
            float length = 0f;
            foreach (Tweener t in tweeners) length += t.Length;
            elapsed += delta;
            int loops = parms.LoopCount < 1 ? 1 : parms.LoopCount;
            bool done = length <= 0f || elapsed >= length * loops;
            float inLoop = done ? length : elapsed % length;
            int loop = done ? loops - 1 : (int)(elapsed / length);
            if (parms.Yoyo && loop % 2 == 1) inLoop = length - inLoop;
            float at = 0f;
            foreach (Tweener t in tweeners)
            {
                if (inLoop >= at) t.Sample(inLoop - at);
                at += t.Length;
            }
            return done;
        }
    }
}
