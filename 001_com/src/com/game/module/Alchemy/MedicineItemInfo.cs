/*
 * Holds plain data for one item: its goods id, exp text, name and count.
 */
namespace com.game.module.Alchemy
{
	public class MedicineItemInfo
	{
		public uint goodsId;

		public string exp;

		public string name;

		public int count;
	}
}
