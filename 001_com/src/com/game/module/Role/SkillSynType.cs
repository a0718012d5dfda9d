/*
 * Skill sync kinds: Monster 1, Player 2, Pet 3, FOLLOW 7, Elf 9.
 */
namespace Com.Game.Module.Role
{
	public enum SkillSynType
	{
		Monster = 1,
		Player,
		Pet,
		FOLLOW = 7,
		Elf = 9
	}
}
