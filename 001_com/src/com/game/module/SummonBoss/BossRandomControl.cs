/*
 * Routes seven incoming server commands to the boss-summon game logic. NetListener binds one
 * callback to each command id. Each callback reads the payload into its matching message type and
 * passes it on, mostly to the BossRandomMode singleton. Info and update messages both go to
 * UpdatePrandomBossInfo. Bet and reward-claim replies check a result code first, round rewards
 * open SummonBossRewardView, and damage messages are forwarded as update code 6.
 */
namespace Com.Game.Module.SummonBoss
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;

    public class BossRandomControl : BaseControl<BossRandomControl>
    {
        protected override void NetListener()
        {
            // Each callback here runs when the network layer delivers the command with that id.
            AppNet.main.addCMD(0x2f01, new NetMsgCallback(Fun_47_1));
            AppNet.main.addCMD(0x2f02, new NetMsgCallback(Fun_47_2));
            AppNet.main.addCMD(0x2f03, new NetMsgCallback(Fun_47_3));
            AppNet.main.addCMD(0x2f04, new NetMsgCallback(Fun_47_4));
            AppNet.main.addCMD(0x2f05, new NetMsgCallback(Fun_47_5));
            AppNet.main.addCMD(0x2f06, new NetMsgCallback(Fun_47_6));
            AppNet.main.addCMD(0x2f07, new NetMsgCallback(Fun_47_7));
        }

        private void Fun_47_1(INetData data)
        {
            SummonBossInfoMsg_47_1 tmsg = new SummonBossInfoMsg_47_1();
            tmsg.read(data.GetMemoryStream());
            // Fun_47_4 passes its update message to the same method, so full info and incremental
            // updates reach the mode through one name.
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(tmsg);
        }

        private void Fun_47_2(INetData data)
        {
            SummonBossBetMsg_47_2 msg = new SummonBossBetMsg_47_2();
            msg.read(data.GetMemoryStream());
            // A code of zero stores the bet data. Any other value is shown through
            // ErrorCodeManager, and this handler then passes nothing to the mode.
            if (msg.code == 0)
            {
                Singleton<BossRandomMode>.Instance.SetBossbetData(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_47_3(INetData data)
        {
            SummonBossRoundRewardMsg_47_3 tmsg = new SummonBossRoundRewardMsg_47_3();
            tmsg.read(data.GetMemoryStream());
            Singleton<SummonBossRewardView>.Instance.OpenView(tmsg);
        }

        private void Fun_47_4(INetData data)
        {
            SummonBossUpdateMsg_47_4 tmsg = new SummonBossUpdateMsg_47_4();
            tmsg.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(tmsg);
        }

        private void Fun_47_5(INetData data)
        {
            SummonBossGetRewardMsg_47_5 msg = new SummonBossGetRewardMsg_47_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The state change is applied first, then the new-items alert opens with the id
                // and type from the same reply.
                Singleton<BossRandomMode>.Instance.GetRewardChangeState(msg);
                Singleton<BossRandomMode>.Instance.OpenCommonNewItemsAlertView(msg.id, msg.type);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_47_6(INetData data)
        {
            SummonBossMoreInfoMsg_47_6 tmsg = new SummonBossMoreInfoMsg_47_6();
            tmsg.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.SetRightInfo(tmsg);
        }

        private void Fun_47_7(INetData data)
        {
            SummonBossDamageInfoMsg_47_7 tmsg = new SummonBossDamageInfoMsg_47_7();
            tmsg.read(data.GetMemoryStream());
            // Code 6 is the value BossRandomBattleView checks for before it shows damage and
            // reward rates.
            Singleton<BossRandomMode>.Instance.DataUpdateWithParam(6, tmsg);
        }
    }
}
