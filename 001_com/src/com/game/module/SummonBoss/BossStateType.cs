/*
 * Summon boss states numbered from 1: Guessing, Killing, Over.
 */
namespace Com.Game.Module.SummonBoss
{
	public enum BossStateType
	{
		Guessing = 1,
		Killing,
		Over
	}
}
