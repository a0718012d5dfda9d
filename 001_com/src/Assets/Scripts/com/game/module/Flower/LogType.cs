/*
 * Byte flower log kinds numbered from 1: flower9 is 1, through eggs at 5.
 */
namespace Assets.Scripts.com.game.module.Flower
{
	public enum LogType : byte
	{
		flower9 = 1,
		flower99,
		flower999,
		giveFlower,
		eggs
	}
}
