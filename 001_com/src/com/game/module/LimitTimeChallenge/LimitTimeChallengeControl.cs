/*
 * Sends the unlimited-challenge requests to the server under module 8 and handles the replies. The
 * 8_64 reply is parsed and passed to LimitTimeChallengeMode. The 8_67 reply, which answers
 * BuyTime, only matters when it carries an error code.
 */
using System.IO;
using com.game;
using com.game.vo;
using com.net.interfaces;
using Proto;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;

namespace Com.Game.Module.LimitTimeChallenge
{
    class  LimitTimeChallengeControl:BaseControl<LimitTimeChallengeControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD((ushort)Module_8.SDungeonUnlimitChallengeMsg_8_64, Fun_8_64);
            AppNet.main.addCMD((ushort)Module_8.SDungeonUnlimitChallengeBuyTimeMsg_8_67, Fun_8_67);
        }


        private void Fun_8_67(INetData data)
        {
            DungeonUnlimitChallengeBuyTimeMsg_8_67 msg = new DungeonUnlimitChallengeBuyTimeMsg_8_67();
            msg.read(data.GetMemoryStream());
            // A non-zero code is shown as an error. Success does nothing here, and any updated
            // state has to arrive by another message.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void BuyTime()
        {
            MemoryStream bytes = Module_8.write_8_67();
            AppNet.gameNet.send(bytes);

        }

        public void RequestDungeonUnlimitChallengeMsg()
        {
            MemoryStream bytes = Module_8.write_8_64();
            AppNet.gameNet.send(bytes);
        }

        private void Fun_8_64(INetData data)
        {
            DungeonUnlimitChallengeMsg_8_64 msg = new DungeonUnlimitChallengeMsg_8_64();
            msg.read(data.GetMemoryStream());
            // The mode stores the message and notifies its listeners.
            Singleton<LimitTimeChallengeMode>.Instance.UpdateDungeonUnlimitChallengeMsg(msg);
        }
    }
}
