using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Sits on every effect object EffectMgr creates; Clear takes the effect off the screen.
    /// </summary>
    public class EffectControler : MonoBehaviour
    {
        /// <summary>Whether the effect plays again when done (kept; nothing plays in the stand-in).</summary>
        public bool Loop;

        /// <summary>What the effect is; a skill's effect knows its skill controller (EffectMgr.Clear).</summary>
        public Effect Effect = new Effect();

        /// <summary>How long the effect plays: its longest animation clip, 0 without one.</summary>
        public float getActionTime()
        {
            float time = 0f;
            foreach (Animation animation in GetComponentsInChildren<Animation>(true))
            {
                foreach (AnimationState state in animation)
                {
                    time = Mathf.Max(time, state.length);
                }
            }
            return time;
        }

        /// <summary>Back to its start: hidden until it is shown again.</summary>
        public void Reset()
        {
            gameObject.SetActive(false);
        }

        public void SetLoop(bool loop)
        {
            Loop = loop;
        }

        /// <summary>Puts the effect back on the screen.</summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// destroy true removes the object for good; false only hides it.
        /// </summary>
        public void Clear(bool destroy = false)
        {
            if (destroy)
            {
                Object.Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
