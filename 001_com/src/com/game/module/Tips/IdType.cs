/*
 * Byte id kinds with implicit values: GOODSID 0, UNIQUEID 1.
 */
namespace Com.Game.Module.Tips
{
	public enum IdType : byte
	{
		GOODSID,
		UNIQUEID
	}
}
