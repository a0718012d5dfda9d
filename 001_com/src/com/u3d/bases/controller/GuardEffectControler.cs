/*
 * Scales a guard's child particle effects with the object's world scale. Awake stops every child
 * particle system, including inactive ones. It records each system's base startSize and startSpeed
 * and applies the current visibility. Update watches lossyScale.x, rounded to two decimals, and
 * restarts all particles at base values times that scale whenever it changes. SetVisible turns the
 * particles' GameObjects on or off.
 */
using System.Collections.Generic;
using com.game.utils;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class GuardEffectControler : MonoBehaviour
    {
        /// <summary>
        /// Key is the particle system; value is its base {startSize, startSpeed}. If assigned
        /// before Awake, Awake collects nothing.
        /// </summary>
        public Dictionary<ParticleSystem, float[]> Particles;

        /// <summary>
        /// Starts at 0, so the first Update with a nonzero scale rescales and starts every
        /// particle.
        /// </summary>
        private float scale;

        private bool visible = true;

        private void Awake()
        {
            if (Particles == null)
            {
                Particles = new Dictionary<ParticleSystem, float[]>();
                ParticleSystem[] partics = gameObject.GetComponentsInChildren<ParticleSystem>(true);
                foreach (var p in partics)
                {
                    p.Stop();
                    Particles.Add(p, new float[] { p.startSize, p.startSpeed });
                    p.gameObject.SetActive(visible);
                }
            }
        }

        private void Update()
        {
            var tmpscale = (float)System.Math.Round(gameObject.transform.lossyScale.x, 2);
            if (this.scale != tmpscale)
            {
                this.scale = tmpscale;
                foreach (var particle in Particles.Keys)
                {
                    //特效是粒子效果受缩放影响
                    particle.Clear(true);
                    particle.Stop();
                    // Example: a base size of 0.5 at scale 1.5 becomes 0.75; values always derive
                    // from the stored base, so changes never compound.
                    particle.startSize = Particles[particle][0] * this.scale;
                    particle.startSpeed = Particles[particle][1] * this.scale;
                    particle.Play();
                }
            }
        }

        /// <summary>
        /// Called before Awake, it only stores the flag, which Awake then applies.
        /// </summary>
        public void SetVisible(bool val)
        {
            visible = val;
            if (Particles != null)
            {
                foreach (var p in Particles.Keys)
                {
                    p.gameObject.SetActive(visible);
                }
            }
        }

    }
}
