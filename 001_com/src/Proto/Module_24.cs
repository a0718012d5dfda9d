/*
 * Builds module 0x18 (24) messages whose payloads are uint ids: sub-id 1 sends two uint ids and a
 * byte position, and sub-id 2 sends a single uint id.
 */
namespace Proto
{
	using System.IO;

	public class Module_24
	{
		public static MemoryStream write_24_1(uint petId, uint equipId, byte pos)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x18);
			proto_util.writeUByte(stream, 1);
			proto_util.writeUInt(stream, petId);
			proto_util.writeUInt(stream, equipId);
			// pos is written last, after both ids, as a single byte.
			proto_util.writeUByte(stream, pos);
			return stream;
		}

		public static MemoryStream write_24_2(uint id)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 0x18);
			proto_util.writeUByte(stream, 2);
			proto_util.writeUInt(stream, id);
			return stream;
		}
	}
}
