// Stand-in for UnityEngine.AnimationState: one clip in an Animation, with its speed, its play time and whether it plays.
namespace UnityEngine
{
    public class AnimationState
    {
        internal bool playing;
        /// <summary>The clip time up to which the events have fired in this play (-1: none yet).</summary>
        internal float fired = -1f;
        /// <summary>How often the state has been started, so that an event that starts another play stops the rest.</summary>
        internal int plays;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }

        public string name { get; set; }

        public float length { get { return clip == null ? 0f : clip.length; } }

        public float speed { get; set; } = 1f;

        /// <summary>The play time of the clip in seconds (Animation runs it on the frame loop).</summary>
        public float time { get; set; }
    }
}
