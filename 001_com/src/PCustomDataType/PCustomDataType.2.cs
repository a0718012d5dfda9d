using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	/// <summary>
	/// Tree state message. read and write must list the fields in the same order and with the same
	/// widths, because the stream carries no field tags. Changing one without the other shifts
	/// every later field.
	/// </summary>
	[System.Serializable]
	public class PGodtreeInfo : BaseProto 
	{
		// 树id
		public UInt16 id;
		// 树等级
		public Byte lvl;
		// 树的经验
		public UInt32 exp;
		// 是否已经全额领取
		public Byte isFreeEmpty;
		// 免费浇水次数
		public UInt16 freeTime;
		// 已领奖励等级
		public List<Byte> lvlReward;

		/// <summary>
		/// The list is created here so that write works on a fresh instance and read has a list to
		/// fill.
		/// </summary>
		public PGodtreeInfo()
		{
			lvlReward = new List<Byte>();
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			lvl = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
			isFreeEmpty = proto_util.readUByte(msdata);
			freeTime = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata,lvlReward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,lvl);
			proto_util.writeUInt(msdata,exp);
			proto_util.writeUByte(msdata,isFreeEmpty);
			proto_util.writeUShort(msdata,freeTime);
			proto_util.writeLoopUByte(msdata,lvlReward);
		}

		/// <summary>
		/// The count is read as a signed 16-bit value, so zero or a negative count leaves the list
		/// untouched. Entries are appended, so pass an empty list or earlier items stay in front.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PGodtreeInfo> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGodtreeInfo lEach = new PGodtreeInfo();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		/// <summary>
		/// The count is cast to Int16, so the list must hold at most 32767 entries for readLoop to
		/// get back the same count.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PGodtreeInfo> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGodtreeInfo eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		/// <summary>
		/// Only the top level is copied. The lvlReward list is shared, so changes to it show in
		/// both objects.
		/// </summary>
		public PGodtreeInfo ShallowCopy()
		{
			return (PGodtreeInfo)this.MemberwiseClone();
		}

		/// <summary>
		/// Copies by writing to a stream and reading into a new instance. Only fields that write
		/// emits survive, and lists come out as new objects.
		/// </summary>
		public PGodtreeInfo DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			// Rewind before reading back, or read would start at the end of what was just written.
			tempStream.Position = 0;
			PGodtreeInfo retval = new PGodtreeInfo();
			retval.read(tempStream);
			return retval;
		}
	}
	/// <summary>
	/// Tree level config. Both reward lists follow the fixed fields, lvlReward first, and that
	/// order must match between read and write.
	/// </summary>
	[System.Serializable]
	public class PGodtreeLvl : BaseProto 
	{
		// 等级
		public Byte lvl;
		// 升级所需经验
		public UInt16 cost;
		// 每次浇水获得的经验
		public UInt16 expOnce;
		// 升到这级需要的经验总和
		public UInt32 expSum;
		// 升级奖励
		public List<PKeyValue> lvlReward;
		// 浇水奖励
		public List<PKeyValue> waterReward;

		public PGodtreeLvl()
		{
			lvlReward = new List<PKeyValue>();
			waterReward = new List<PKeyValue>();
		}

		public void read(MemoryStream msdata)
		{
			lvl = proto_util.readUByte(msdata);
			cost = proto_util.readUShort(msdata);
			expOnce = proto_util.readUShort(msdata);
			expSum = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata,lvlReward);
			PKeyValue.readLoop(msdata,waterReward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,lvl);
			proto_util.writeUShort(msdata,cost);
			proto_util.writeUShort(msdata,expOnce);
			proto_util.writeUInt(msdata,expSum);
			PKeyValue.writeLoop(msdata,lvlReward);
			PKeyValue.writeLoop(msdata,waterReward);
		}

		public static void readLoop(MemoryStream msdata, List<PGodtreeLvl> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGodtreeLvl lEach = new PGodtreeLvl();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGodtreeLvl> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGodtreeLvl eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGodtreeLvl ShallowCopy()
		{
			return (PGodtreeLvl)this.MemberwiseClone();
		}

		public PGodtreeLvl DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGodtreeLvl retval = new PGodtreeLvl();
			retval.read(tempStream);
			return retval;
		}
	}
	/// <summary>
	/// Roulette state message. Fields go in one fixed order: the header values, then the three
	/// lists, then the counters, then the two price blocks.
	/// </summary>
	[System.Serializable]
	public class PGoldRoulette : BaseProto 
	{
		// 轮盘id
		public UInt32 id;
		// 免费次数
		public UInt16 freeTimes;
		// 首次抽奖货币类型
		public Byte firstMoneyType;
		// 首次抽奖价钱
		public UInt32 firstPrice;
		// 首次抽奖次数
		public UInt16 firstTimes;
		// 货币类型
		public Byte moneyType;
		// 抽奖价格
		public UInt32 price;
		// 抽奖次数
		public UInt16 times;
		// 轮奖池
		public UInt32 pool;
		// 奖励
		public List<PKeyValue> reward;
		// 上次幸运人
		public List<PGoldRouletteLog> lastWinner;
		// 记录列表
		public List<PGoldRouletteLog> logList;
		// 当前最大抽奖数
		public UInt16 curMaxTimes;
		// 下一次最大抽奖数
		public UInt16 nextMaxTimes;
		// 当前已经抽过的首次抽奖数
		public UInt16 curFirstTimes;
		// 当前已经抽过的抽奖数
		public UInt16 curTimes;
		// 最大首次抽奖数
		public UInt16 maxFirstTimes;
		// 最大抽奖数
		public UInt16 maxTimes;
		// 下次几连抽
		public Byte nextCritTimes;
		// 首次抽价格列表
		public PGoldRoulettePrice firstPriceList;
		// 抽奖价格列表
		public PGoldRoulettePrice priceList;

		/// <summary>
		/// The two price objects must exist before read, because read fills them in place rather
		/// than creating them.
		/// </summary>
		public PGoldRoulette()
		{
			reward = new List<PKeyValue>();
			lastWinner = new List<PGoldRouletteLog>();
			logList = new List<PGoldRouletteLog>();
			firstPriceList = new PGoldRoulettePrice();
			priceList = new PGoldRoulettePrice();
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			freeTimes = proto_util.readUShort(msdata);
			firstMoneyType = proto_util.readUByte(msdata);
			firstPrice = proto_util.readUInt(msdata);
			firstTimes = proto_util.readUShort(msdata);
			moneyType = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
			times = proto_util.readUShort(msdata);
			pool = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata,reward);
			// PGoldRouletteLog.readLoop appends, so reading into an instance that already holds
			// entries keeps the old ones ahead of the new ones.
			PGoldRouletteLog.readLoop(msdata,lastWinner);
			PGoldRouletteLog.readLoop(msdata,logList);
			curMaxTimes = proto_util.readUShort(msdata);
			nextMaxTimes = proto_util.readUShort(msdata);
			curFirstTimes = proto_util.readUShort(msdata);
			curTimes = proto_util.readUShort(msdata);
			maxFirstTimes = proto_util.readUShort(msdata);
			maxTimes = proto_util.readUShort(msdata);
			nextCritTimes = proto_util.readUByte(msdata);
			firstPriceList.read(msdata);
			priceList.read(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUShort(msdata,freeTimes);
			proto_util.writeUByte(msdata,firstMoneyType);
			proto_util.writeUInt(msdata,firstPrice);
			proto_util.writeUShort(msdata,firstTimes);
			proto_util.writeUByte(msdata,moneyType);
			proto_util.writeUInt(msdata,price);
			proto_util.writeUShort(msdata,times);
			proto_util.writeUInt(msdata,pool);
			PKeyValue.writeLoop(msdata,reward);
			PGoldRouletteLog.writeLoop(msdata,lastWinner);
			PGoldRouletteLog.writeLoop(msdata,logList);
			proto_util.writeUShort(msdata,curMaxTimes);
			proto_util.writeUShort(msdata,nextMaxTimes);
			proto_util.writeUShort(msdata,curFirstTimes);
			proto_util.writeUShort(msdata,curTimes);
			proto_util.writeUShort(msdata,maxFirstTimes);
			proto_util.writeUShort(msdata,maxTimes);
			proto_util.writeUByte(msdata,nextCritTimes);
			firstPriceList.write(msdata);
			priceList.write(msdata);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRoulette> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRoulette lEach = new PGoldRoulette();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRoulette> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRoulette eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		/// <summary>
		/// The lists and both price objects are shared with the original. Use DeepCopy when the
		/// copy will be changed on its own.
		/// </summary>
		public PGoldRoulette ShallowCopy()
		{
			return (PGoldRoulette)this.MemberwiseClone();
		}

		public PGoldRoulette DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRoulette retval = new PGoldRoulette();
			retval.read(tempStream);
			return retval;
		}
	}
	/// <summary>
	/// One roulette log entry.
	/// </summary>
	[System.Serializable]
	public class PGoldRouletteLog : BaseProto 
	{
		// 幸运者的名字
		public string roleName;
		// 物品id
		public UInt32 goodsId;
		// 倍数
		public UInt32 multi;
		// 数量
		public UInt32 num;

		public PGoldRouletteLog()
		{
			// Starts as an empty string so write has a string to send before any read.
			roleName = string.Empty;
		}

		public void read(MemoryStream msdata)
		{
			roleName = proto_util.readString(msdata);
			goodsId = proto_util.readUInt(msdata);
			multi = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata,roleName);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUInt(msdata,multi);
			proto_util.writeUInt(msdata,num);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRouletteLog> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRouletteLog lEach = new PGoldRouletteLog();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRouletteLog> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRouletteLog eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGoldRouletteLog ShallowCopy()
		{
			return (PGoldRouletteLog)this.MemberwiseClone();
		}

		public PGoldRouletteLog DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRouletteLog retval = new PGoldRouletteLog();
			retval.read(tempStream);
			return retval;
		}
	}
	/// <summary>
	/// Price block with only value fields, so ShallowCopy already gives an independent copy.
	/// </summary>
	[System.Serializable]
	public class PGoldRoulettePrice : BaseProto 
	{
		// 基准价格
		public UInt32 basePrice;
		// 每次增加的价格
		public UInt32 delta;
		// 最高价
		public UInt32 max;

		public void read(MemoryStream msdata)
		{
			basePrice = proto_util.readUInt(msdata);
			delta = proto_util.readUInt(msdata);
			max = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,basePrice);
			proto_util.writeUInt(msdata,delta);
			proto_util.writeUInt(msdata,max);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRoulettePrice> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRoulettePrice lEach = new PGoldRoulettePrice();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRoulettePrice> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRoulettePrice eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGoldRoulettePrice ShallowCopy()
		{
			return (PGoldRoulettePrice)this.MemberwiseClone();
		}

		public PGoldRoulettePrice DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRoulettePrice retval = new PGoldRoulettePrice();
			retval.read(tempStream);
			return retval;
		}
	}
	/// <summary>
	/// Counters for one roulette id. The same fixed-order rule applies to read and write.
	/// </summary>
	[System.Serializable]
	public class PGoldRouletteTimes : BaseProto 
	{
		// 轮盘id
		public UInt32 id;
		// 免费次数
		public UInt16 freeTimes;
		// 首次抽奖次数
		public UInt16 firstTimes;
		// 抽奖次数
		public UInt16 times;

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			freeTimes = proto_util.readUShort(msdata);
			firstTimes = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUShort(msdata,freeTimes);
			proto_util.writeUShort(msdata,firstTimes);
			proto_util.writeUShort(msdata,times);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRouletteTimes> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRouletteTimes lEach = new PGoldRouletteTimes();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRouletteTimes> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRouletteTimes eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGoldRouletteTimes ShallowCopy()
		{
			return (PGoldRouletteTimes)this.MemberwiseClone();
		}

		public PGoldRouletteTimes DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRouletteTimes retval = new PGoldRouletteTimes();
			retval.read(tempStream);
			return retval;
		}
	}
}
