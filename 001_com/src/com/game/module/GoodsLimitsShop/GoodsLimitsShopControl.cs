/*
 * Network control for the limited-time goods shop. It registers handlers for two server commands,
 * sends requests built by Module_5, and decodes replies into message objects for the
 * GoodsLimitsShopMode singleton. Sen_5_40 asks for the shop list, and Fun_5_40 passes the reply
 * on. Sen_5_41 asks to buy the item at a position. Fun_5_41 either shows the error code or passes
 * the result on, and the mode then requests the list again.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.net;
using com.net.interfaces;
using com.u3d.bases.debug;
using Proto;
using UnityEngine;

namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopControl : BaseControl<GoodsLimitsShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD((uint)CMDGODS.S2C_GOODSLIMITSHOP, Fun_5_40);
            AppNet.main.addCMD((uint)CMDGODS.S2C_GOODSLIMITSHOP_BUY, Fun_5_41);
        }

        /// <summary>
        /// 请求商品限时商店信息
        /// </summary>
        public void Sen_5_40()
        {
            MemoryStream msms = Module_5.write_5_40();
            AppNet.gameNet.send(msms);
        }

        private void Fun_5_40(INetData receiveData)
        {
            GoodsLimitShopMsg_5_40 msg = new GoodsLimitShopMsg_5_40();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GoodsLimitsShopMode>.Instance.UpdateLimitShop(msg);
        }

        /// <summary>
        /// 请求商店购买
        /// </summary>
        /// <param name="pos">商品位置</param>
        public void Sen_5_41(byte pos)
        {
            MemoryStream msms = Module_5.write_5_41(pos);
            AppNet.gameNet.send(msms);
        }

        private void Fun_5_41(INetData receiveData)
        {
            GoodsLimitShopBuyMsg_5_41 msg = new GoodsLimitShopBuyMsg_5_41();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code is a failure: the error is shown and the mode is not called, so no
            // refreshed list is requested.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<GoodsLimitsShopMode>.Instance.UpdateLimitShopBuy(msg);
        }
    }
}
