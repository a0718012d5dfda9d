/*
 * Model kinds with implicit values, Pet 0 through Load 6.
 */
namespace Com.Game.Module.Role
{
	public enum ModelType
	{
		Pet,
		Role,
		Monster,
		Npc,
		Trap,
		Teleport,
		Load
	}
}
