/*
 * Convoy task role data whose table row is loaded on demand from TaskID.
 */
using com.game.data;
using com.game.manager;
using com.game.vo;
using System;
using com.u3d.bases.display.character;
using com.u3d.bases;

namespace com.game.vo
{
    public class ConvoyTaskVo : BaseRoleVo
    {
        private SysTaskConveyVo convoyVo;
        public UInt32 TaskID;

        public SysTaskConveyVo SysTaskConveyVo
        {
            get
            {
                // Reloads when no row is cached or when TaskID no longer matches the cached row,
                // so assigning a new TaskID refreshes the row.
                if (convoyVo == null || TaskID != convoyVo.taskId)
                {
                    convoyVo = BaseDataMgr.instance.GetDataById<SysTaskConveyVo>(TaskID);
                }
                return convoyVo;
            }
        }
    }
}
