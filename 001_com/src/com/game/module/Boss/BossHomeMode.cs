/*
 * Holds boss states keyed by bossId; BossHomeControl refills them and then signals
 * UPDATE_BOSS_STATE.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace Com.Game.Module.Boss
{
    class BossHomeMode : BaseMode<BossHomeMode>
    {
        public const int UPDATE_BOSS_STATE = 1;


        public Dictionary<uint,uint> bossStateDic;

        public BossHomeMode()
        {
            // Created here, so the dictionary is never null when BossHomeControl clears it.
            bossStateDic = new Dictionary<uint, uint>();
        }
        
    }
}
