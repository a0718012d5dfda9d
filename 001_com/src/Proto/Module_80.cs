/*
 * Builds outgoing request packets for message module 80. Each method starts a fresh MemoryStream
 * with the bytes 80 and its sub-id, appends any byte arguments in parameter order, and returns the
 * stream without rewinding it.
 */
using XLua;
using System.IO;

namespace Proto {
//////////////////////////////////////proto_80_1//////////////////////////////////////////
public class Module_80  {
	public static MemoryStream write_80_1(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 80);
		proto_util.writeUByte (msReturn, 1);
		return msReturn;
    }

	/// <summary>
	/// id is written before type, and both are single bytes, so each ranges from 0 to 255.
	/// </summary>
	public static MemoryStream write_80_2(byte id, byte type){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 80);
		proto_util.writeUByte (msReturn, 2);
		proto_util.writeUByte (msReturn, id);
		proto_util.writeUByte (msReturn, type);
		return msReturn;
    }

	public static MemoryStream write_80_3(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 80);
		proto_util.writeUByte (msReturn, 3);
		return msReturn;
    }

	/// <summary>
	/// Carries only the id byte of write_80_2, without a type.
	/// </summary>
	public static MemoryStream write_80_5(byte id){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 80);
		proto_util.writeUByte (msReturn, 5);
		proto_util.writeUByte (msReturn, id);
		return msReturn;
    }

	public static MemoryStream write_80_13(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 80);
		proto_util.writeUByte (msReturn, 13);
		return msReturn;
    }

}//class
}//namespace
