/*
 * Receives two server messages for the boss handbook and copies their lists into the shared
 * BossBookMode singleton. The info message replaces both stored lists and then signals listeners.
 * The upgrade message changes only the current list, and only when its result code is zero.
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using global::com.game;
    using global::com.game.Public.Message;
    using global::com.game.module.test;
    using global::com.net;
    using global::com.net.interfaces;
    using Proto;

    public class BossBookControl : BaseControl<BossBookControl>
    {
        protected override void NetListener()
        {
            // Both handlers are bound to the shared network dispatcher by message id, so neither
            // method runs until NetListener has registered them.
            AppNet.main.addCMD(0x5701, new NetMsgCallback(this.Fun_87_1));
            AppNet.main.addCMD(0x5702, new NetMsgCallback(this.Fun_87_2));
        }

        private void Fun_87_1(INetData data)
        {
            BossHandbookInfoMsg_87_1 infoMsg = new BossHandbookInfoMsg_87_1();
            infoMsg.read(data.GetMemoryStream());
            // Both fields receive the same list, so ListBossBooks and nowBossBooks start
            // identical; only the upgrade handler later moves nowBossBooks on.
            Singleton<BossBookMode>.Instance.ListBossBooks = infoMsg.list;
            Singleton<BossBookMode>.Instance.nowBossBooks = infoMsg.list;
            Singleton<BossBookMode>.Instance.UpdateHhhd();
            Singleton<BossBookMode>.Instance.DataUpdate(1);
        }

        private void Fun_87_2(INetData data)
        {
            BossHandbookUpgradeMsg_87_2 upgradeMsg = new BossHandbookUpgradeMsg_87_2();
            upgradeMsg.read(data.GetMemoryStream());
            // A nonzero code only shows the error, leaving both stored lists and the level-up
            // notification untouched.
            if (upgradeMsg.code != 0)
            {
                ErrorCodeManager.ShowError(upgradeMsg.code);
            }
            else
            {
                Singleton<BossBookMode>.Instance.nowBossBooks = upgradeMsg.list;
                Singleton<BossBookMode>.Instance.OnBossBookLvUp(upgradeMsg);
            }
        }
    }
}
