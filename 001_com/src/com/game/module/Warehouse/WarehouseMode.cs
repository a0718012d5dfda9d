/*
 * Client-side warehouse state: goods keyed by id, the unlocked slot count, and the events that
 * tell views to redraw. Server messages feed UpdateGoodsInfo, UpdateWarehoseCount and DeleteGoods,
 * and each raises DataUpdate with UPDATE_GOODS or UPDATE_BAG_COUNT, which WarehouseLeft listens
 * for. GoodsPosDic offers the same goods keyed by slot position for display. ReqUnLockBag prices
 * the extra slots, asks the player to confirm and sends the expand request.
 */
namespace com.game.module.Warehouse
{
    using System.Collections.Generic;
    using System.IO;
    using com.game.manager;
    using com.game.data;
    using com.game.Public.Confirm;
    using Proto;
    using com.game.consts;
    using com.game.module.test;

    class WarehouseMode : BaseMode<WarehouseMode>
    {
        public const int UPDATE_GOODS = 100;
        public const int UPDATE_BAG_COUNT = 101;

        /// <summary>
        /// Starts at the 20 free slots and is replaced whenever the server reports a new count.
        /// </summary>
        public int capacity = CapacityStart;

        /// <summary>
        /// 所有物品信息 Key:id,Value:PGoods
        /// </summary>
        public System.Collections.Generic.Dictionary<uint, PCustomDataType.PGoods> AllGoods =
            new System.Collections.Generic.Dictionary<uint, PCustomDataType.PGoods>();

        public Dictionary<int, PCustomDataType.PGoods> GoodsPosDic
        {
            get
            {
                // Once UpdateGoodsInfo has run, each read clears and refills the map from AllGoods
                // keyed by pos; goods sharing a pos keep the one enumerated last.
                if (isUpdate)
                {
                    goodsPosDic.Clear();
                    foreach (var kv in AllGoods)
                    {
                        goodsPosDic[(int)kv.Value.pos] = kv.Value;
                    }
                }
                return goodsPosDic;
            }
        }
        private Dictionary<int, PCustomDataType.PGoods> goodsPosDic = new System.Collections.Generic.Dictionary<int, PCustomDataType.PGoods>();


        private bool isUpdate = false;
        #region Update Goods Info

        public void UpdateGoodsInfo(List<PCustomDataType.PGoods> goodsInfo)
        {
            isUpdate = true;
            foreach (var goods in goodsInfo)
            {
                // Each incoming entry replaces the stored one with the same id, and a count of 0
                // or less removes it; e.g. an id 7 entry with count 0 deletes id 7.
                AllGoods.Remove(goods.id);
                if (goods.count > 0)
                {
                    AllGoods[goods.id] = goods;
                    
                }
            }

            //register event
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateWarehoseCount(byte count)
        {
            capacity = count;
            DataUpdate(UPDATE_BAG_COUNT);
        }

        #endregion 
        #region 客户端发送事件
        public const int CapacityStart = 20;
        public const int CapacityMax = 140;

        /// <summary>
        /// 扩展仓库
        /// </summary>
        /// <param name="pos"></param>
        public void ReqUnLockBag(int  pos)
        {
            // Slots up to CapacityStart are free and never need unlocking.
            if (pos <= CapacityStart)  return;
            uint[] priceSetVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4771).diam;
            int totalVal = 0;
            uint priceMax = priceSetVo[2];
            int len = pos - capacity;
            // Prices each slot from capacity+1 to pos: slot 21 costs diam[0], and slot i costs
            // diam[0] + (i-21)*diam[1], capped at diam[2]. With 10, 5, 30, capacity 20 and pos 23
            // this sums 10+15+20 = 45 for 3 slots.
            for (int i = capacity + 1; i <= pos; i++)
            {
                if (i == CapacityStart + 1)
                {
                    totalVal += (int) priceSetVo[0];
                }
                else
                {
                    if (priceSetVo[0] + (i - CapacityStart - 1)*priceSetVo[1] <= priceMax)
                    {
                        totalVal += (int) (priceSetVo[0] + (i - CapacityStart - 1)*priceSetVo[1]);
                    }
                    else
                    {
                        totalVal += (int) priceMax;
                    }
                }
            }

            var content = LanguageManager.GetWord("WarehouseMode_100") + ColorConst.GreenText(totalVal.ToString()) + LanguageManager.GetWord("WarehouseMode_200") +ColorConst.GreenText(len.ToString()) + LanguageManager.GetWord("WarehouseMode_300");
            
           
            // The request goes out only on OK, carrying the slot count as a byte.
            ConfirmMgr.Instance.ShowOkCancelAlert(content, "OK_CANCEL", () =>
            {
                //extend
                MemoryStream ms = Module_5.write_5_16(3, (byte)(len));
                AppNet.gameNet.send(ms);
            });
        }

        #endregion
        #region 服务器发送事件

        /// <summary>
        /// 删除掉
        /// </summary>
        /// <param name="ids"></param>
        public void DeleteGoods(List<uint> ids)
        {
            // Ids not held are simply skipped, and one UPDATE_GOODS event follows the whole batch.
            foreach (var _id in ids)
            {
                AllGoods.Remove(_id);
            }

            //register event
            DataUpdate(UPDATE_GOODS);
        }
        #endregion


    }
}
