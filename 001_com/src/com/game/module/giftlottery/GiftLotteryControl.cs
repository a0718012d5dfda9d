/*
 * Sends gift lottery requests to the game server and routes each reply to the GiftLotteryMode
 * singleton. Each request builds a module 29 packet and sends it on the game connection. Replies
 * arrive through handlers that NetListener registers for commands 7520 to 7523. Each handler
 * decodes the stream into its message type and passes the result on to the mode, which stores the
 * data and notifies listeners.
 */
using com.game.module.test;
using com.net.interfaces;
using System.IO;

namespace com.game.module.giftlottery
{
    class GiftLotteryControl : BaseControl<GiftLotteryControl>
    {
        /// <summary>
        /// Each command id is bound to the handler with the matching suffix, so 7520 goes to
        /// Fun_29_96 and 7523 goes to Fun_29_99.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD (7520u, Fun_29_96);
            AppNet.main.addCMD (7521u, Fun_29_97);
            AppNet.main.addCMD (7522u, Fun_29_98);
            AppNet.main.addCMD (7523u, Fun_29_99);
        }

        public void RequestGiftLotteryBasicInfo()
        {
            MemoryStream accountStream = Proto.Module_29.write_29_96 ();
            AppNet.gameNet.send(accountStream);
        }

        void Fun_29_96(INetData data)
        {
            var msg = new Proto.GiftLotteryBasicInfoMsg_29_96 ();
            msg.read (data.GetMemoryStream());
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryBasicInfoMsg(msg);
        }

        public void RequestGiftLotteryDrawInfo()
        {
            // The lottery id comes from the mode's curId, so SetCurInfo should have picked a
            // lottery before this is called.
            MemoryStream accountStream = Proto.Module_29.write_29_97 (Singleton<GiftLotteryMode>.Instance.curId);
            AppNet.gameNet.send(accountStream);
        }

        void Fun_29_97(INetData data)
        {
            var msg = new Proto.GiftLotteryDrawInfoMsg_29_97 ();
            msg.read (data.GetMemoryStream());
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryDrawInfoMsg(msg);
        }

        public void RequestGiftLotteryDraw(byte times)
        {
            MemoryStream accountStream = Proto.Module_29.write_29_98 (Singleton<GiftLotteryMode>.Instance.curId,times);
            AppNet.gameNet.send(accountStream);
        }

        void Fun_29_98(INetData data)
        {
            var msg = new Proto.GiftLotteryDrawMsg_29_98 ();
            msg.read (data.GetMemoryStream());
            // A failed draw shows the server's error code and returns before the mode is told
            // anything.
            if (msg.code != (byte)ResultCode.SUCCESS)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The decoded reply is not passed on; the mode only raises its draw update code.
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryDrawMsg();
        }

        public void RequestGiftLotteryJoinInfo(byte page)
        {
            MemoryStream accountStream = Proto.Module_29.write_29_99 (Singleton<GiftLotteryMode>.Instance.curId,page);
            AppNet.gameNet.send(accountStream);
        }

        void Fun_29_99(INetData data)
        {
            var msg = new Proto.GiftLotteryJoinInfoMsg_29_99 ();
            msg.read (data.GetMemoryStream());
            if (msg.code != (byte)ResultCode.SUCCESS)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryJoinInfoMsg(msg);
        }
    }
}
