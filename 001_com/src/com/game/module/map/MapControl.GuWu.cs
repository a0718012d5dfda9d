using System.Collections.Generic;
using com.game.module.battle;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    public partial class MapControl
    {
        // The inspiration (damage bonus) bought on the current copy: asked for when its view
        // opens (4_30), told again when bought (4_31); MapMode tells the view with code 40005.
        public void RequestGuWuInfo(int mapId)
        {
            AppNet.gameNet.send(Module_4.write_4_30((uint)mapId));
        }

        // Buys inspiration on the copy, paid as type says (the answer is 4_31).
        public void RequestGuWu(int mapId, byte type)
        {
            AppNet.gameNet.send(Module_4.write_4_31((uint)mapId, type));
        }

        partial void ListenInspire()
        {
            AppNet.main.addCMD(1054, new NetMsgCallback(ReceiveInspireInfo));
            AppNet.main.addCMD(1055, new NetMsgCallback(ReceiveInspire));
        }

        private void ReceiveInspireInfo(INetData data)
        {
            MapEmbraveInfoMsg_4_30 msg = new MapEmbraveInfoMsg_4_30();
            msg.read(data.GetMemoryStream());
            TellInspire(msg.mapId, msg.list, false);
        }

        private void ReceiveInspire(INetData data)
        {
            MapEmbraveMsg_4_31 msg = new MapEmbraveMsg_4_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            TellInspire(msg.mapId, msg.list, true);
        }

        // The bonus is the sum of the runes' damage; it lasts as long as the copy does.
        private static void TellInspire(uint mapId, List<PMapEmbrave> list, bool isUpdate)
        {
            GuWuVO vo = new GuWuVO();
            vo.mapID = mapId;
            vo.list = list;
            vo.isUpdate = isUpdate;
            foreach (PMapEmbrave embrave in list)
            {
                vo.hurtRate += embrave.hurtAdd;
            }
            vo.time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            Singleton<MapMode>.Instance.hurtAdd = vo.hurtRate;
            Singleton<MapMode>.Instance.DataUpdateWithParam(40005, vo);
        }
    }
}
