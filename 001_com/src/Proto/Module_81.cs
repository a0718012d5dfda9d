/*
 * Builds outgoing request packets for message module 81, whose requests mostly pair a byte named
 * repos with a uint id. Each method opens a new MemoryStream, writes 81 and its sub-id, then
 * writes its arguments in parameter order at fixed widths and returns the stream without rewinding
 * it. No state is shared between calls.
 */
using XLua;
using System.IO;
using System.Collections.Generic;

namespace Proto {
//////////////////////////////////////proto_81_1//////////////////////////////////////////
public class Module_81  {
	public static MemoryStream write_81_1(byte repos){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 1);
		proto_util.writeUByte (msReturn, repos);
		return msReturn;
    }

	/// <summary>
	/// Layout is byte, uint, byte, ushort: the source repos and id, then the target repos and a
	/// 16-bit pos, so pos is limited to 0 to 65535.
	/// </summary>
	public static MemoryStream write_81_3(byte fromRepos, uint id, byte toRepos, ushort pos){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 3);
		proto_util.writeUByte (msReturn, fromRepos);
		proto_util.writeUInt (msReturn, id);
		proto_util.writeUByte (msReturn, toRepos);
		proto_util.writeUShort (msReturn, pos);
		return msReturn;
    }

	/// <summary>
	/// Two repos and id pairs, written A before B. write_81_14 uses exactly the same layout, so
	/// only the sub-id 4 or 14 distinguishes the two requests.
	/// </summary>
	public static MemoryStream write_81_4(byte reposA, uint ida, byte reposB, uint idb){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 4);
		proto_util.writeUByte (msReturn, reposA);
		proto_util.writeUInt (msReturn, ida);
		proto_util.writeUByte (msReturn, reposB);
		proto_util.writeUInt (msReturn, idb);
		return msReturn;
    }

	/// <summary>
	/// autoEat is a byte here rather than a bool, and write_81_11 sends the same byte on its own.
	/// </summary>
	public static MemoryStream write_81_5(byte repos, uint id, byte autoEat){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 5);
		proto_util.writeUByte (msReturn, repos);
		proto_util.writeUInt (msReturn, id);
		proto_util.writeUByte (msReturn, autoEat);
		return msReturn;
    }

	public static MemoryStream write_81_6(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 6);
		return msReturn;
    }

	public static MemoryStream write_81_7(uint soulId){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 7);
		proto_util.writeUInt (msReturn, soulId);
		return msReturn;
    }

	public static MemoryStream write_81_11(byte autoEat){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 11);
		proto_util.writeUByte (msReturn, autoEat);
		return msReturn;
    }

	public static MemoryStream write_81_12(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 12);
		return msReturn;
    }

	public static MemoryStream write_81_14(byte reposA, uint ida, byte reposB, uint idb){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 14);
		proto_util.writeUByte (msReturn, reposA);
		proto_util.writeUInt (msReturn, ida);
		proto_util.writeUByte (msReturn, reposB);
		proto_util.writeUInt (msReturn, idb);
		return msReturn;
    }

	/// <summary>
	/// After the repos and id, the list goes to writeLoopUInt, which decides how its length and
	/// elements are encoded. No check for an empty or null list is made here.
	/// </summary>
	public static MemoryStream write_81_15(byte repos, uint id, List<uint> list){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 15);
		proto_util.writeUByte (msReturn, repos);
		proto_util.writeUInt (msReturn, id);
		proto_util.writeLoopUInt (msReturn, list);
		return msReturn;
    }

	/// <summary>
	/// Same repos and id prefix as write_81_15, but with no list following.
	/// </summary>
	public static MemoryStream write_81_16(byte repos, uint id){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 81);
		proto_util.writeUByte (msReturn, 16);
		proto_util.writeUByte (msReturn, repos);
		proto_util.writeUInt (msReturn, id);
		return msReturn;
    }

}//class
}//namespace
