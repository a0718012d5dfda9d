namespace Com.Game.Module.Arena
{
    /// <summary>The player's arena standing and the outcome of the last challenge.</summary>
    public class ArenaVo
    {
        public uint rank;
        public uint bestRank;
        /// <summary>A ChallengeResult value: 0 won, 1 lost.</summary>
        public byte challengeResult;
        public uint awardArenaCoin;
        public uint reward;
    }
}
