/*
 * Holds one active buff built from a server PBuff. It times that buff's periodic effect and hands
 * each due tick to BuffEffect.
 */
namespace Com.Game.Module.Buff {
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using com.u3d.bases.display;
    using PCustomDataType;
    using UnityEngine;

    public class BuffData {
        public uint id;
        public byte type;
        public PBuff pBuff;
        public float endTime;
        public SysBuffVo buffVo;
        private float lastTriggerTime;

        public BuffData(PBuff pBuff) {
            this.pBuff = pBuff;
            this.id = pBuff.id;
            this.type = pBuff.type;
            // pBuff.val is read as milliseconds left: a val of 5000 gives an end time 5 s from
            // now.
            this.endTime = Time.realtimeSinceStartup + (((float) pBuff.val) / 1000f);
            this.buffVo = BaseDataMgr.instance.GetSysBuffVo(pBuff.id, pBuff.lvl);
            // The last tick is set back by lastEffectTime, so the first tick's timing continues
            // from the value the server sent.
            this.lastTriggerTime = Time.realtimeSinceStartup - ((float) pBuff.lastEffectTime);
        }

        public void TriggerEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay) {
            if ((this.buffVo != null) && (this.buffVo.last_interval > 0)) {
                // A tick fires at most once per last_interval ms; for example, 2000 allows one
                // tick every 2 s or more. The timer restarts from now rather than adding the
                // interval, so late frames push later ticks back.
                if ((Time.realtimeSinceStartup - this.lastTriggerTime) >= (this.buffVo.last_interval / 1000f)) {
                    this.lastTriggerTime = Time.realtimeSinceStartup;
                    Singleton<BuffEffect>.Instance.TriggerEvent(this, roleVo, actionDisplay);
                }
            }
        }
    }
}
