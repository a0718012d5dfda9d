/*
 * Sends a request that carries one string and handles the server's reply to command 780. Send3_12
 * encodes the string with Module_3.write_3_12 and sends it on the game connection. Fun_3_12 closes
 * the waiting view, decodes the reply and shows an error for any nonzero code.
 */
namespace com.game.module.Prison
{
    using com.net.interfaces;
    using com.net;
    using System.IO;
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using Com.Game.Module.Waiting;
    using UnityEngine;
    using Proto;
    ///监狱缉拿
    class PrisonControl : BaseControl<PrisonControl>
    { 
        //缉拿
        protected override void NetListener()
        {
            AppNet.main.addCMD(780, Fun_3_12);
        }
        private void Fun_3_12(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            RolePrisonWantedMsg_3_12 msg = new RolePrisonWantedMsg_3_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        public void Send3_12(string str)
        {
            MemoryStream stream = Module_3.write_3_12(str);
            AppNet.gameNet.send(stream);
        }
    }
}
