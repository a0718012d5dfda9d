using Proto;

namespace Com.Game.Module.CommonNewItemsAlert
{
	/// <summary>
	/// Pairs a goods entry with an int key.
	/// </summary>
	public class ShowReward
	{
		public PCustomDataType.PGoodsSimple _PGoodsSimple;

		public int keyID;

		public ShowReward(PCustomDataType.PGoodsSimple _PGoodsSimple, int keyID)
		{
			this._PGoodsSimple = _PGoodsSimple;
			this.keyID = keyID;
		}
	}
}
