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

    /// <summary>TeamMode's update codes (UPDATE_TEAM_APPLY_LIST, UPDATE_BE_INVITE) for the lists the apply and invite views show.</summary>
    public enum ControlType
    {
        TeamApplyList = 3,
        InviteList = 7
    }
}
