/*
 * Builds module 0x16 (22) messages that carry no payload: each of the four methods writes only the
 * header byte and its sub-id. The sub-ids present are 1, 3, 4 and 7, not a contiguous run.
 */
namespace Proto
{
	using System.IO;

	public class Module_22
	{
		public static MemoryStream write_22_1()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x16);
			proto_util.writeUByte(stream, 1);
			return stream;
		}

		public static MemoryStream write_22_3()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x16);
			proto_util.writeUByte(stream, 3);
			return stream;
		}

		public static MemoryStream write_22_4()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x16);
			proto_util.writeUByte(stream, 4);
			return stream;
		}

		public static MemoryStream write_22_7()
		{
			MemoryStream stream = new MemoryStream();
			// Sub-id 7 follows 4, with no method in this class for 5 or 6.
			proto_util.writeUByte(stream, 0x16);
			proto_util.writeUByte(stream, 7);
			return stream;
		}
	}
}
