/*
 * Passes the server's team-duel messages into CrossTeamDuelMode, one decoder per command. Each
 * handler reads its message from the stream and calls one mode method, which the views then pick
 * up through the mode's update events. Creating the control sends the info request at once. The
 * season-total reply also opens the totals view after storing the data.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The cross-server team duel, module 93 (93_n is command 23808 + n): puts the server's duel
    /// messages into CrossTeamDuelMode; created once in the world, it asks for the duel info.
    /// </summary>
    public class CrossTeamDuelControl : BaseControl<CrossTeamDuelControl>
    {
        public CrossTeamDuelControl()
        {
            // The info request goes out in the constructor, so each new instance asks again.
            AppNet.gameNet.send(Module_93.write_93_1());
        }

        protected override void NetListener()
        {
            // Command numbers are 23808 + n, so 23815 is 93_7 and 23817 is 93_9.
            AppNet.main.addCMD(23809, Fun_93_1);
            AppNet.main.addCMD(23810, Fun_93_2);
            AppNet.main.addCMD(23811, Fun_93_3);
            AppNet.main.addCMD(23812, Fun_93_4);
            AppNet.main.addCMD(23815, Fun_93_7);
            AppNet.main.addCMD(23816, Fun_93_8);
            AppNet.main.addCMD(23817, Fun_93_9);
        }

        private void Fun_93_1(INetData data)
        {
            MultiDuelInfoMsg_93_1 msg = new MultiDuelInfoMsg_93_1();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_93_2(INetData data)
        {
            MultiDuelCrossCoinMsg_93_2 msg = new MultiDuelCrossCoinMsg_93_2();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateCoin(msg.num);
        }

        private void Fun_93_3(INetData data)
        {
            MultiDuelStateMsg_93_3 msg = new MultiDuelStateMsg_93_3();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateState(msg);
        }

        private void Fun_93_4(INetData data)
        {
            MultiDuelMatchMsg_93_4 msg = new MultiDuelMatchMsg_93_4();
            msg.read(data.GetMemoryStream());
            // A failed match shows the error and leaves the mode unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CrossTeamDuelMode>.Instance.UpdateMatchOK(msg.type);
        }

        private void Fun_93_7(INetData data)
        {
            MultiDuelStartFightMsg_93_7 msg = new MultiDuelStartFightMsg_93_7();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.StartFight(msg.time);
        }

        private void Fun_93_8(INetData data)
        {
            MultiDuelBattleResultMsg_93_8 msg = new MultiDuelBattleResultMsg_93_8();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateBattleResult(msg);
        }

        /// <summary>The season's totals: kept and shown.</summary>
        private void Fun_93_9(INetData data)
        {
            MultiDuelStatResultMsg_93_9 msg = new MultiDuelStatResultMsg_93_9();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateStatResult(msg);
            // The view opens after the mode is updated, so it reads the new totals.
            Singleton<CrossTeamDuelStatResultView>.Instance.OpenView();
        }
    }
}
