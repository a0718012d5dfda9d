// Stand-in for UnityEngine.Animation: named clips and their states; playing only marks a state as playing, nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationCullingType cullingType { get; set; }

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

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState other in states) other.playing = false;
            s.playing = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) s.playing = false;
        }
    }
}
