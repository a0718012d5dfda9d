/*
 * Connects the guild rift activity to the server. NetListener binds seven incoming command ids to
 * handlers. Each handler decodes its message from the packet's memory stream and passes the result
 * to the GuildRiftMode singleton, which holds the shared state. The Request methods go the other
 * way: each writes a request with no arguments through Module_103 and sends it on the game
 * connection. Replies come back asynchronously, and only through the handlers that NetListener has
 * registered.
 */
using System.IO;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.module.fight;
using com.game.module.map;
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game;

namespace Assets.Scripts.com.game.module.GuildRift
{
    class GuildRiftControl : BaseControl<GuildRiftControl>
    {
        protected override void NetListener()
        {
            // Each id maps to one handler, and each handler decodes the message class with the
            // same suffix.
            AppNet.main.addCMD(26369, Fun_103_1);
            AppNet.main.addCMD(26370, Fun_103_2);
            AppNet.main.addCMD(26371, Fun_103_3);
            AppNet.main.addCMD(26372, Fun_103_4);
            AppNet.main.addCMD(26373, Fun_103_5);
            AppNet.main.addCMD(26374, Fun_103_6);
            AppNet.main.addCMD(26375, Fun_103_7);
        }

        void Fun_103_1(INetData data)
        {
            GuildRiftStateMsg_103_1 msg = new GuildRiftStateMsg_103_1();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateActTime(msg.time);
        }

        void Fun_103_2(INetData data)
        {
            GuildRiftInfoMsg_103_2 msg = new GuildRiftInfoMsg_103_2();
            msg.read(data.GetMemoryStream());
            // The info reply also closes the waiting view, so an overlay shown while
            // RequestRiftInfo is pending goes away when the data arrives, just before the mode is
            // updated.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<GuildRiftMode>.Instance.UpdateRiftInfo(msg);
        }

        void Fun_103_3(INetData data)
        {
            GuildRiftRankSelfMsg_103_3 msg = new GuildRiftRankSelfMsg_103_3();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateSelfRank(msg.list);
        }

        void Fun_103_4(INetData data)
        {
            GuildRiftRankGuildMsg_103_4 msg = new GuildRiftRankGuildMsg_103_4();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateGuildRank(msg.list);
        }

        void Fun_103_5(INetData data)
        {
            GuildRiftScoreUpdateMsg_103_5 msg = new GuildRiftScoreUpdateMsg_103_5();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateScore(msg.score);
        }

        void Fun_103_6(INetData data)
        {
            GuildRiftEnemyMsg_103_6 msg = new GuildRiftEnemyMsg_103_6();
            msg.read(data.GetMemoryStream());
            // Only the first entry of the rival list is forwarded to the mode.
            Singleton<GuildRiftMode>.Instance.UpdateVserAttr(msg.list[0]);
        }

        void Fun_103_7(INetData data)
        {
            GuildRiftResultMsg_103_7 msg = new GuildRiftResultMsg_103_7();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateResult(msg);
        }

        public void RequestState()
        {
            MemoryStream ms = Module_103.write_103_1();
            AppNet.gameNet.send(ms);
        }

        public void RequestRiftInfo()
        {
            MemoryStream ms = Module_103.write_103_2();
            AppNet.gameNet.send(ms);
        }

        public void RequestRankSelf()
        {
            MemoryStream ms = Module_103.write_103_3();
            AppNet.gameNet.send(ms);
        }

        public void RequestRankGuild()
        {
            MemoryStream ms = Module_103.write_103_4();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Reports one challenge outcome. While the battle is still running, it sends the result
        /// byte, stops body changes on the map and counts one more kill in the mode. Once
        /// IsBattleEnd is set, nothing is sent and no kill is counted.
        /// </summary>
        public void SendChallengeResult(byte result)
        {
            Debug.LogWarning("sendresult:" + result);
            //判断一下是否已经结束
            if (!Singleton<GuildRiftMode>.Instance.IsBattleEnd)
            {
                MemoryStream ms = Module_103.write_103_7(result);
                AppNet.gameNet.send(ms);

                Singleton<MapControl>.Instance.CanChangeBody = false;

                Singleton<GuildRiftMode>.Instance.AddKillNum();
            }
        }
    }
}
