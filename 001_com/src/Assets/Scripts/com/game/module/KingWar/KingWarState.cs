/*
 * Byte KingWar states from none 1 to finalsEnd 5, in declared order.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
	public enum KingWarState : byte
	{
		none = 1,
		ranking,
		rankingEnd,
		finals,
		finalsEnd
	}
}
