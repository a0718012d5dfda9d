/*
 * Tips repositories with implicit values: GOODS 0, EQUIP 1.
 */
namespace Com.Game.Module.Tips
{
	public enum TipsRepos
	{
		GOODS,
		EQUIP
	}
}
