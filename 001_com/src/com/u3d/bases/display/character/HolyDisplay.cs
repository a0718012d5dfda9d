/*
 * Holds an effect object and an anchor object; DisposeEffect destroys the effect if one exists and
 * always clears the reference, so it can be called repeatedly.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using System;
    using UnityEngine;

    public class HolyDisplay : ActionDisplay
    {
        public GameObject m_EffectObj;
        public GameObject m_EffectPos;

        public void DisposeEffect()
        {
            if (this.m_EffectObj != null)
            {
                UnityEngine.Object.Destroy(this.m_EffectObj);
            }
            this.m_EffectObj = null;
        }
    }
}
