// Stand-in for UnityEngine.Animation: named clips and their states; the state played runs on the frame loop (EngineLoop) by its clip's length and wrap mode, and each AnimationEvent of the clip calls its function on the object's scripts when its time is passed. Nothing moves (no art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> running = new List<Animation>();

        List<AnimationState> states = new List<AnimationState>();

        public AnimationCullingType cullingType { get; set; }

        /// <summary>Not a Unity member: the clips a placeholder model names, "name:length[:WrapMode]" each, comma-separated (e.g. "idel:1:Loop,attack1:0.6"); blank art.</summary>
        public string clips
        {
            set
            {
                foreach (string item in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = item.Split(':');
                    AnimationClip clip = new AnimationClip { name = parts[0], length = float.Parse(parts[1], CultureInfo.InvariantCulture) };
                    if (parts.Length > 2) clip.wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), parts[2]);
                    AddClip(clip, parts[0]);
                }
            }
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState(clip, newName)); }

        public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

        public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public int GetClipCount() { return states.Count; }

        /// <summary>Plays the state from its start (the others stop); its events fire from the next frame on.</summary>
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            Stop();
            s.playing = true;
            s.time = 0f;
            s.fired = -1f;
            s.plays++;
            if (!running.Contains(this)) running.Add(this);
            return true;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        /// <summary>A state's copy on an instantiated object plays on its own; the clips (with their events) are shared, as Unity's clip assets are.</summary>
        internal override Component CloneComponent()
        {
            Animation copy = (Animation)base.CloneComponent();
            copy.states = states.ConvertAll(s => new AnimationState(s.clip, s.name) { speed = s.speed });
            return copy;
        }

        /// <summary>Advances every playing state by the frame's time (EngineLoop, after Update).</summary>
        internal static void Advance(float deltaTime)
        {
            foreach (Animation a in running.ToArray())
            {
                if (a.destroyed || a.gameObject == null || a.gameObject.destroyed)
                {
                    running.Remove(a);
                    continue;
                }
                if (!a.isActiveAndEnabled) continue;
                AnimationState s = a.states.Find(x => x.playing);
                if (s == null) continue;
                a.Run(s, deltaTime);
            }
        }

        void Run(AnimationState s, float deltaTime)
        {
            int plays = s.plays;
            float length = s.length;
            float to = s.time + deltaTime * s.speed;
            if (length <= 0f || to < length)
            {
                s.time = to;
                Fire(s, to, plays);
                return;
            }
            // The end of the clip is passed: its last events fire, then the wrap mode decides.
            s.time = length;
            if (!Fire(s, length, plays)) return;
            switch (s.clip.wrapMode)
            {
                case WrapMode.Loop:
                    s.time = to % length;
                    s.fired = -1f;
                    Fire(s, s.time, plays);
                    break;
                case WrapMode.ClampForever:
                    break;
                default:
                    s.playing = false;
                    s.time = 0f;
                    break;
            }
        }

        /// <summary>Calls the events passed since the last frame, in time order; false once an event has played another state.</summary>
        bool Fire(AnimationState s, float upTo, int plays)
        {
            AnimationEvent[] events = s.clip.events;
            Array.Sort(events, (x, y) => x.time.CompareTo(y.time));
            // Events at one time (an action's checks at its end) all fire.
            float from = s.fired;
            foreach (AnimationEvent e in events)
            {
                if (e.time <= from || e.time > upTo) continue;
                s.fired = e.time;
                foreach (Component c in gameObject.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null) b.CallEvent(e);
                }
                if (s.plays != plays || !s.playing) return false;
            }
            s.fired = Math.Max(s.fired, upTo);
            return true;
        }
    }
}
