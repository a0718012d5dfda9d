/*
 * Connects the chest network replies to SurpriseChestMode. NetListener registers five command ids.
 * Each handler decodes the reply from its memory stream into the matching message type. Handlers
 * for 119_2 to 119_5 check code first: a nonzero code is shown through ErrorCodeManager and the
 * mode is left untouched. Info replies replace both chest slots and the log. Open, reward and use
 * replies hand over only the first box. Help replies only report errors.
 */
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.surpriseChest
{
    using com.game.module.test;

    public class SurpriseChestControl : BaseControl<SurpriseChestControl>
    {
        public SurpriseChestControl()
        {
        }

        protected override void NetListener()
        {
            // Each id packs module 119 (0x77) in the high byte and the sub-command in the low
            // byte. For example, 0x7701 is 119 and 1, the reply to Module_119.write_119_1.
            AppNet.main.addCMD(0x7701, new NetMsgCallback(this.Fun_119_1));
            AppNet.main.addCMD(0x7702, new NetMsgCallback(this.Fun_119_2));
            AppNet.main.addCMD(0x7703, new NetMsgCallback(this.Fun_119_3));
            AppNet.main.addCMD(0x7704, new NetMsgCallback(this.Fun_119_4));
            AppNet.main.addCMD(0x7705, new NetMsgCallback(this.Fun_119_5));
        }

        private void Fun_119_1(INetData receiveData)
        {
            SurpriseChestInfoMsg_119_1 msg = new SurpriseChestInfoMsg_119_1();
            msg.read(receiveData.GetMemoryStream());
            // Chest info is applied before the log, so views see UPDATE_ALLBOX and UPDATE_HHHD
            // before UPDATE_LOG.
            Singleton<SurpriseChestMode>.Instance.UpdateChestInfo(msg.box);
            Singleton<SurpriseChestMode>.Instance.UpdateChestLog(msg.log);
        }

        private void Fun_119_2(INetData receiveData)
        {
            SurpriseChestOpenPosMsg_119_2 msg = new SurpriseChestOpenPosMsg_119_2();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Only box[0] is read; the reply is taken to describe the single slot that was
                // opened.
                Singleton<SurpriseChestMode>.Instance.UpdateOpen(msg.box[0]);
            }
        }

        private void Fun_119_3(INetData receiveData)
        {
            SurpriseChestRewardMsg_119_3 msg = new SurpriseChestRewardMsg_119_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SurpriseChestMode>.Instance.UpdateGetReward(msg.box[0]);
            }
        }

        private void Fun_119_4(INetData receiveData)
        {
            SurpriseChestUseMsg_119_4 msg = new SurpriseChestUseMsg_119_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SurpriseChestMode>.Instance.UpdateUse(msg.box[0]);
            }
        }

        private void Fun_119_5(INetData receiveData)
        {
            SurpriseChestHelpMsg_119_5 msg = new SurpriseChestHelpMsg_119_5();
            msg.read(receiveData.GetMemoryStream());
            // A successful help reply changes no local state.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
