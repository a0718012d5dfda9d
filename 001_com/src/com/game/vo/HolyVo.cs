/*
 * Holy role data that loads its table row on demand from m_HolyId.
 */
using System;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class HolyVo : BaseRoleVo
    {
        private SysHolyVo _HolyVo;
        public UInt32 m_HolyId;
        public PlayerDisplay m_MasterDisplay;

        public SysHolyVo ElfNInfo
        {
            get
            {
                // Reloads when nothing is cached or the cached row's id differs from m_HolyId.
                if (_HolyVo == null || m_HolyId != _HolyVo.id)
                {
                    _HolyVo = BaseDataMgr.instance.GetDataById<SysHolyVo>(m_HolyId);
                }
                return _HolyVo;
            }
        }
    }
}
