/*
 * Builds group-63 messages, each on a new MemoryStream that starts with 63 and the method's sub
 * number, followed by at most one argument. write_63_8 and write_63_9 share a body, as do
 * write_63_10 and write_63_11; in each pair only the sub number tells the messages apart.
 */
using System.IO;


namespace Proto
{
public class Module_63
{
    public Module_63 () 
	{
	}
	public static MemoryStream write_63_1 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)1);
		return stream;
	}
	/// <summary>
	/// isAutoBuy is the whole payload and goes through writeBool.
	/// </summary>
	public static MemoryStream write_63_2 (bool isAutoBuy)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)2);
		proto_util.writeBool(stream,isAutoBuy);
		return stream;
	}
	public static MemoryStream write_63_3 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)3);
		return stream;
	}
	public static MemoryStream write_63_4 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)4);
		return stream;
	}
	/// <summary>
	/// pos is one ubyte, written right after the sub number.
	/// </summary>
	public static MemoryStream write_63_5 (byte pos)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)5);
		proto_util.writeUByte(stream,pos);
		return stream;
	}
	public static MemoryStream write_63_8 (byte lvl)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)8);
		proto_util.writeUByte(stream,lvl);
		return stream;
	}
	public static MemoryStream write_63_9 (byte lvl)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)9);
		proto_util.writeUByte(stream,lvl);
		return stream;
	}
	/// <summary>
	/// id is a uint, so unlike the byte arguments of write_63_5 to write_63_9 it goes through
	/// writeUInt. For example, id 7 gives 63, 10, then 7 in writeUInt's form.
	/// </summary>
	public static MemoryStream write_63_10 (uint id)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)10);
		proto_util.writeUInt(stream,id);
		return stream;
	}
	public static MemoryStream write_63_11 (uint id)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)63);
		proto_util.writeUByte(stream,(byte)11);
		proto_util.writeUInt(stream,id);
		return stream;
	}
}
}
