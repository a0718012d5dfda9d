/*
 * Byte trump choice contexts with implicit values, None 0, then OnCopy 1 through OnTeamCopy 17.
 */
namespace Com.Game.Module.Trump
{
	public enum TrumpChoiceType : byte
	{
		None,
		OnCopy,
		OnArena,
		OnAdvance,
		OnArenaDef,
		OnClimbTower,
		OnExploration,
		OnBoss,
		OnGuard,
		OnGuildBoss1,
		OnGuildBoss2,
		OnGuildBoss3,
		OnGuildBoss4,
		OnGuildBoss5,
		OnSummonBoss,
		OnFiveRefine,
		OnPvpDuel,
		OnTeamCopy
	}
}
