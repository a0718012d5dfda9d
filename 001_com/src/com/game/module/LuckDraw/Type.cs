/*
 * Luck draw pool types numbered from 1: Diam, Equip, Elf, Impress.
 */
namespace Com.Game.Module.LuckDraw
{
	public enum Type
	{
		Diam = 1,
		Equip,
		Elf,
		Impress
	}
}
