using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// An effect to show: EffectMgr hands the created object to its EffectCreateCallback.
    /// </summary>
    public class Effect
    {
        public delegate void EffectCreateCallback(GameObject effectObj);
    }
}
