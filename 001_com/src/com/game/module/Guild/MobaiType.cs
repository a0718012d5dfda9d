/*
 * Mobai kinds numbered from 1: TypeFree 1, TypeGold 2, TypeDiam 3.
 */
namespace Com.Game.Module.Guild
{
	public enum MobaiType
	{
		TypeFree = 1,
		TypeGold,
		TypeDiam
	}
}
