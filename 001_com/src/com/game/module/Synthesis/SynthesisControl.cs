/*
 * Sends item synthesis requests carrying an item id, a quantity and a bind-first flag, and handles
 * the 5_27 reply. The reply handler closes the waiting view. It then shows the error text for a
 * nonzero code, or a failure message when the server reports no success; a success shows nothing
 * here.
 */
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;

namespace com.game.module.Synthesis
{
    class SynthesisControl : BaseControl<SynthesisControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(Proto.Module_5.__5_27, Fun_5_27);
        }
        private void Fun_5_27(INetData receiveData)
        {
            Proto.GoodsSynthetiseMsg_5_27 msg = new Proto.GoodsSynthetiseMsg_5_27();
            msg.read(receiveData.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                // A nonzero code takes priority, so isSuccess is not checked when an error code is
                // present.
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else if (!msg.isSuccess)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SynthesisControl_100"));
            }
        }
        public void OnSynthetise(ushort id, ushort num, bool bindFirst)
        {
            MemoryStream stream = Proto.Module_5.write_5_27(id, num, bindFirst);
            AppNet.gameNet.send(stream);
        }
    }
}
