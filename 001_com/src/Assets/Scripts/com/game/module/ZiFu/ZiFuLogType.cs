/*
 * Byte ZiFu log kinds: defense is 1, so attack is 2.
 */
namespace Assets.Scripts.com.game.module.ZiFu
{
	public enum ZiFuLogType : byte
	{
		defense = 1,
		attack
	}
}
