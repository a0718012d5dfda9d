/*
 * Soul repositories with explicit values: bag 0, role 1, all 99, locked 100, Eat 120.
 */
namespace Com.Game.Module.Soul
{
	public enum SoulRepos
	{
		bag = 0,
		role = 1,
		all = 99,
		locked = 100,
		Eat = 120
	}
}
