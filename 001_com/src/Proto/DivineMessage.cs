/*
 * Decodes server messages for a draw feature and a gold-roulette feature. Each class holds the
 * decoded values as public fields and creates its lists in the constructor. Its static getCode
 * returns the numeric message id, and its read method fills the fields by consuming the
 * MemoryStream strictly in field order. Scalars come from proto_util readers and lists come from
 * each element type's readLoop helper. No read seeks or skips, so the stream must already be
 * positioned at the start of the message body.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/*
	Code 20226
	Seq 79_2
	Name DivineDivineMsg
	cs		S->C:DivineDivineMsg_79_2		神算抽卡
	java	S->C:DivineDivineMsg_79_2		神算抽卡
	 */
	public class DivineDivineMsg_79_2 : BaseProto
	{
		/// <summary>
		/// The status is read first and is a ushort (0 to 65535); read does not branch on it, so
		/// both lists are decoded whatever its value.
		/// </summary>
		public ushort code;
		public List<PCustomDataType.PDivineItem> reward;
		public List<PCustomDataType.PGoodsSimple> grandReward;
		/// <summary>
		/// The lists are allocated here so read can hand them straight to readLoop, and so a caller
		/// that never calls read still sees empty lists rather than null.
		/// </summary>
		public DivineDivineMsg_79_2() {
			reward = new List<PCustomDataType.PDivineItem>();
			grandReward = new List<PCustomDataType.PGoodsSimple>();
		}
		public static int getCode() { return 20226;}

		/// <summary>
		/// The order is the wire layout: status, then the reward entries, then the grandReward
		/// entries. Swapping the two readLoop calls would parse each list's bytes with the wrong
		/// element type.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			PCustomDataType.PDivineItem.readLoop(msdata, reward);
			PCustomDataType.PGoodsSimple.readLoop(msdata, grandReward);
		}
	}
	/*
	Code 20230
	Seq 79_6
	Name DivineDrawGoldRouletteMsg
	cs		S->C:DivineDrawGoldRouletteMsg_79_6		点金结果
	java	S->C:DivineDrawGoldRouletteMsg_79_6		点金结果
	 */
	public class DivineDrawGoldRouletteMsg_79_6 : BaseProto
	{
		public ushort code;
		public uint id;
		/// <summary>
		/// n and nextCritTimes are single bytes (0 to 255), while the counters around them are
		/// ushort (0 to 65535).
		/// </summary>
		public byte n;
		public ushort freeTimes;
		public ushort firstTimes;
		public ushort times;
		public uint multi;
		public uint pool;
		public List<PCustomDataType.PGoodsSimple> reward;
		public List<PCustomDataType.PGoodsSimple> grandReward;
		public List<PCustomDataType.PGoodsSimple> blessReward;
		public List<PCustomDataType.PGoldRouletteLog> lastWinner;
		public List<PCustomDataType.PGoldRouletteLog> logList;
		public ushort curFirstTimes;
		public ushort curTimes;
		public byte nextCritTimes;
		public DivineDrawGoldRouletteMsg_79_6() {
			reward = new List<PCustomDataType.PGoodsSimple>();
			grandReward = new List<PCustomDataType.PGoodsSimple>();
			blessReward = new List<PCustomDataType.PGoodsSimple>();
			lastWinner = new List<PCustomDataType.PGoldRouletteLog>();
			logList = new List<PCustomDataType.PGoldRouletteLog>();
		}
		public static int getCode() { return 20230;}

		/// <summary>
		/// Eight scalars are read first, then five lists, then three trailing scalars.
		/// curFirstTimes, curTimes and nextCritTimes land correctly only if every list before them
		/// consumed exactly its own bytes, so a change to any element type's readLoop shifts them.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			n = proto_util.readUByte(msdata);
			freeTimes = proto_util.readUShort(msdata);
			firstTimes = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
			multi = proto_util.readUInt(msdata);
			pool = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
			PCustomDataType.PGoodsSimple.readLoop(msdata, grandReward);
			PCustomDataType.PGoodsSimple.readLoop(msdata, blessReward);
			PCustomDataType.PGoldRouletteLog.readLoop(msdata, lastWinner);
			PCustomDataType.PGoldRouletteLog.readLoop(msdata, logList);
			curFirstTimes = proto_util.readUShort(msdata);
			curTimes = proto_util.readUShort(msdata);
			nextCritTimes = proto_util.readUByte(msdata);
		}
	}
	/*
	Code 20229
	Seq 79_5
	Name DivineGoldRouletteInfoMsg
	cs		S->C:DivineGoldRouletteInfoMsg_79_5		点金信息
	java	S->C:DivineGoldRouletteInfoMsg_79_5		点金信息
	 */
	public class DivineGoldRouletteInfoMsg_79_5 : BaseProto
	{
		/// <summary>
		/// The whole body is one list, with no leading status field, unlike the result messages in
		/// this file.
		/// </summary>
		public List<PCustomDataType.PGoldRoulette> list;
		public DivineGoldRouletteInfoMsg_79_5() {
			list = new List<PCustomDataType.PGoldRoulette>();
		}
		public static int getCode() { return 20229;}

		/// <summary>
		/// Nothing follows the list, so the reply carries no count or status outside what readLoop
		/// itself consumes.
		/// </summary>
		public void read(MemoryStream msdata){
			PCustomDataType.PGoldRoulette.readLoop(msdata, list);
		}
	}
	/*
	Code 20231
	Seq 79_7
	Name DivineGoldRouletteTimesMsg
	cs		S->C:DivineGoldRouletteTimesMsg_79_7		点金次数信息
	java	S->C:DivineGoldRouletteTimesMsg_79_7		点金次数信息
	 */
	public class DivineGoldRouletteTimesMsg_79_7 : BaseProto
	{
		public List<PCustomDataType.PGoldRouletteTimes> list;
		public DivineGoldRouletteTimesMsg_79_7() {
			list = new List<PCustomDataType.PGoldRouletteTimes>();
		}
		public static int getCode() { return 20231;}

		/// <summary>
		/// This has the same single-list shape as the message above, but it uses a different
		/// element type, so the two bodies are not interchangeable.
		/// </summary>
		public void read(MemoryStream msdata){
			PCustomDataType.PGoldRouletteTimes.readLoop(msdata, list);
		}
	}
	/*
	Code 20225
	Seq 79_1
	Name DivineInfoMsg
	cs		S->C:DivineInfoMsg_79_1		神算道具信息
	java	S->C:DivineInfoMsg_79_1		神算道具信息
	 */
	public class DivineInfoMsg_79_1 : BaseProto
	{
		/// <summary>
		/// This is read as an unsigned 32-bit value, from 0 to 4294967295.
		/// </summary>
		public uint bonousPool;
		public List<PCustomDataType.PDivineItem> itemList;
		public List<PCustomDataType.PDivineLog> lastWinner;
		public List<PCustomDataType.PDivineLog> logList;
		public ushort refreshCount;
		public DivineInfoMsg_79_1() {
			itemList = new List<PCustomDataType.PDivineItem>();
			lastWinner = new List<PCustomDataType.PDivineLog>();
			logList = new List<PCustomDataType.PDivineLog>();
		}
		public static int getCode() { return 20225;}

		/// <summary>
		/// Unlike the result messages here, this starts directly with the pool value rather than a
		/// status, and it ends with refreshCount after three lists.
		/// </summary>
		public void read(MemoryStream msdata){
			bonousPool = proto_util.readUInt(msdata);
			PCustomDataType.PDivineItem.readLoop(msdata, itemList);
			PCustomDataType.PDivineLog.readLoop(msdata, lastWinner);
			PCustomDataType.PDivineLog.readLoop(msdata, logList);
			refreshCount = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 20227
	Seq 79_3
	Name DivineRefreshMsg
	cs		S->C:DivineRefreshMsg_79_3		神算刷新
	java	S->C:DivineRefreshMsg_79_3		神算刷新
	 */
	public class DivineRefreshMsg_79_3 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PDivineItem> itemList;
		/// <summary>
		/// refreshCount comes after the item list on the wire, so it is only right if the list was
		/// read exactly.
		/// </summary>
		public ushort refreshCount;
		public DivineRefreshMsg_79_3() {
			itemList = new List<PCustomDataType.PDivineItem>();
		}
		public static int getCode() { return 20227;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			PCustomDataType.PDivineItem.readLoop(msdata, itemList);
			refreshCount = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 20228
	Seq 79_4
	Name DivineResetMsg
	cs		S->C:DivineResetMsg_79_4		神算重置
	java	S->C:DivineResetMsg_79_4		神算重置
	 */
	public class DivineResetMsg_79_4 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PDivineItem> itemList;
		public DivineResetMsg_79_4() {
			itemList = new List<PCustomDataType.PDivineItem>();
		}
		public static int getCode() { return 20228;}

		/// <summary>
		/// This is a status followed by the item list. There is no trailing refreshCount, unlike
		/// the refresh message that shares the same item element type.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			PCustomDataType.PDivineItem.readLoop(msdata, itemList);
		}
	}
}
