/*
 * Sends the forge request for one equipment item and handles the server's reply. Send_14_49 writes
 * the item's repository and id. Fun_14_49 is registered in NetListener. On the reply it either
 * shows the error code or shows a success message and tells ForgingMode to notify its listeners,
 * which makes ForgingView refresh.
 */
using System.IO;
using com.game.module.fight.vo;
using com.game;
using com.net;
using com.net.interfaces;
using com.u3d.bases.debug;
using com.game.module.test;
using Proto;
using delege = com.game.module.test.DataUpateHandler;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy.Forging
{
    public class ForgingControl : BaseControl<ForgingControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3633, Fun_14_49);
        }

        public void Send_14_49(byte repos,uint id)
        {
            MemoryStream stream = Proto.Module_14.write_14_49(repos, id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_14_49(INetData data)
        {
            SmeltPrefixMsg_14_49 msg = new SmeltPrefixMsg_14_49();
            msg.read(data.GetMemoryStream());
            // Any nonzero code stops here, so ForgingMode is notified only after a successful
            // forge.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("ForgingView_500"), MessageManager.ShowType.NORMAL);
            Singleton<ForgingMode>.Instance.UpdateForging();
        }
    }
}
