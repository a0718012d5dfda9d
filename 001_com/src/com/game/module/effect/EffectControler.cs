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

        /// <summary>The effect this object shows (EffectMgr sets it).</summary>
        public Effect Effect;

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
