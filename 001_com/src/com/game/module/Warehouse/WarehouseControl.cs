/*
 * Connects the warehouse to the network. NetListener registers three handlers with AppNet.main.
 * Goods info messages update WarehouseMode only when their repos is the store, and the put-in and
 * take-out replies only surface a non-zero error code. PutInWarehouse and GetFromWarehouse
 * serialize a goods id through Module_5 and send it on AppNet.gameNet, and their replies arrive
 * later through those handlers.
 */
namespace com.game.module.Warehouse
{
    using com.game.consts;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;
    using UnityEngine;

    internal class WarehouseControl : BaseControl<WarehouseControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x501, new NetMsgCallback(this.Fun_5_1));
            AppNet.main.addCMD(0x516, new NetMsgCallback(this.Fun_5_22));
            AppNet.main.addCMD(0x517, new NetMsgCallback(this.Fun_5_23));
        }

        /// <summary>
        /// A reply with code 0 needs no action in this handler. Any other code is shown through
        /// ErrorCodeManager.
        /// </summary>
        private void Fun_5_23(INetData data)
        {
            GoodsTakeoutStoreMsg_5_23 _d = new GoodsTakeoutStoreMsg_5_23();
            _d.read(data.GetMemoryStream());
            if (_d.code != 0)
            {
                ErrorCodeManager.ShowError(_d.code);
            }
        }

        private void Fun_5_22(INetData data)
        {
            GoodsPutinStoreMsg_5_22 _d = new GoodsPutinStoreMsg_5_22();
            _d.read(data.GetMemoryStream());
            if (_d.code != 0)
            {
                ErrorCodeManager.ShowError(_d.code);
            }
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 _d = new GoodsInfoMsg_5_1();
            _d.read(data.GetMemoryStream());
            // Goods info for any other repository is ignored here.
            if (_d.repos == GoodsConst.REPOS_STORE)
            {
                Singleton<WarehouseMode>.Instance.UpdateGoodsInfo(_d.goodsInfo);
            }
        }

        /// <summary>
        /// Only sends the request. The result comes back through Fun_5_22.
        /// </summary>
        public void PutInWarehouse(uint id)
        {
            MemoryStream stream = Module_5.write_5_22(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Only sends the request. The result comes back through Fun_5_23.
        /// </summary>
        public void GetFromWarehouse(uint id)
        {
            MemoryStream stream = Module_5.write_5_23(id);
            AppNet.gameNet.send(stream);
        }
    }
}
