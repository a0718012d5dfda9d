/*
 * Two attack kinds as ints: phy is 1, so mag is 2.
 */
namespace Assets.Scripts.com.game.consts
{
	public enum AttType
	{
		phy = 1,
		mag
	}
}
