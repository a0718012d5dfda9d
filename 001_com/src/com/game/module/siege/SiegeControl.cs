/*
 * Takes the siege module's server replies, decodes each one into its message type and hands it on.
 * Data replies go straight to SiegeMode, which stores the values and notifies its listeners. The
 * replies to a commit or a repair are handled here: they report the result to the player and close
 * SiegeConfirmView when the server accepts.
 */
using com.net;
using Proto;
using com.game.module.test;
using com.game;
using com.net.interfaces;
using com.game.Public.Message;

namespace com.game.module.siege
{
    //行会多人
    public class SiegeControl : BaseControl<SiegeControl>
    {
        protected override void NetListener()
        {
            // The ten command ids map in order to the handlers Fun_116_1 to Fun_116_10; each
            // handler reads its message from the payload stream before using it.
            AppNet.main.addCMD(29697u, Fun_116_1);
            AppNet.main.addCMD(29698u, Fun_116_2);
            AppNet.main.addCMD(29699u, Fun_116_3);
            AppNet.main.addCMD(29700u, Fun_116_4);
            AppNet.main.addCMD(29701u, Fun_116_5);
            AppNet.main.addCMD(29702u, Fun_116_6);
            AppNet.main.addCMD(29703u, Fun_116_7);
            AppNet.main.addCMD(29704u, Fun_116_8);
            AppNet.main.addCMD(29705u, Fun_116_9);
            AppNet.main.addCMD(29706u, Fun_116_10);
        }

        private void Fun_116_1(INetData data)
        {
            GuildSiegeStateMsg_116_1 msg = new GuildSiegeStateMsg_116_1();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdateActivityTime(msg);
        }

        private void Fun_116_2(INetData data)
        {
            GuildSiegeCommitRankMsg_116_2 msg = new GuildSiegeCommitRankMsg_116_2();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdatePGduildSiegeCommitRank(msg);
        }

        private void Fun_116_3(INetData data)
        {
            GuildSiegeCommitMsg_116_3 msg = new GuildSiegeCommitMsg_116_3();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the server's error and leaves the dialog open so the player can
            // try again; a zero code shows the success text and closes it.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SiegeControl_100"), MessageManager.ShowType.NORMAL);
                SiegeConfirmView.Instance.CloseView();
            }
        }

        private void Fun_116_4(INetData data)
        {
            GuildSiegeSiegeGuildMsg_116_4 msg = new GuildSiegeSiegeGuildMsg_116_4();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdateFlagInfo(msg);
        }

        private void Fun_116_5(INetData data)
        {
            GuildSiegeBadgeMsg_116_5 msg = new GuildSiegeBadgeMsg_116_5();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdateBadgeInfo(msg);
        }

        private void Fun_116_6(INetData data)
        {
            GuildSiegeFixFlagMsg_116_6 msg = new GuildSiegeFixFlagMsg_116_6();
            msg.read(data.GetMemoryStream());
            // Repair replies follow the same path as commit replies, each with its own success
            // text.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SiegeControl_200"), MessageManager.ShowType.NORMAL);
                SiegeConfirmView.Instance.CloseView();
            }
        }

        private void Fun_116_7(INetData data)
        {
            GuildSiegeSiegeInfoMsg_116_7 msg = new GuildSiegeSiegeInfoMsg_116_7();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdateSiegeInfo(msg);
        }

        private void Fun_116_8(INetData data)
        {
            GuildSiegeInnerNumMsg_116_8 msg = new GuildSiegeInnerNumMsg_116_8();
            msg.read(data.GetMemoryStream());
            SiegeMode.Instance.UpdateInerNum(msg);
        }

        private void Fun_116_9(INetData data)
        {
            GuildSiegeTipsMsg_116_9 msg = new GuildSiegeTipsMsg_116_9();
            msg.read(data.GetMemoryStream());
            // SiegeMode only stores the tip type and raises its Tips flag; it calls no DataUpdate
            // for this message.
            SiegeMode.Instance.UpdateTips(msg);
        }
        private void Fun_116_10(INetData data)
        {
            GuildSiegeKillDeadMsg_116_10 msg = new GuildSiegeKillDeadMsg_116_10();
            msg.read(data.GetMemoryStream());
            // Kill and death counts are stored and exposed read-only through killNum and DeadNum.
            SiegeMode.Instance.UpdateGuildSiegeKillDeadMsg(msg);
        }
    }
}
