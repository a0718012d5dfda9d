/*
 * Builds the single module 0x1c (28) message: a header byte plus sub-id 1, with no payload.
 */
namespace Proto
{
	using System.IO;

	public class Module_28
	{
		public static MemoryStream write_28_1()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x1c);
			proto_util.writeUByte(stream, 1);
			return stream;
		}
	}
}
