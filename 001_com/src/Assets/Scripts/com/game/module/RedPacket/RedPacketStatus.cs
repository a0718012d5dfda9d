/*
 * Byte red packet statuses: CanGet 1, HadGet 2, NoLeft 3, DateOut 4.
 */
namespace Assets.Scripts.com.game.module.RedPacket
{
	public enum RedPacketStatus : byte
	{
		CanGet = 1,
		HadGet,
		NoLeft,
		DateOut
	}
}
