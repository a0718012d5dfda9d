/*
 * Builds outgoing messages as new MemoryStreams, with one static method per message kind and no
 * state shared between calls. Each method writes the byte 60, then the number that follows 60 in
 * its own name, then its parameters in the order they are declared, all through proto_util.
 * Nothing here rewinds, closes or keeps the stream, so the caller owns it from then on. Methods
 * without parameters produce a stream holding only those two leading values.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class Module_60
{
    /// <summary>
    /// The constructor is empty, and every method is static, so no instance is needed to build a
    /// message.
    /// </summary>
    public Module_60 () 
	{
	}
	public static MemoryStream write_60_1 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)1);
		return stream;
	}
	/// <summary>
	/// The list is passed whole to PTrumpSet.writeLoop after the two leading bytes. How an empty or
	/// null list is encoded is decided by writeLoop.
	/// </summary>
	public static MemoryStream write_60_3 (List<PCustomDataType.PTrumpSet> trumpList)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)3);
		PCustomDataType.PTrumpSet.writeLoop(stream,trumpList);
		return stream;
	}
	public static MemoryStream write_60_4 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)4);
		return stream;
	}
	public static MemoryStream write_60_5 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)5);
		return stream;
	}
	public static MemoryStream write_60_6 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)6);
		return stream;
	}
	public static MemoryStream write_60_7 (byte num)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)7);
		proto_util.writeUByte(stream,num);
		return stream;
	}
	public static MemoryStream write_60_8 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)8);
		return stream;
	}
	public static MemoryStream write_60_9 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)9);
		return stream;
	}
	/// <summary>
	/// roleId is written before the list, so the list's encoding starts only after the full ulong.
	/// Swapping these two writes would change the byte order of the message.
	/// </summary>
	public static MemoryStream write_60_10 (ulong roleId,List<PCustomDataType.PTrumpSet> trumpList)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)10);
		proto_util.writeULong(stream,roleId);
		PCustomDataType.PTrumpSet.writeLoop(stream,trumpList);
		return stream;
	}
	public static MemoryStream write_60_11 (byte result)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)11);
		proto_util.writeUByte(stream,result);
		return stream;
	}
	/// <summary>
	/// type is written before page, each as a single ubyte. For example, type 2 and page 1 give the
	/// sequence 60, 12, 2, 1.
	/// </summary>
	public static MemoryStream write_60_12 (byte type,byte page)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)12);
		proto_util.writeUByte(stream,type);
		proto_util.writeUByte(stream,page);
		return stream;
	}
	public static MemoryStream write_60_13 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)13);
		return stream;
	}
	public static MemoryStream write_60_14 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)60);
		proto_util.writeUByte(stream,(byte)14);
		return stream;
	}

}
}
