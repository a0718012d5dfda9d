/*
 * Handles the cross-server boss list exchange. RequestCrossBossInfoMsg sends the request, and the
 * reply registered under 23553 is parsed into CrossBossInfoMsg_92_1 and handed to
 * CrossServerBossMode.
 */
using com.game.manager;
using com.game.Public.Confirm;
using Proto;
using com.net.interfaces;
using com.game.module.test;
using Module_56 = Proto.Module_56;

namespace com.game.module.CrossBoss
{
    class CrossBossControl : BaseControl<CrossBossControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(23553u, Fun_92_1);
        }

        void Fun_92_1(INetData data)
        {
            CrossBossInfoMsg_92_1 msg = new CrossBossInfoMsg_92_1();
            msg.read(data.GetMemoryStream());
            // The parsed list goes to the mode, which stores it and notifies the view.
            Singleton<CrossServerBossMode>.Instance.UpdateBossInfo(msg.list);
        }

        public void RequestCrossBossInfoMsg()
        {
            System.IO.MemoryStream mw = Proto.Module_92.write_92_1();
            AppNet.gameNet.send(mw);
        }
    }
}
