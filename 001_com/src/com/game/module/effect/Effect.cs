using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// An effect to show: EffectMgr hands the created object to its EffectCreateCallback, then
    /// tells its EffectCallback that it has played.
    /// </summary>
    public class Effect
    {
        public delegate void EffectCreateCallback(GameObject effectObj);
        /// <summary>Told when the effect has played.</summary>
        public delegate void EffectCallback();
    }
}
