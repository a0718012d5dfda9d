/*
 * Builds module 0x19 (25) messages. Sub-ids 0 through 3 carry only the two header bytes, and
 * sub-id 4 adds a one-byte index. Each call returns a new stream, so callers hold separate
 * buffers.
 */
namespace Proto
{
	using System.IO;

	public class Module_25
	{
		public static MemoryStream write_25_0()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x19);
			// Sub-id numbering in this class starts at 0, not 1.
			proto_util.writeUByte(stream, 0);
			return stream;
		}

		public static MemoryStream write_25_1()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x19);
			proto_util.writeUByte(stream, 1);
			return stream;
		}

		public static MemoryStream write_25_2()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x19);
			proto_util.writeUByte(stream, 2);
			return stream;
		}

		public static MemoryStream write_25_3()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x19);
			proto_util.writeUByte(stream, 3);
			return stream;
		}

		public static MemoryStream write_25_4(byte index)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x19);
			proto_util.writeUByte(stream, 4);
			// index is the only payload field in this module and is limited to 0–255 by its byte
			// type.
			proto_util.writeUByte(stream, index);
			return stream;
		}
	}
}
