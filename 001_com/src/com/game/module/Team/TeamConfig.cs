namespace com.game.module.Team
{
    public class TeamConfig
    {
        /// <summary>A member's place in the team (PTeamMember.pos): 1 is the leader.</summary>
        public enum TEAM_POSITION : byte
        {
            LEADER = 1
        }
    }
}
