using System.IO;

namespace Proto
{
	/// <summary>
	/// The castle's gathering task (22531): the monster to gather from, how many so far and how many
	/// are needed, and the phases done (each opens its barrier), as RedTowerControl reads them.
	/// </summary>
	public class CastleTaskMsg_88_3 : BaseProto
	{
		public uint monId;
		public uint cur;
		public uint num;
		public byte phase;

		public static int getCode()
		{
			return 22531;
		}

		public void read(MemoryStream msdata)
		{
			monId = proto_util.readUInt(msdata);
			cur = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			phase = proto_util.readUByte(msdata);
		}
	}
}
