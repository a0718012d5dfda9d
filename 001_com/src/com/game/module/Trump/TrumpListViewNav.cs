/*
 * Byte trump list tabs with implicit values: pet 0, allpet 1, group 2.
 */
namespace Com.Game.Module.Trump
{
	public enum TrumpListViewNav : byte
	{
		pet,
		allpet,
		group
	}
}
