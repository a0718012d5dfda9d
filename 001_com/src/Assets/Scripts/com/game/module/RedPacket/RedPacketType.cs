namespace Assets.Scripts.com.game.module.RedPacket
{
	/// <summary>
	/// World is 1 and GuildChongzhi is 4, with each value following the one before.
	/// </summary>
	public enum RedPacketType : byte
	{
		World = 1,
		Guild,
		WorldChongzhi,
		GuildChongzhi,
		// The paid (diamond) envelopes under RedPacketRobView's names.
		DIAM = WorldChongzhi,
		GUILD_DIAM = GuildChongzhi
	}
}
