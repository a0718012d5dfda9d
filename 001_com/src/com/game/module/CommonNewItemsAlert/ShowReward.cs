/*
 * Pairs a protocol simple-goods record with an integer key that defaults to zero.
 */
using Proto;

namespace Com.Game.Module.CommonNewItemsAlert
{
	public class ShowReward
	{
		public PCustomDataType.PGoodsSimple _PGoodsSimple;

		public int keyID;

		public ShowReward(PCustomDataType.PGoodsSimple _PGoodsSimple, int keyID = 0)
		{
			this._PGoodsSimple = _PGoodsSimple;
			this.keyID = keyID;
		}
	}
}
