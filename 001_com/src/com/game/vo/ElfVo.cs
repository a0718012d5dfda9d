/*
 * Player data for a convoy elf, holding its convoy table row, robbed count and the ids of roles
 * that robbed it. Setting its HP also feeds the convoy module when the elf belongs to the local
 * player.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class ElfVo : PlayerVo
    {
        private ConvoyVo convoyVo;
        public UInt32 ElfId;
        public Byte RobbedTimes;
        public List<ulong> robRoles = new List<ulong>();

        public ConvoyVo ConvoyVo
        {
            get
            {
                // Reloaded whenever ElfId differs from the cached row's id.
                if (convoyVo == null || ElfId != convoyVo.id)
                {
                    convoyVo = BaseDataMgr.instance.GetDataById<ConvoyVo>(ElfId);
                }
                return convoyVo;
            }
        }
        
        //只更新镖车的HP
        public override ulong CurHp
        {
            get
            {
                return base.CurHp;
            }
            set
            {
                // The old HP is stored before it is overwritten, so the convoy module can compare
                // it with the new one.
                if (Id == MeVo.instance.Id)
                    com.game.module.test.Singleton<com.game.module.Convoy.ConvoyMode>.Instance.MyElfLastHp = base.CurHp;

                base.CurHp = value;
                // Notifies with code 6 only after the new HP is stored, and only for the elf whose
                // Id matches the local player.
                if (Id == MeVo.instance.Id)
                    com.game.module.test.Singleton<com.game.module.Convoy.ConvoyMode>.Instance.DataUpdate(6);

                // Every HP change fires the HP update event, whoever owns the elf.
                DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            }
        }
    }
}
