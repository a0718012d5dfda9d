// Stand-in for UnityEngine.AnimationClip: a named clip of a given length and wrap mode with its events; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length { get; set; }

        public WrapMode wrapMode { get; set; }

        public AnimationEvent[] events { get { return eventList.ToArray(); } }

        public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
    }
}
