using com.game.module.test;

namespace com.game.module.login
{
    /// <summary>
    /// Login state: the chosen server, the account, and what the login reply (1_1) and the login
    /// config (1_30) tell about this session.
    /// </summary>
    public class LoginMode : BaseMode<LoginMode>
    {
        public readonly int UPDATE_SERVER = 1;
        public readonly int UPDATE_ACCOUNT = 2;

        public int serverId;
        public string serverName = string.Empty;
        public string userName = string.Empty;

        // The SDK session; empty in debug and for channels without one.
        public string Suid = string.Empty;
        public string VerifyToken = string.Empty;
        public string commonAuthKey = string.Empty;
        public string PayExtentInfo = string.Empty;

        // Where the ids of the servers this account has played on are asked for; empty: none.
        public string LoginedServerListUrl = string.Empty;

        public bool IsOpenLoginView;
        public bool PaymentOpened;
        public bool HeartCheck;
        public ushort ServerUpdateVersion;
        // Logins answered with success in this run.
        public int LogInNum;

        /// <summary>
        /// The account typed in test mode with its key: it stands in for the SDK session.
        /// </summary>
        public void SetCommonAuthInfo(string suid, int type, string key, string token)
        {
            Suid = suid;
            commonAuthKey = key;
            VerifyToken = token ?? string.Empty;
            DataUpdate(UPDATE_ACCOUNT);
        }

        /// <summary>
        /// A new try to log in forgets what the last login reply said.
        /// </summary>
        public void PrepareTestLogin()
        {
            PaymentOpened = false;
            HeartCheck = false;
        }

        /// <summary>Where a voice message is fetched: the sound server, the session's token and the message's key.</summary>
        public string GetSoundGetUrl(string soundUrl, string token, string key)
        {
            return string.Format("{0}?token={1}&sound_id={2}", soundUrl, System.Uri.EscapeDataString(token), System.Uri.EscapeDataString(key));
        }

        /// <summary>Where a voice message is uploaded: the channel and who may hear it (guild, team or the private partner).</summary>
        public string GetSoundPostUrl(string soundUrl, string token, byte chatType, uint guildId, uint teamId, string privateName)
        {
            return string.Format("{0}?token={1}&chat_type={2}&guild_id={3}&team_id={4}&private_name={5}", soundUrl, System.Uri.EscapeDataString(token),
                chatType, guildId, teamId, System.Uri.EscapeDataString(privateName ?? string.Empty));
        }
    }
}
