/*
 * Two equipment up modes with implicit values: Upgrade 0, UpColor 1.
 */
namespace Assets.Scripts.com.game.module.Alchemy
{
	public enum EquipmentUpType
	{
		Upgrade,
		UpColor
	}
}
