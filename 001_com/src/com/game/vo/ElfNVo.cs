/*
 * Elf role data that loads its elf table row on demand from m_ElfId.
 */
using System;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class ElfNVo : BaseRoleVo
    {
        private SysElfVo _ElfVo;
        public UInt32 m_ElfId;
        public PlayerDisplay m_MasterDisplay;

        public SysElfVo ElfNInfo
        {
            get
            {
                // Reloads when nothing is cached or the cached row's id differs from m_ElfId.
                if (_ElfVo == null || m_ElfId != _ElfVo.id)
                {
                    _ElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_ElfId);
                }
                return _ElfVo;
            }
        }
    }
}
