/*
 * Builds outgoing request packets for message module 8. Each static method creates a new
 * MemoryStream, writes the module byte 8 and then its own sub-id byte through proto_util, appends
 * its arguments in parameter order with fixed-width writers, and returns the stream without
 * rewinding it. The constants pack a module and sub-id into one number as module * 256 + sub-id,
 * the same pair the header bytes carry. The methods share no state, so they can be called in any
 * order and each call yields an independent stream.
 */
using XLua;
using System.IO;
using System.Collections.Generic;

namespace Proto {
//////////////////////////////////////proto_8_1//////////////////////////////////////////
public class Module_8  {
	/// <summary>Codes of the unlimited challenge's replies (8 * 256 + 64, + 67).</summary>
	public const int SDungeonUnlimitChallengeMsg_8_64 = 2112;
	public const int SDungeonUnlimitChallengeBuyTimeMsg_8_67 = 2115;
	/// <summary>
	/// Same packing, written as an expression: 8 * 256 + 56 gives 2104 and the next line gives
	/// 2105, matching the header bytes that write_8_56 and write_8_57 emit. Unlike the two codes
	/// above, these are uint.
	/// </summary>
	public const uint __8_56 = 8 * 256 + 56;
	public const uint __8_57 = 8 * 256 + 57;

	/// <summary>
	/// Header-only request: the stream holds just the bytes 8 and 1, so the sub-id alone tells the
	/// receiver what is asked. Every parameterless builder below has this same shape.
	/// </summary>
	public static MemoryStream write_8_1(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 1);
		return msReturn;
    }

