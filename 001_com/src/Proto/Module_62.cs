/*
 * Builds the three group-62 messages on new MemoryStreams, each starting with 62 and its sub
 * number. Only write_62_1 adds a payload, type as a ubyte followed by id as a uint.
 */
using System.IO;


namespace Proto
{
public class Module_62
{
    public Module_62 () 
	{
	}
	public static MemoryStream write_62_1 (byte type,uint id)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)62);
		proto_util.writeUByte(stream,(byte)1);
		proto_util.writeUByte(stream,type);
		proto_util.writeUInt(stream,id);
		return stream;
	}
	public static MemoryStream write_62_2 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)62);
		proto_util.writeUByte(stream,(byte)2);
		return stream;
	}
	public static MemoryStream write_62_3 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)62);
		proto_util.writeUByte(stream,(byte)3);
		return stream;
	}

}
}
