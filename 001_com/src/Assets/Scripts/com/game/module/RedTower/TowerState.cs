/*
 * Byte tower states with implicit values: open 0, going 1, over 2.
 */
namespace Assets.Scripts.com.game.module.RedTower
{
	public enum TowerState : byte
	{
		open,
		going,
		over
	}
}
