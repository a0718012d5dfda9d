/*
 * Handles bottle network messages: NetListener registers handlers for two server commands,
 * Fun_3_62 decodes the role's bottle-use list and stores it in HpMpFlowMode, and RoleUseBottle
 * sends a use request.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.net;
using Proto;
using com.net.interfaces;

namespace com.game.module.HpMpFlow
{
    public class HpMpFlowControl : BaseControl<HpMpFlowControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD((ushort)S_HpMpFlow.ROLE_USE_BOTTLE_LIST_INFO, new NetMsgCallback(Fun_3_62));//同步角色使用的药瓶信息
            AppNet.main.addCMD((ushort)S_HpMpFlow.RESPONSE_USE_BOTTLE_INFO, new NetMsgCallback(Fun_3_63));//返回使用瓶子结果
        }

        private void Fun_3_62(INetData data)
        {
            RoleBottleInfoMsg_3_62 msg = new RoleBottleInfoMsg_3_62();
            msg.read(data.GetMemoryStream());
            Singleton<HpMpFlowMode>.Instance.UpdateRoleUseBottlelist(msg.list);
        }

        public void RoleUseBottle(List<PKeyValue64> list)
        {
            // An empty list sends nothing, so no packet goes out without entries.
            if (list.Count == 0)
            {
                return;
            }
            var packet = Module_3.write_3_63(list);
                AppNet.gameNet.send(packet);
        }

        private void Fun_3_63(INetData data)
        {
            RoleUseBottleMsg_3_63 msg = new RoleUseBottleMsg_3_63();
            // The reply is decoded from the stream, but nothing is stored or forwarded.
            msg.read(data.GetMemoryStream());
        }

    }
}
