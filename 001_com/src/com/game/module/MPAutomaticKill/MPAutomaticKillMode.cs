/*
 * Holds this feature's state: whether the current map is the player's own copy, and the details of
 * the last invite received. Setting isMyCopyMap always raises UPDATE_ISMYCOPYMAP with the new
 * bool, even when the value is unchanged. MPAutomaticKillFight uses that event to show or hide its
 * add button.
 */
using com.game.module.test;
using Proto;

namespace Com.Game.Module.MPAutomaticKill
{
    class MPAutomaticKillMode : BaseMode<MPAutomaticKillMode>
    {
        public const int UPDATE_ISMYCOPYMAP = 1;
        private bool _isMyCopyMap;
        public bool BeInvite { get; set; }
        public ulong inviteId;
        public string inviteName;

        public bool isMyCopyMap
        {
            get { return _isMyCopyMap; }
            set
            {
                _isMyCopyMap = value;
                DataUpdateWithParam(UPDATE_ISMYCOPYMAP, value);
            }
        }

        public void OnInvite(DungeonHangInviteMsg_8_53 msg)
        {
            BeInvite = true;
            inviteId = msg.inviteId;
            inviteName = msg.inviteName;
        }
    }
}
