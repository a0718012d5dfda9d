/*
 * Holds the recycle shop state received from the server and sends the shop's three requests. An
 * incoming list and refresh price replace the stored values, and an exchange reply marks one entry
 * as used up. Each of these changes raises dataUpdated with one of the UPDATE codes, so listeners
 * know what to redraw.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    class RecycleShopModle : BaseMode<RecycleShopModle>
    {
        /// <summary>
        /// Event codes passed to DataUpdate. The view redraws the whole grid on UPDATESHOPLIST,
        /// only the bought slot on UPDATEBUYGOODS, and takes no action on UPDATEREFRESH.
        /// </summary>
        public const int UPDATESHOPLIST = 1;
        public const int UPDATEBUYGOODS = 2;
        public const int UPDATEREFRESH = 3;

        List<PRecycleItem> _listRecycleItem;
        public List<PRecycleItem> listRecycleItem
        {
            get
            {
                return _listRecycleItem;
            }
        }

        public uint RefreshDiam;

        public byte pos;


        public void GetRecycleShopInfo(GoodsRecycleInfoMsg_5_13 message)
        {
            _listRecycleItem = message.list;
            RefreshDiam = message.price;
            DataUpdate((int)UPDATESHOPLIST);
        }
        public void GetRecycleBuyGoodsInfo(GoodsDoRecycleMsg_5_14 message)
        {
            pos = message.pos;
            // pos is 1-based, so position 3 maps to index 2. Setting count to zero makes the grid
            // show the entry as sold out and ignore further clicks on it.
            _listRecycleItem[pos - 1].count = 0;
            DataUpdate((int)UPDATEBUYGOODS);
        }
		
		/// <summary>
        /// 回收商店信息
        /// </summary>
        public void Request5_13()
        {
            MemoryStream stream = Module_5.write_5_13();
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 回收兑换物品
        /// </summary>
        public void Request5_14(byte pos, uint goodsId)
        {
            MemoryStream stream = Module_5.write_5_14(pos, goodsId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回收物品刷新
        /// </summary>
        public void Request5_15()
        {
            MemoryStream stream = Module_5.write_5_15();
            AppNet.gameNet.send(stream);
        }
    }
}
