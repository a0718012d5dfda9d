/*
 * Builds module 20 messages; unlike its neighbours, the header here is written as decimal 20
 * rather than hex. Each method writes the header, a sub-id, then its arguments in parameter order.
 */
namespace Proto
{
	using System.IO;

	public class Module_20
	{
		public static MemoryStream write_20_1(ushort type, byte page, bool isNormal)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 20);
			proto_util.writeUByte(stream, 1);
			proto_util.writeUShort(stream, type);
			proto_util.writeUByte(stream, page);
			// The bool comes last, after the page byte, closing the ushort, byte, bool payload of
			// sub-id 1.
			proto_util.writeBool(stream, isNormal);
			return stream;
		}

		public static MemoryStream write_20_2()
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 20);
			proto_util.writeUByte(stream, 2);
			return stream;
		}

		public static MemoryStream write_20_4(uint rankType)
		{
			MemoryStream stream = new MemoryStream();
			proto_util.writeUByte(stream, 20);
			proto_util.writeUByte(stream, 4);
			// rankType is a uint, so this payload is wider than the ushort type field of sub-id 1.
			proto_util.writeUInt(stream, rankType);
			return stream;
		}
	}
}
