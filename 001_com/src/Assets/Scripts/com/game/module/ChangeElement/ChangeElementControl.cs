/*
 * Sends an element-change request to the game server and tells the player how it went.
 * ChangeElemen packs the position, id and auto-buy flag through Module_14.write_14_48 and sends
 * it. NetListener registers Fun_14_48 for the reply. The handler reads the reply into
 * SmeltTransElemMsg_14_48, shows an error for a nonzero code, and otherwise shows a localized
 * success message.
 */
using System;
using com.game.module.test;
using com.net;
using com.game.Public.Message;
using System.IO;
using com.game.data;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game;
using com.u3d.bases.display;
using com.net.interfaces;
using Proto;
namespace Assets.Scripts.com.game.module.ChangeElement
{
    class ChangeElementControl : BaseControl<ChangeElementControl>
    {
        #region 重载开放函数

        protected override void NetListener()
        {
            AppNet.main.addCMD(3632u, Fun_14_48);
        }

        #endregion

        #region 处理服务器发来的信息
        /// <summary>
        /// 变更完成
        /// </summary>
        private void Fun_14_48(INetData receiveData)
        {
            SmeltTransElemMsg_14_48 m = new SmeltTransElemMsg_14_48();
            m.read(receiveData.GetMemoryStream());

            // A nonzero code means the request failed, so the error is shown and the success
            // message is skipped.
            if (m.code != 0)
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("ChangeElementControl_100"), MessageManager.ShowType.NORMAL);
        }
        #endregion

        #region 发送信息


        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="repos">位置</param>
        /// <param name="id">ID</param>
        /// <param name="isAutoBuy">是否自动购买</param>
        public void  ChangeElemen(Byte repos,uint id ,bool isAutoBuy)
        {
            // The auto-buy flag goes out as a byte: true becomes 1 and false becomes 0.
            MemoryStream ms = Module_14.write_14_48(repos,id,(Byte)(isAutoBuy?1:0));
            AppNet.gameNet.send(ms);
        }
        #endregion

    }
}
