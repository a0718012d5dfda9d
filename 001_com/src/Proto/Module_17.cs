/*
 * Builds module 0x11 (17) messages: each method writes the header byte 0x11, then its own sub-id
 * (1 or 2), then its ushort arguments.
 */
namespace Proto
{
	using System.IO;

	public class Module_17
	{
		public static MemoryStream write_17_1(ushort type)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x11);
			proto_util.writeUByte(stream, 1);
			proto_util.writeUShort(stream, type);
			return stream;
		}

		public static MemoryStream write_17_2(ushort id, ushort num)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x11);
			proto_util.writeUByte(stream, 2);
			// Field order is id then num, so a reader must decode them in that order.
			proto_util.writeUShort(stream, id);
			proto_util.writeUShort(stream, num);
			return stream;
		}
	}
}
