/*
 * Skill states with implicit values: Learn 0, Upgrade 1, Change 2, Max 3.
 */
namespace Com.Game.Module.Role
{
	public enum SkillState
	{
		Learn,
		Upgrade,
		Change,
		Max
	}
}
