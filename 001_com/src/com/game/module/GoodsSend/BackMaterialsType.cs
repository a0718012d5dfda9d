/*
 * Back materials kinds numbered from 1: wing 1, fashion 2, mount 3.
 */
namespace Com.Game.Module.GoodsSend
{
	public enum BackMaterialsType
	{
		wing = 1,
		fashion,
		mount
	}
}
