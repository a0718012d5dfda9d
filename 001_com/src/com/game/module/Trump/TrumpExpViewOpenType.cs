/*
 * Internal trump exp view open kinds: NONE 0, BY_GOODSID 1, BY_TRUMPID 2.
 */
namespace Com.Game.Module.Trump
{
	internal enum TrumpExpViewOpenType
	{
		NONE,
		BY_GOODSID,
		BY_TRUMPID
	}
}
