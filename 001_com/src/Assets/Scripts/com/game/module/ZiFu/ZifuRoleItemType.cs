/*
 * ZiFu role item kinds: none 0, attack 1, defenseLog 2, attackLog 3.
 */
namespace Assets.Scripts.com.game.module.ZiFu
{
	public enum ZifuRoleItemType
	{
		none,
		attack,
		defenseLog,
		attackLog
	}
}
