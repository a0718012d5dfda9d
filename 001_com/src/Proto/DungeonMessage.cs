/*
 * Decodes server replies for several dungeon features into plain field holders. Each class pairs a
 * static getCode id with a read method that consumes the MemoryStream in declaration order. It
 * uses proto_util's scalar readers and each element type's readLoop helper, and it creates list
 * fields in the constructor, so they are non-null after construction. Many of the replies start
 * with a ushort status. The guild-defend enter reply is the one class here that first checks the
 * stream with proto_util.IsChecksumValid and stops early when that check fails.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/*
	Code 2067
	Seq 8_19
	Name DungeonActivateCityMsg
	cs		S->C:DungeonActivateCityMsg_8_19		开启城市外面副本信息返回
	java	S->C:DungeonActivateCityMsg_8_19		开启城市外面副本信息返回
	 */
	public class DungeonActivateCityMsg_8_19 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// The city id is a uint read straight after the status.
		/// </summary>
		public uint cityid;
		public DungeonActivateCityMsg_8_19() {
		}
		public static int getCode() { return 2067;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			cityid = proto_util.readUInt(msdata);
		}
	}
	/*
	Code 2076
	Seq 8_28
	Name DungeonAllstarsInfoMsg
	cs		S->C:DungeonAllstarsInfoMsg_8_28		群星普通副本信息返回
	java	S->C:DungeonAllstarsInfoMsg_8_28		群星普通副本信息返回
	 */
	public class DungeonAllstarsInfoMsg_8_28 : BaseProto
	{
		public List<PCustomDataType.PAllstarInfo> info;
		public DungeonAllstarsInfoMsg_8_28() {
			info = new List<PCustomDataType.PAllstarInfo>();
		}
		public static int getCode() { return 2076;}

		public void read(MemoryStream msdata){
			// The body is just this list, with no status field in front of it.
			PCustomDataType.PAllstarInfo.readLoop(msdata, info);
		}
	}
	/*
	Code 2111
	Seq 8_63
	Name DungeonBuyEnterCountMsg
	cs		S->C:DungeonBuyEnterCountMsg_8_63		进入次数购买结果返回
	java	S->C:DungeonBuyEnterCountMsg_8_63		进入次数购买结果返回
	 */
	public class DungeonBuyEnterCountMsg_8_63 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// type is a single byte (0 to 255), and remain and buy are ushort values read after it in
		/// that order.
		/// </summary>
		public byte type;
		public ushort remain;
		public ushort buy;
		public DungeonBuyEnterCountMsg_8_63() {
		}
		public static int getCode() { return 2111;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			remain = proto_util.readUShort(msdata);
			buy = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2109
	Seq 8_61
	Name DungeonChapterPassMsg
	cs		S->C:DungeonChapterPassMsg_8_61		副本通关
	java	S->C:DungeonChapterPassMsg_8_61		副本通关
	 */
	public class DungeonChapterPassMsg_8_61 : BaseProto
	{
		/// <summary>
		/// goalId is read before the reward list and has no status ahead of it.
		/// </summary>
		public uint goalId;
		public List<PCustomDataType.PGoodsSimple> reward;
		public DungeonChapterPassMsg_8_61() {
			reward = new List<PCustomDataType.PGoodsSimple>();
		}
		public static int getCode() { return 2109;}

		public void read(MemoryStream msdata){
			goalId = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
		}
	}
	/*
	Code 2083
	Seq 8_35
	Name DungeonDefendGuildEnterMsg
	cs		S->C:DungeonDefendGuildEnterMsg_8_35		进入PvE公会防守结果
	java	S->C:DungeonDefendGuildEnterMsg_8_35		进入PvE公会防守结果
	 */
	public class DungeonDefendGuildEnterMsg_8_35 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRobot> list;
		public DungeonDefendGuildEnterMsg_8_35() {
			list = new List<PCustomDataType.PRobot>();
		}
		public static int getCode() { return 2083;}

		public void read(MemoryStream msdata){
			// When the check fails, read returns before touching any field. On a fresh instance,
			// code then stays 0 and list stays empty, so these fields alone do not distinguish a
			// failed check from a zero status with no entries.
			if (!proto_util.IsChecksumValid(msdata)) {
				return;
			}
			// The status and the list are read only after the check passes, and the reads continue
			// from wherever the stream position is after the check.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRobot.readLoop(msdata, list);
		}
	}
	/*
	Code 2081
	Seq 8_33
	Name DungeonDefendGuildInfoMsg
	cs		S->C:DungeonDefendGuildInfoMsg_8_33		公会防守信息返回
	java	S->C:DungeonDefendGuildInfoMsg_8_33		公会防守信息返回
	 */
	public class DungeonDefendGuildInfoMsg_8_33 : BaseProto
	{
		/// <summary>
		/// Both values are bytes, so each tops out at 255.
		/// </summary>
		public byte useTimes;
		public byte totalTimes;
		public DungeonDefendGuildInfoMsg_8_33() {
		}
		public static int getCode() { return 2081;}

		public void read(MemoryStream msdata){
			useTimes = proto_util.readUByte(msdata);
			totalTimes = proto_util.readUByte(msdata);
		}
	}
	/*
	Code 2082
	Seq 8_34
	Name DungeonDefendGuildTeammateListMsg
	cs		S->C:DungeonDefendGuildTeammateListMsg_8_34		公会防守队友列表
	java	S->C:DungeonDefendGuildTeammateListMsg_8_34		公会防守队友列表
	 */
	public class DungeonDefendGuildTeammateListMsg_8_34 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// page and pageSum are single bytes (0 to 255) and precede the teammate list on the wire.
		/// </summary>
		public byte page;
		public byte pageSum;
		public List<PCustomDataType.PDefendTeammate> list;
		public DungeonDefendGuildTeammateListMsg_8_34() {
			list = new List<PCustomDataType.PDefendTeammate>();
		}
		public static int getCode() { return 2082;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			PCustomDataType.PDefendTeammate.readLoop(msdata, list);
		}
	}
	/*
	Code 2061
	Seq 8_13
	Name DungeonDungeonCountMsg
	cs		S->C:DungeonDungeonCountMsg_8_13		副本次数信息返回
	java	S->C:DungeonDungeonCountMsg_8_13		副本次数信息返回
	 */
	public class DungeonDungeonCountMsg_8_13 : BaseProto
	{
		/// <summary>
		/// These are three remain/buy pairs, each a ushort.
		/// </summary>
		public ushort normalRemain;
		public ushort normalBuy;
		public ushort superRemain;
		public ushort superBuy;
		public ushort hardRemain;
		public ushort hardBuy;
		public DungeonDungeonCountMsg_8_13() {
		}
		public static int getCode() { return 2061;}

		/// <summary>
		/// The six reads go in pairs for normal, super and hard, with remain before buy. Swapping a
		/// pair or reordering the groups would silently put each count into the wrong field,
		/// because all six share one width type.
		/// </summary>
		public void read(MemoryStream msdata){
			normalRemain = proto_util.readUShort(msdata);
			normalBuy = proto_util.readUShort(msdata);
			superRemain = proto_util.readUShort(msdata);
			superBuy = proto_util.readUShort(msdata);
			hardRemain = proto_util.readUShort(msdata);
			hardBuy = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2088
	Seq 8_40
	Name DungeonEnergyInfoMsg
	cs		S->C:DungeonEnergyInfoMsg_8_40		副本体力信息返回
	java	S->C:DungeonEnergyInfoMsg_8_40		副本体力信息返回
	 */
	public class DungeonEnergyInfoMsg_8_40 : BaseProto
	{
		public ushort energy;
		public DungeonEnergyInfoMsg_8_40() {
		}
		public static int getCode() { return 2088;}

		public void read(MemoryStream msdata){
			energy = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2078
	Seq 8_30
	Name DungeonExplorationMsg
	cs		S->C:DungeonExplorationMsg_8_30		远征信息返回
	java	S->C:DungeonExplorationMsg_8_30		远征信息返回
	 */
	public class DungeonExplorationMsg_8_30 : BaseProto
	{
		public byte enterCounter;
		public uint price;
		public ushort coolTime;
		/// <summary>
		/// id is a list of bytes filled by proto_util.readLoopUByte rather than an element-type
		/// readLoop, so each entry is 0 to 255.
		/// </summary>
		public List<byte> id;
		public DungeonExplorationMsg_8_30() {
			id = new List<byte>();
		}
		public static int getCode() { return 2078;}

		/// <summary>
		/// The wire order is a byte counter, a uint price, a ushort coolTime, then the byte list.
		/// </summary>
		public void read(MemoryStream msdata){
			enterCounter = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
			coolTime = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata, id);
		}
	}
	/*
	Code 2057
	Seq 8_9
	Name DungeonExtRewardFetchMsg
	cs		S->C:DungeonExtRewardFetchMsg_8_9		额外奖励抓取
	java	S->C:DungeonExtRewardFetchMsg_8_9		额外奖励抓取
	 */
	public class DungeonExtRewardFetchMsg_8_9 : BaseProto
	{
		public ushort code;
		public DungeonExtRewardFetchMsg_8_9() {
		}
		public static int getCode() { return 2057;}

		public void read(MemoryStream msdata){
			// Only a status is carried. The tower reward, trial reward and cool-down clear replies
			// below have the same one-field shape and differ only by getCode.
			code = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2074
	Seq 8_26
	Name DungeonGetAllstarsRewardMsg
	cs		S->C:DungeonGetAllstarsRewardMsg_8_26		群星领取星级奖励返回
	java	S->C:DungeonGetAllstarsRewardMsg_8_26		群星领取星级奖励返回
	 */
	public class DungeonGetAllstarsRewardMsg_8_26 : BaseProto
	{
		public ushort code;
		public uint groupid;
		public byte type;
		public DungeonGetAllstarsRewardMsg_8_26() {
		}
		public static int getCode() { return 2074;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			groupid = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
	/*
	Code 2072
	Seq 8_24
	Name DungeonGetDungeonRewardMsg
	cs		S->C:DungeonGetDungeonRewardMsg_8_24		获取副本奖励
	java	S->C:DungeonGetDungeonRewardMsg_8_24		获取副本奖励
	 */
	public class DungeonGetDungeonRewardMsg_8_24 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// exp and gold are uint values (0 to 4294967295), read after the status and before the
		/// goods list.
		/// </summary>
		public uint exp;
		public uint gold;
		public List<PCustomDataType.PGoodsSimple> goods;
		public DungeonGetDungeonRewardMsg_8_24() {
			goods = new List<PCustomDataType.PGoodsSimple>();
		}
		public static int getCode() { return 2072;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			gold = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, goods);
		}
	}
	/*
	Code 2064
	Seq 8_16
	Name DungeonGetMopUpRewardMsg
	cs		S->C:DungeonGetMopUpRewardMsg_8_16		扫荡奖励信息返回
	java	S->C:DungeonGetMopUpRewardMsg_8_16		扫荡奖励信息返回
	 */
	public class DungeonGetMopUpRewardMsg_8_16 : BaseProto
	{
		public ushort code;
		public uint mapid;
		/// <summary>
		/// multiple is a single byte (0 to 255), read between mapid and the reward list.
		/// </summary>
		public byte multiple;
		public List<PCustomDataType.PDungeonReward> reward;
		public DungeonGetMopUpRewardMsg_8_16() {
			reward = new List<PCustomDataType.PDungeonReward>();
		}
		public static int getCode() { return 2064;}

		/// <summary>
		/// The order is status, mapid, multiple, then the reward entries; reading multiple with a
		/// wider reader would consume the first byte of the list.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			multiple = proto_util.readUByte(msdata);
			PCustomDataType.PDungeonReward.readLoop(msdata, reward);
		}
	}
	/*
	Code 2069
	Seq 8_21
	Name DungeonGetTowerRewardMsg
	cs		S->C:DungeonGetTowerRewardMsg_8_21		领取卡牌塔奖励
	java	S->C:DungeonGetTowerRewardMsg_8_21		领取卡牌塔奖励
	 */
	public class DungeonGetTowerRewardMsg_8_21 : BaseProto
	{
		public ushort code;
		public DungeonGetTowerRewardMsg_8_21() {
		}
		public static int getCode() { return 2069;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2091
	Seq 8_43
	Name DungeonGetTrialRewardMsg
	cs		S->C:DungeonGetTrialRewardMsg_8_43		领取试炼奖励
	java	S->C:DungeonGetTrialRewardMsg_8_43		领取试炼奖励
	 */
	public class DungeonGetTrialRewardMsg_8_43 : BaseProto
	{
		public ushort code;
		public DungeonGetTrialRewardMsg_8_43() {
		}
		public static int getCode() { return 2091;}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
	/*
	Code 2062
	Seq 8_14
	Name DungeonGoldTreeAddGoldMsg
	cs		S->C:DungeonGoldTreeAddGoldMsg_8_14		摇金钱树
	java	S->C:DungeonGoldTreeAddGoldMsg_8_14		摇金钱树
	 */
	public class DungeonGoldTreeAddGoldMsg_8_14 : BaseProto
	{
		/// <summary>
		/// There is no status field; two uint values are read back to back.
		/// </summary>
		public uint monid;
		public uint gold;
		public DungeonGoldTreeAddGoldMsg_8_14() {
		}
		public static int getCode() { return 2062;}

		/// <summary>
		/// monid must be read before gold, because both are uint and a swap would not fail, it
		/// would just exchange the values.
		/// </summary>
		public void read(MemoryStream msdata){
			monid = proto_util.readUInt(msdata);
			gold = proto_util.readUInt(msdata);
		}
	}
	/*
	Code 2060
	Seq 8_12
	Name DungeonGoldTreeClearCdMsg
	cs		S->C:DungeonGoldTreeClearCdMsg_8_12		清除金钱树CD
	java	S->C:DungeonGoldTreeClearCdMsg_8_12		清除金钱树CD
	 */
	public class DungeonGoldTreeClearCdMsg_8_12 : BaseProto
	{
		public ushort code;
		public DungeonGoldTreeClearCdMsg_8_12() {
		}
		public static int getCode() { return 2060;}

		public void read(MemoryStream msdata){
			// This is the last one-field reply here: read consumes only the ushort status and
			// leaves the rest of the stream untouched.
			code = proto_util.readUShort(msdata);
		}
	}
}