	/// <summary>
	/// One uint follows the header. The receiver must read fields with the same widths and order,
	/// so changing writeUInt to another width here would shift every later byte of the packet.
	/// </summary>
	public static MemoryStream write_8_2(uint mapId){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 2);
		proto_util.writeUInt (msReturn, mapId);
		return msReturn;
    }

	public static MemoryStream write_8_3(uint sublayerid){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 3);
		proto_util.writeUInt (msReturn, sublayerid);
		return msReturn;
    }

	/// <summary>
	/// Fields go out as bool, uint, ushort, ushort in that order. transX and transY are unsigned
	/// 16-bit, so coordinates must lie between 0 and 65535 and negative values cannot be expressed.
	/// </summary>
	public static MemoryStream write_8_4(
		bool fixedPos, 
		uint map, 
		ushort transX, 
		ushort transY){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 4);
		proto_util.writeBool (msReturn, fixedPos);
		proto_util.writeUInt (msReturn, map);
		proto_util.writeUShort (msReturn, transX);
		proto_util.writeUShort (msReturn, transY);
		return msReturn;
    }

	public static MemoryStream write_8_6(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 6);
		return msReturn;
    }

	public static MemoryStream write_8_7(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 7);
		return msReturn;
    }

	public static MemoryStream write_8_9(uint mapid){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 9);
		proto_util.writeUInt (msReturn, mapid);
		return msReturn;
    }

	public static MemoryStream write_8_11(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 11);
		return msReturn;
    }

	public static MemoryStream write_8_12(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 12);
		return msReturn;
    }

	/// <summary>
	/// times and autoDestroy follow the uint map id. times is a byte, so counts run from 0 to 255,
	/// and swapping the two trailing writes would make the receiver read the bool as the count.
	/// </summary>
	public static MemoryStream write_8_15(
		uint mapid, 
		byte times, 
		bool autoDestroy){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 15);
		proto_util.writeUInt (msReturn, mapid);
		proto_util.writeUByte (msReturn, times);
		proto_util.writeBool (msReturn, autoDestroy);
		return msReturn;
    }

	/// <summary>
	/// multiple is written as one byte after the map id, unlike write_8_24, which sends a multiple
	/// with no map id at all.
	/// </summary>
	public static MemoryStream write_8_16(uint mapid, byte multiple){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 16);
		proto_util.writeUInt (msReturn, mapid);
		proto_util.writeUByte (msReturn, multiple);
		return msReturn;
    }

	public static MemoryStream write_8_19(uint cityid){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 19);
		proto_util.writeUInt (msReturn, cityid);
		return msReturn;
    }

	public static MemoryStream write_8_20(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 20);
		return msReturn;
    }

	public static MemoryStream write_8_21(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 21);
		return msReturn;
    }

	public static MemoryStream write_8_22(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 22);
		return msReturn;
    }

	public static MemoryStream write_8_23(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 23);
		return msReturn;
    }

	public static MemoryStream write_8_24(byte multiple){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 24);
		proto_util.writeUByte (msReturn, multiple);
		return msReturn;
    }

	public static MemoryStream write_8_25(uint mapid){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 25);
		proto_util.writeUInt (msReturn, mapid);
		return msReturn;
    }

	public static MemoryStream write_8_26(uint groupid, byte type){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 26);
		proto_util.writeUInt (msReturn, groupid);
		proto_util.writeUByte (msReturn, type);
		return msReturn;
    }

	public static MemoryStream write_8_27(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 27);
		return msReturn;
    }

	public static MemoryStream write_8_28(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 28);
		return msReturn;
    }

	public static MemoryStream write_8_29(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 29);
		return msReturn;
    }

	public static MemoryStream write_8_30(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 30);
		return msReturn;
    }

	public static MemoryStream write_8_31(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 31);
		return msReturn;
    }

	/// <summary>
	/// Both values are uint and are written gold first, then goodsId. Passing them in the wrong
	/// order still produces a valid-looking packet, since nothing here tells them apart.
	/// </summary>
	public static MemoryStream write_8_32(uint gold, uint goodsId){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 32);
		proto_util.writeUInt (msReturn, gold);
		proto_util.writeUInt (msReturn, goodsId);
		return msReturn;
    }

	public static MemoryStream write_8_33(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 33);
		return msReturn;
    }

	public static MemoryStream write_8_34(byte page){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 34);
		proto_util.writeUByte (msReturn, page);
		return msReturn;
    }

	/// <summary>
	/// The whole list goes to writeLoopULong, which decides how the count and the 64-bit ids are
	/// laid out. This method adds no check for an empty or null list.
	/// </summary>
	public static MemoryStream write_8_35(List<ulong> teammateIds){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 35);
		proto_util.writeLoopULong (msReturn, teammateIds);
		return msReturn;
    }

	public static MemoryStream write_8_41(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 41);
		return msReturn;
    }

	public static MemoryStream write_8_43(byte type){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 43);
		proto_util.writeUByte (msReturn, type);
		return msReturn;
    }

	public static MemoryStream write_8_44(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 44);
		return msReturn;
    }

	/// <summary>
	/// Unlike write_8_43 and write_8_63, whose type is a single byte, this type is sent as a
	/// four-byte uint.
	/// </summary>
	public static MemoryStream write_8_51(uint type){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 51);
		proto_util.writeUInt (msReturn, type);
		return msReturn;
    }

	/// <summary>
	/// Same layout as write_8_35, differing only in the sub-id 52, so the receiver tells the
	/// teammate and friend lists apart by that byte alone.
	/// </summary>
	public static MemoryStream write_8_52(List<ulong> friendIds){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 52);
		proto_util.writeLoopULong (msReturn, friendIds);
		return msReturn;
    }

	/// <summary>
	/// A single 64-bit id, the widest scalar field in this module, written with writeULong rather
	/// than the loop writer.
	/// </summary>
	public static MemoryStream write_8_54(ulong id){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 54);
		proto_util.writeULong (msReturn, id);
		return msReturn;
    }

	public static MemoryStream write_8_56(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 56);
		return msReturn;
    }

	public static MemoryStream write_8_57(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 57);
		return msReturn;
    }

	/// <summary>
	/// Like the id lists above, but with 32-bit elements written through writeLoopUInt.
	/// </summary>
	public static MemoryStream write_8_59(List<uint> list){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 59);
		proto_util.writeLoopUInt (msReturn, list);
		return msReturn;
    }

	public static MemoryStream write_8_62(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 62);
		return msReturn;
    }

	public static MemoryStream write_8_63(byte type){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 63);
		proto_util.writeUByte (msReturn, type);
		return msReturn;
    }

	/// <summary>
	/// Sub-ids 64 and 67 match the reply codes SDungeonUnlimitChallengeMsg_8_64 and
	/// SDungeonUnlimitChallengeBuyTimeMsg_8_67, so 8 * 256 + 64 = 2112 pairs this request's header
	/// with that code.
	/// </summary>
	public static MemoryStream write_8_64(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 64);
		return msReturn;
    }

	public static MemoryStream write_8_65(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 65);
		return msReturn;
    }

	/// <summary>
	/// type comes first as a byte, then lastTimestamp as a uint. The timestamp is sent unchanged,
	/// so the caller chooses its unit.
	/// </summary>
	public static MemoryStream write_8_66(byte type, uint lastTimestamp){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 66);
		proto_util.writeUByte (msReturn, type);
		proto_util.writeUInt (msReturn, lastTimestamp);
		return msReturn;
    }

	public static MemoryStream write_8_67(){
		MemoryStream msReturn = new MemoryStream ();
		proto_util.writeUByte (msReturn, 8);
		proto_util.writeUByte (msReturn, 67);
		return msReturn;
    }

}//class
}//namespace
