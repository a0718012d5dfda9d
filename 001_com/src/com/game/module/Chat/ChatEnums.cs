namespace Com.Game.Module.Chat
{
	/// <summary>
	/// NONE is 0, and the input types are 1 to 3.
	/// </summary>
	public enum ChatInputType
	{
		NONE = 0,
		INPUT_TYPE_TEXT,
		INPUT_TYPE_SOUND,
		INPUT_TYPE_LABA
	}

	/// <summary>
	/// Byte-backed: mainView is 0 and guildWar is 1.
	/// </summary>
	public enum ChatSmallViewType : byte
	{
		mainView = 0,
		guildWar,
		// The main view's own small chat by the name the main view uses.
		Normal = mainView
	}

	/// <summary>
	/// Every value is explicit and they are not in order: LaBa is 5 but is listed after SiLiao,
	/// which is 7. Value 6 is unused, and the gap from 14 to 20 sits before RedPacketReplay at 21.
	/// </summary>
	public enum ChatType : byte
	{
		World = 1,
		TeamSiLiao = 2,
		Guild = 3,
		Team = 4,
		SiLiao = 7,
		LaBa = 5,
		System = 8,
		GoddessChat = 9,
		Other1 = 10,
		Other2 = 11,
		Other3 = 12,
		Other4 = 13,
		RedPacketReplay = 21,
		// Channels the server sends under values no file names: guild broadcasts and national-war chat.
		GuildBrocast = 6,
		GuildNationWar = 14,
		// The names the share and show buttons use for the same channels.
		CHANNEL_WORLD = World,
		CHANNEL_GUILD = Guild,
		CHAT_TYPE_GLOBAL = World,
		CHAT_TYPE_TEAM = Team
	}

	/// <summary>
	/// DEFAULT is 0, followed by RECEIVE at 1 and REJECT at 2.
	/// </summary>
	public enum ReceiveState
	{
		DEFAULT = 0,
		RECEIVE,
		REJECT
	}
}
