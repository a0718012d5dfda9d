/*
 * Handles the guild shop network traffic: it registers receivers for commands 8004 and 8005, sends
 * the matching requests built by Module_31, and passes parsed replies to GuildShopMode. After a
 * successful purchase it asks again for the shop list and for the guild's base info.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;

namespace Com.Game.Module.Guild
{
    public class GuildShopControl : BaseControl<GuildShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(8004u, this.Fun_31_68);
            AppNet.main.addCMD(8005u, this.Fun_31_69);
        }

        public void Sen_31_68()
        {
            MemoryStream ms = Module_31.write_31_68();
            AppNet.gameNet.send(ms);
        }
        private void Fun_31_68(INetData receiveData)
        {
            var msg = new GuildShopInfoMsg_31_68();

            msg.read(receiveData.GetMemoryStream());

            GuildShopMode.Instance.UpdateGuildShop(msg);
        }

        public void Sen_31_69(uint id)
        {
            MemoryStream ms = Module_31.write_31_69(id);
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// A nonzero code shows the error and returns before the mode is notified. On success it
        /// shows a message, re-requests the shop list, refreshes guild info, and then forwards the
        /// reply to the mode.
        /// </summary>
        private void Fun_31_69(INetData receiveData)
        {
            var msg = new GuildShopBuyItemMsg_31_69();

            msg.read(receiveData.GetMemoryStream());

            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GuildShopView_500"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                Sen_31_68();
                //刷新公会信息
                Singleton<GuildMode>.Instance.GetGuildBaseInfo(com.game.vo.MeVo.instance.guildId);
            }

            GuildShopMode.Instance.UpdateGuildShopBuy(msg);
        }

    }
}
