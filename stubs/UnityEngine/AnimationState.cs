// Stand-in for UnityEngine.AnimationState: one clip in an Animation, with its speed and whether it plays.
namespace UnityEngine
{
    public class AnimationState
    {
        internal bool playing;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }

        public string name { get; set; }

        public float length { get { return clip == null ? 0f : clip.length; } }

        public float speed { get; set; } = 1f;

        /// <summary>The play time of the clip; nothing plays, so it stays where it is set.</summary>
        public float time { get; set; }
    }
}
