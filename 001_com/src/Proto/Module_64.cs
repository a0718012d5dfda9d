/*
 * Builds group-64 messages on new MemoryStreams, each opening with 64 and the sub number taken
 * from its name, then the arguments in declaration order.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class Module_64
{
    public Module_64 () 
	{
	}
	public static MemoryStream write_64_1 (byte layer)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)64);
		proto_util.writeUByte(stream,(byte)1);
		proto_util.writeUByte(stream,layer);
		return stream;
	}
	/// <summary>
	/// layer is written before result, both as ubytes. For example, layer 3 and result 0 give 64,
	/// 2, 3, 0.
	/// </summary>
	public static MemoryStream write_64_2 (byte layer,byte result)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)64);
		proto_util.writeUByte(stream,(byte)2);
		proto_util.writeUByte(stream,layer);
		proto_util.writeUByte(stream,result);
		return stream;
	}
	public static MemoryStream write_64_3 ()
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)64);
		proto_util.writeUByte(stream,(byte)3);
		return stream;
	}
	/// <summary>
	/// hp is written first as a ulong. The whole hplist is then passed to
	/// PChallengeGodPetHp.writeLoop, which decides how the list's count and entries are laid out.
	/// </summary>
	public static MemoryStream write_64_4 (ulong hp,List<PCustomDataType.PChallengeGodPetHp> hplist)
	{
		MemoryStream stream = new MemoryStream ();
		proto_util.writeUByte(stream,(byte)64);
		proto_util.writeUByte(stream,(byte)4);
		proto_util.writeULong(stream,hp);
		PCustomDataType.PChallengeGodPetHp.writeLoop(stream,hplist);
		return stream;
	}
}
}
