/*
 * Builds group-61 messages the same way as the other Module classes. Each static method starts a
 * new MemoryStream, writes 61 and its own sub number, then appends its parameters in declaration
 * order. The parameter type picks the proto_util call: byte uses writeUByte, ushort writeUShort,
 * ulong writeULong, bool writeBool and string writeString. The stream is handed back as written,
 * with no rewind, and no state is kept between calls.
 */
using System.IO;


namespace Proto
{
public class Module_61
{
    /// <summary>
    /// Empty constructor; all the methods are static and need no instance.
    /// </summary>
    public Module_61 () 
	{
	}
	public static MemoryStream write_61_1 (ulong roleId)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)1);
		proto_util.writeULong(stream,roleId);
		return stream;
	}
	/// <summary>
	/// type goes in as a ubyte, then isForce through writeBool; the byte form of the bool is left
	/// to proto_util.
	/// </summary>
	public static MemoryStream write_61_2 (byte type,bool isForce)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)2);
		proto_util.writeUByte(stream,type);
		proto_util.writeBool(stream,isForce);
		return stream;
	}
	/// <summary>
	/// Three fields in a fixed order: type, roleId, isAgree. With type 1, roleId 5 and isAgree
	/// true, this writes 61, 3, then 1, then 5 as a ulong, then true through writeBool. Reordering
	/// the writes changes the layout of every such message.
	/// </summary>
	public static MemoryStream write_61_3 (byte type,ulong roleId,bool isAgree)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)3);
		proto_util.writeUByte(stream,type);
		proto_util.writeULong(stream,roleId);
		proto_util.writeBool(stream,isAgree);
		return stream;
	}
	public static MemoryStream write_61_6 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)6);
		return stream;
	}
	/// <summary>
	/// roomId is a ushort and is written before type, so the width writeUShort uses decides where
	/// type begins in the message.
	/// </summary>
	public static MemoryStream write_61_7 (ushort roomId,byte type)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)7);
		proto_util.writeUShort(stream,roomId);
		proto_util.writeUByte(stream,type);
		return stream;
	}
	public static MemoryStream write_61_9 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)9);
		return stream;
	}
	/// <summary>
	/// A single ubyte payload. write_61_32 has the same shape and differs from this method only in
	/// its sub number.
	/// </summary>
	public static MemoryStream write_61_10 (byte type)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)10);
		proto_util.writeUByte(stream,type);
		return stream;
	}
	public static MemoryStream write_61_11 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)11);
		return stream;
	}
	public static MemoryStream write_61_13 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)13);
		return stream;
	}
	public static MemoryStream write_61_14 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)14);
		return stream;
	}
	/// <summary>
	/// The body matches write_61_1 except for the sub number 15, so the two messages differ only in
	/// their second value.
	/// </summary>
	public static MemoryStream write_61_15 (ulong roleId)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)15);
		proto_util.writeULong(stream,roleId);
		return stream;
	}
	public static MemoryStream write_61_16 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)16);
		return stream;
	}
	public static MemoryStream write_61_17 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)17);
		return stream;
	}
	public static MemoryStream write_61_18 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)18);
		return stream;
	}
	public static MemoryStream write_61_31 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)31);
		return stream;
	}
	public static MemoryStream write_61_32 (byte type)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)32);
		proto_util.writeUByte(stream,type);
		return stream;
	}
	public static MemoryStream write_61_36 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)36);
		return stream;
	}
	public static MemoryStream write_61_41 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)41);
		return stream;
	}
	/// <summary>
	/// isAgree is the only payload and is written with writeBool, as in the last field of
	/// write_61_3.
	/// </summary>
	public static MemoryStream write_61_43 (bool isAgree)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)43);
		proto_util.writeBool(stream,isAgree);
		return stream;
	}
	public static MemoryStream write_61_45 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)45);
		return stream;
	}
	/// <summary>
	/// num is written as a ushort before the string. How writeString marks the string's length or
	/// end, and what it does with null, is up to proto_util.
	/// </summary>
	public static MemoryStream write_61_46 (ushort num,string words)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)61);
		proto_util.writeUByte(stream,(byte)46);
		proto_util.writeUShort(stream,num);
		proto_util.writeString(stream,words);
		return stream;
	}

}
}
