/*
 * Connects the guild boss server messages to the client. NetListener registers one handler per
 * incoming command id. Each handler decodes its message from the packet stream and passes it on:
 * to GuildBossMode for stored state, to GuildBossRewardView or GuildBossTipsView for display, or
 * to ErrorCodeManager. The public request methods build packets through Module_31 and send them on
 * the game connection. Rank requests are held back while GuildBossMode already has a fresh rank.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossControl : BaseControl<GuildBossControl>
    {
        /// <summary>
        /// Time.time of the last rank request that was actually sent; it starts at 0.
        /// </summary>
        private float rankCdTime;

        protected override void NetListener()
        {
            AppNet.main.addCMD(7963u, Fun_31_27);
            AppNet.main.addCMD(7964u, Fun_31_28);
            AppNet.main.addCMD(7965u, Fun_31_29);
            AppNet.main.addCMD(7967u, Fun_31_31);
            AppNet.main.addCMD(7968u, Fun_31_32);
            AppNet.main.addCMD(7969u, Fun_31_33);
        }

        private void Fun_31_27(INetData data)
        {
            var msg = new GuildBossInfoMsg_31_27();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossInfo(msg);
        }

        private void Fun_31_28(INetData data)
        {
            var msg = new GuildBossRankInfoMsg_31_28();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossRank(msg);
        }

        private void Fun_31_29(INetData data)
        {
            var msg = new GuildBossOpenMsg_31_29();
            msg.read(data.GetMemoryStream());
            // A zero code means the open request succeeded and needs nothing more here; any other
            // value is shown as an error.
            if (msg.code == 0)
                return;
            ErrorCodeManager.ShowError(msg.code);
        }

        private void Fun_31_31(INetData data)
        {
            var msg = new GuildBossRewardMsg_31_31();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossRewardView>.Instance.OpenView(msg);
        }

        private void Fun_31_33(INetData data)
        {
            var msg = new GuildBossLoopAndTimeMsg_31_33();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateRestTime(msg.restTime, msg.loop);
        }

        private void Fun_31_32(INetData data)
        {
            var msg = new GuildBossEndTypeMsg_31_32();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossTipsView>.Instance.Over(msg.type);
        }

        public void RequestGuildBossInfo()
        {
            var data = Module_31.write_31_27();
            AppNet.gameNet.send(data);
        }

        public void RequestGuildBossRank(byte seqId)
        {
            // The request is skipped only when all of these hold: a rank is cached, it belongs to
            // the current bossSeq, the caller asks for that same seq, and fewer than 60 seconds
            // have passed since the last send. Example: sent at t=100, asked again at t=130 for
            // the cached seq, so skipped; asked at t=170, so sent. A request for any other seq is
            // always sent and restarts the timer.
            if (Singleton<GuildBossMode>.Instance.bossRank != null &&
                Singleton<GuildBossMode>.Instance.bossRank.seqId == Singleton<GuildBossMode>.Instance.bossSeq &&
                seqId == Singleton<GuildBossMode>.Instance.bossSeq &&
                Time.time - rankCdTime < 60)
                return;
            rankCdTime = Time.time;
            var data = Module_31.write_31_28(seqId);
            AppNet.gameNet.send(data);
        }

        public void GuildBossOpen(byte seqId)
        {
            var data = Module_31.write_31_29(seqId);
            AppNet.gameNet.send(data);
        }
    }
}
