/*
 * Byte power bag positions: bag is 1, so equip is 2.
 */
namespace Assets.Scripts.com.game.module.Power
{
	public enum PowerBagPos : byte
	{
		bag = 1,
		equip
	}
}
