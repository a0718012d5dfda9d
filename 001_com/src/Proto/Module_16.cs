/*
 * Builds two module 0x10 (16) messages as fresh MemoryStreams: a header byte, then a sub-id byte,
 * then any ushort arguments.
 */
namespace Proto
{
	using System.IO;

	public class Module_16
	{
		public static MemoryStream write_16_1()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x10);
			proto_util.writeUByte(stream, 1);
			return stream;
		}

		public static MemoryStream write_16_2(ushort id, ushort num)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x10);
			proto_util.writeUByte(stream, 2);
			// id is written before num, so a reader must take them in that order.
			proto_util.writeUShort(stream, id);
			proto_util.writeUShort(stream, num);
			return stream;
		}
	}
}
