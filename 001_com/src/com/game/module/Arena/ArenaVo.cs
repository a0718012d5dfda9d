namespace Com.Game.Module.Arena
{
	/// <summary>
	/// The player's own arena standing, as the damage-info result view shows it.
	/// </summary>
	public class ArenaVo
	{
		public uint rank;

		public uint bestRank;

		public uint awardArenaCoin;

		public uint reward;

		public ChallengeResult challengeResult;
	}
}
