/*
 * Keeps the daily dungeon state in step with the server. NetListener registers handlers for
 * commands 2098 and 2099, and each handler reads its message from the received stream and passes
 * the fields to the DailyDungeonMode singleton. GetInfo sends the request that Module_8.write_8_51
 * builds for a dungeon type. The handlers only forward data, so what the player sees depends on
 * how DailyDungeonMode applies these updates.
 */
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.module.map;
using Proto;
using static com.game.AppNet;
using com.game.manager;
using System.IO;
using com.game.data;
using com.game.consts;
using com.game.vo;
using com.game.module.fight;
using com.game.module;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.module.DungeonEnter;
using com.game;
using com.game.Public.Message;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonControl : BaseControl<DailyDungeonControl>
    {
        protected override void NetListener()
        {

            AppNet.main.addCMD(2098, Fun_8_50);
            //推送副本进度 （包括挂机设置）
            AppNet.main.addCMD(2099, Fun_8_51);
            //推送限时副本开启时间信息
        }


        /// <summary>
        ///  推送副本进度 （包括挂机设置）
        /// </summary>
        private void Fun_8_50(INetData receiveData)
        {
            DungeonProgressDailyMsg_8_50 msg = new DungeonProgressDailyMsg_8_50();
            // read fills the message fields from the packet stream, so it has to run before any of
            // them are forwarded below.
            msg.read(receiveData.GetMemoryStream());

            Singleton<DailyDungeonMode>.Instance.UpdateDungeonProcess(msg.type, msg.wave, msg.waveSum, msg.rewardN, msg.rewardData,msg.extraParam);

        }


        /// <summary>
        /// 10	推送限时副本开启时间信息
        /// </summary>
        private void Fun_8_51(INetData receiveData)
        {
            DungeonInfoDailyMsg_8_51 msg = new DungeonInfoDailyMsg_8_51();
            msg.read(receiveData.GetMemoryStream());
            // The 8_51 message carries the remaining value, the info list and the type, which are
            // handed on unchanged.
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonInfo(msg.remain, msg.list, msg.type);
        }

        internal void GetInfo(uint type)
        {
            // GetInfo only sends the request and returns; it neither waits for a reply nor handles
            // one itself.
            MemoryStream ms = Module_8.write_8_51(type);
            AppNet.gameNet.send(ms);
        }
    }
}
