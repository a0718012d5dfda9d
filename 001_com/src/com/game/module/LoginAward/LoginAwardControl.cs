/*
 * Sends module 29 requests for sign-in state, the sign-in reward, activation codes and the
 * download gift, and passes each reply to LoginAwardMode. Command ids are 29 * 256 + n, so 0x1d02
 * is 29_2 and 0x1d3e is 29_62. Replies carrying an error code show it and leave the mode
 * unchanged.
 */
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>Module 29's sign-in, activation code and download gift messages: replies go to LoginAwardMode.</summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x1d02, Fun_29_2);
            AppNet.main.addCMD(0x1d03, Fun_29_3);
            AppNet.main.addCMD(0x1d04, Fun_29_4);
            AppNet.main.addCMD(0x1d3e, Fun_29_62);
        }

        public void SendActivationCode(ushort type, string code)
        {
            // type goes out unchanged with the code; the gift comes back through Fun_29_2.
            AppNet.gameNet.send(Module_29.write_29_2(type, code));
        }

        public void SendSignInfo()
        {
            AppNet.gameNet.send(Module_29.write_29_3());
        }

        public void SendGetSignAward()
        {
            AppNet.gameNet.send(Module_29.write_29_4());
        }

        public void SendDownloadGift(uint id)
        {
            AppNet.gameNet.send(Module_29.write_29_62(id));
        }

        /// <summary>The activation code's gift; CdKeyView opened the waiting view before sending.</summary>
        private void Fun_29_2(INetData data)
        {
            GiftGetMsg_29_2 msg = new GiftGetMsg_29_2();
            msg.read(data.GetMemoryStream());
            // The waiting view closes before the code check, so it also closes when the code is
            // rejected.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<LoginAwardMode>.Instance.UpdateCodeGift(msg.goods);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            // The whole reply is handed over; no error code is checked here.
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }

        /// <summary>A reward taken changes the sign-in state, which is asked for again.</summary>
        private void Fun_29_4(INetData data)
        {
            GiftGetSignRewardMsg_29_4 msg = new GiftGetSignRewardMsg_29_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Runs only on success: the mode is told first, then SendSignInfo asks for fresh
            // state, which arrives through Fun_29_3.
            Singleton<LoginAwardMode>.Instance.UpdateGetSignAward();
            SendSignInfo();
        }

        private void Fun_29_62(INetData data)
        {
            GiftSpiltDownloadRewardMsg_29_62 msg = new GiftSpiltDownloadRewardMsg_29_62();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the reward state from the reply reaches the mode.
            Singleton<LoginAwardMode>.Instance.UpdateSplitReward(msg.rewardState);
        }
    }
}
