/*
 * Byte red packet sub-views numbered from 1: world 1, guild 2, record 3.
 */
namespace Assets.Scripts.com.game.module.RedPacket
{
	public enum RedPacketSubViewType : byte
	{
		world = 1,
		guild,
		record
	}
}
