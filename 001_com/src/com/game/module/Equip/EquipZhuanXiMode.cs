/*
 * Supplies the ZhuanXi costs and passes the server's success to listeners under code 1. The item
 * cost is always 1, whatever the goods. The gold cost is the first entry of price record 4608. The
 * cost item is 100080 when the equipment's goods_price is 22, otherwise 100081.
 */
namespace Com.Game.Module.Equip
{
	using com.game.vo;
	using com.game.data;
	using com.game.module.test;
	using com.game.manager;
	using Proto;

	internal class EquipZhuanXiMode : BaseMode<EquipZhuanXiMode>
	{
		public bool AutoBuyTips = true;
		public bool AutoBuyItem;

		public const byte UPDATE_ZHUANXI_SUCC = 1;

		public uint GetItemCost (PCustomDataType.PGoods pGoods)
		{
			return 1;
		}

		public uint GetGoldCost (PCustomDataType.PGoods pGoods)
		{
			var gold = BaseDataMgr.instance.GetDataById<SysPriceVo> (4608);
			return gold.gold [0];
		}

		public uint GetGoodsCostId (PCustomDataType.PGoods pGoods)
		{
			var equipData = BaseDataMgr.instance.GetDataById<SysEquipVo> (pGoods.goodsId);
			return equipData.goods_price == 22 ? (uint)100080 : (uint)100081;
		}

		public void onZhuanXiSucc (SmeltChangeGroupMsg_14_32 data)
		{
			DataUpdateWithParam (UPDATE_ZHUANXI_SUCC, data);
		}
	}
}
