/*
 * Four CD kinds with implicit values, Normal 0 through ActOver 3.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
	public enum CDType
	{
		Normal,
		DIE,
		QUIT,
		ActOver
	}
}
