/*
 * Network control for unbinding equipment by smelting. Send_14_50 sends a request carrying the
 * item's storage location and id. The handler registered in NetListener reads the reply. A nonzero
 * reply code is shown as an error and leaves SmeltUnbindView open. A zero code closes that view
 * and shows a localized success message.
 */
using XLua;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Role;
using Proto;
using System.IO;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Equip
{
    /// <summary>
    /// 熔炼解绑装备
    /// </summary>
    public class SmeltUnbindControl : BaseControl<SmeltUnbindControl>
    {
        [Hotfix]
        public SmeltUnbindControl()
        {

        }
        [Hotfix]
        protected override void NetListener()
        {
            base.NetListener();
            // Routes replies with command 3634 on the main connection to Fun_14_50.
            AppNet.main.addCMD(3634u, Fun_14_50);
        }

        [Hotfix]
        private void Fun_14_50(INetData receiveData)
        {
            SmeltUnbindMsg_14_50 msg = new SmeltUnbindMsg_14_50();
            // The message must be read from the reply stream before its code is checked, or code
            // keeps its default value.
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SmeltUnbindView>.Instance.CloseView();
                MessageManager.Show(LanguageManager.GetWord("SmeltUnbindControl_100"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// 14-50
        /// </summary>
        [Hotfix]
        public void Send_14_50(byte repos, uint id)
        {
            // Module_14 serializes repos and id into the stream that gameNet sends; the outcome is
            // handled in Fun_14_50.
            MemoryStream _ms = Module_14.write_14_50(repos,id);
            AppNet.gameNet.send(_ms);
        }
    }
}
