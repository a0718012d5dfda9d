/*
 * Draw kinds numbered from 1: Free 1, One 2, Ten 3.
 */
namespace Com.Game.Module.LuckDraw
{
	public enum DrawType
	{
		Free = 1,
		One,
		Ten
	}
}
