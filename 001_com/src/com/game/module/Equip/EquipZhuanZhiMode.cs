/*
 * Supplies the ZhuanZhi costs and passes the server's success to listeners under code 1. The item
 * cost is always 1, and the gold cost is the first entry of price record 4777, whatever the goods.
 */
namespace Com.Game.Module.Equip
{
	using com.game.vo;
	using com.game.data;
	using com.game.module.test;
	using com.game.manager;
	using com.game;
	using com.net.interfaces;
	using com.net;
	using Proto;

	internal class EquipZhuanZhiMode : BaseMode<EquipZhuanZhiMode>
	{
		public bool AutoBuyTips = true;
		public bool AutoBuyItem;

		public const byte UPDATE_ZHUANZHI_SUCC = 1;

		public uint GetItemCost (PCustomDataType.PGoods pGoods)
		{
			return 1;
		}

		public uint GetGoldCost (PCustomDataType.PGoods pGoods)
		{
			var gold = BaseDataMgr.instance.GetDataById<SysPriceVo> (4777);
			return gold.gold [0];
		}

		public uint GetGoodsCostId (PCustomDataType.PGoods pGoods)
		{
			var equipData = BaseDataMgr.instance.GetDataById<SysEquipVo> (pGoods.goodsId);
			// goods_price 22 maps to 100092 and 26 to 100093. Any other value, such as 30, falls
			// through to 100094.
			if (equipData.goods_price == 22) {
				return 100092;
			} else if (equipData.goods_price == 26) {
				return 100093;
			}
			return 100094;
		}

		public void onZhuanZhiSucc (SmeltChangeJobMsg_14_36 data)
		{
			DataUpdateWithParam (UPDATE_ZHUANZHI_SUCC, data);
		}
	}
}
