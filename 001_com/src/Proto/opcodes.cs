namespace Proto
{
	/// <summary>Message codes named by their module and command (M * 256 + S).</summary>
	public enum opcodes
	{
		DUNGEON_VIP_BOSS_INFO_8_65 = 2113
	}
}
