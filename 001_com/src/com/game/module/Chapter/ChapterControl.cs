/*
 * Exchanges chapter-reward messages with the game server and hands the decoded results to the
 * ChapterMode singleton. Request methods serialize through Module_29 and send on the game
 * connection. NetListener binds command IDs to handlers that read the message stream and forward
 * its content. A claim reply with a nonzero code shows an error and leaves the model unchanged.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Proto;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;

namespace com.game.module.Chapter
{
    internal class ChapterControl : BaseControl<ChapterControl>
    {
        protected override void NetListener()
        {
            // Commands 7514, 7515 and 7516 go to the info reply, the claim reply and the progress
            // update respectively.
            AppNet.main.addCMD(7514u, new NetMsgCallback(Fun_29_90));
            AppNet.main.addCMD(7515u, new NetMsgCallback(Fun_29_91));
            AppNet.main.addCMD(7516u, new NetMsgCallback(Fun_29_92));
        }

        public void requestGiftChapterRewardInfo()
        {
            MemoryStream msdata = Module_29.write_29_90();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_29_90(INetData data)
        {
            GiftChapterRewardInfoMsg_29_90 msg = new GiftChapterRewardInfoMsg_29_90();
            msg.read(data.GetMemoryStream());
            Singleton<ChapterMode>.Instance.UpdateGiftChapterRewardInfo(msg.list);
        }

        public void requestGiftGetChapterReward(UInt16 id)
        {
            MemoryStream msdata = Module_29.write_29_91(id);
            AppNet.gameNet.send(msdata);
        }

        private void Fun_29_91(INetData data)
        {
            GiftGetChapterRewardMsg_29_91 msg = new GiftGetChapterRewardMsg_29_91();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChapterMode>.Instance.UpdateGiftGetChapterReward(msg.id);
        }

        private void Fun_29_92(INetData data)
        {
            GiftChapterRewardUpdateMsg_29_92 msg = new GiftChapterRewardUpdateMsg_29_92();
            msg.read(data.GetMemoryStream());
            // No request in this class produces this message; ChapterMode itself checks whether
            // the id is in its list.
            Singleton<ChapterMode>.Instance.UpdateGiftChapterRewardUpdate(msg);
        }
    }
}
