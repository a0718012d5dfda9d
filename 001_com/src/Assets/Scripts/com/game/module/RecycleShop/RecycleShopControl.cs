/*
 * Receives the recycle shop's three server replies and hands each to RecycleShopModle. NetListener
 * binds each command number to a handler, and every handler reads its message from the packet
 * stream. The exchange and refresh handlers show the error and stop on a non-zero result code, so
 * for those two replies the model changes only on success.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.RecycleShop
{
   
    class RecycleShopControl : BaseControl<RecycleShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(1293u, Fun_5_13);
            AppNet.main.addCMD(1294u, Fun_5_14);

            AppNet.main.addCMD(1295u, Fun_5_15);
        }


        /// <summary>
        /// 商店数据
        /// </summary>
        /// <param name="data"></param>
        void Fun_5_13(INetData data)
        {
            GoodsRecycleInfoMsg_5_13 message = new GoodsRecycleInfoMsg_5_13();
            message.read(data.GetMemoryStream());
            Singleton<RecycleShopModle>.Instance.GetRecycleShopInfo(message);
        }

        void Fun_5_14(INetData data)
        {
            GoodsDoRecycleMsg_5_14 message = new GoodsDoRecycleMsg_5_14();
            message.read(data.GetMemoryStream());
            // A failed exchange leaves the model's list untouched, so no slot gets marked sold
            // out.
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            
            Singleton<RecycleShopModle>.Instance.GetRecycleBuyGoodsInfo(message);
        }

        void Fun_5_15(INetData data)
        {
            GoodsRefreshRecycleMsg_5_15 message = new GoodsRefreshRecycleMsg_5_15();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            
            // Only the event code is raised; no field of the refresh reply reaches the model.
            Singleton<RecycleShopModle>.Instance.DataUpdate((int)RecycleShopModle.UPDATEREFRESH);
        }
    }
}
