/*
 * Builds module 0x1b (27) messages with sub-ids 0, 1 and 2. Only sub-id 1 carries a payload: a
 * single takeid byte written after the header.
 */
namespace Proto
{
	using System.IO;

	public class Module_27
	{
		public static MemoryStream write_27_0()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x1b);
			proto_util.writeUByte(stream, 0);
			return stream;
		}

		public static MemoryStream write_27_1(byte takeid)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x1b);
			proto_util.writeUByte(stream, 1);
			// takeid is limited to the range 0–255 by its byte type.
			proto_util.writeUByte(stream, takeid);
			return stream;
		}

		public static MemoryStream write_27_2()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x1b);
			proto_util.writeUByte(stream, 2);
			return stream;
		}
	}
}
