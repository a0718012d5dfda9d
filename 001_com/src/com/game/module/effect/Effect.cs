using UnityEngine;
using com.u3d.bases.controller;

namespace com.game.module.effect
{
    /// <summary>
    /// An effect to show: EffectMgr hands the created object to its EffectCreateCallback, then
    /// tells its EffectCallback that it has played.
    /// </summary>
    public class Effect
    {
        // The asset of the effect, or of a skill's effect by its id.
        public string URL;
        public uint Id;

        // Where it shows: under Target at Offset, else at BasePosition plus Offset; scaled by Zoom
        // and turned by EulerAngles.
        public GameObject Target;
        public Vector3 BasePosition;
        public Vector3 Offset;
        public float Zoom = 1f;
        public Vector3 EulerAngles;

        public bool NeedCache;
        public bool AutoDestroy = true;
        public bool IsBullet;

        // A linking skill's reach, and the wait before a trap's effect shows (seconds).
        public float MaxTravelDistance;
        public float DelayTime;

        public EffectCreateCallback CreatedCallback;
        // Told when the effect has played (EffectMgr's finish callback).
        public EffectCallback PlayedCallback;

        // The skills of the fighter whose skill this effect is.
        public SkillController SkillController;

        public delegate void EffectCreateCallback(GameObject effectObj);
        /// <summary>Told when the effect has played.</summary>
        public delegate void EffectCallback();
    }
}
