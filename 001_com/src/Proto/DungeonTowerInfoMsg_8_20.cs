/*
 * Decodes message 2068 as eight fixed-width fields: a uint, a ushort, two uints, a byte, a ushort,
 * a ulong, and a byte.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_20
	public class DungeonTowerInfoMsg_8_20:BaseProto{
		public uint mapid;
		public ushort floor;
		public uint maxid;
		public uint refinePoint;
		public byte resetTime;
		public ushort price;
		public ulong hp;
		public byte isBoxOpen;
		public static int getCode(){
			return 2068;
		}

		public DungeonTowerInfoMsg_8_20():base(){
		}


		/// <summary>
		/// The reads follow declaration order, and each one moves the stream forward, so changing
		/// the order of any line would corrupt every later field.
		/// </summary>
		public void read(MemoryStream msdata){
			mapid = proto_util.readUInt(msdata);
			floor = proto_util.readUShort(msdata);
			maxid = proto_util.readUInt(msdata);
			refinePoint = proto_util.readUInt(msdata);
			resetTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
			hp = proto_util.readULong(msdata);
			isBoxOpen = proto_util.readUByte(msdata);
		}

	}

}
