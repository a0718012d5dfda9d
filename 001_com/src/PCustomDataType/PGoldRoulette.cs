/*
 * Carries one roulette's state across a MemoryStream: fixed-width counts and prices, then the
 * reward list, two PGoldRouletteLog lists, more counters, and finally two nested
 * PGoldRoulettePrice records. read and write walk the fields in one order, so a field added to one
 * must go into the other at the same place. readLoop and writeLoop handle a list behind a short
 * count, and DeepCopy gets a separate copy by writing to a fresh stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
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

		public PGoldRoulette()
		{
			// Every list and nested record is made here because read fills them in place instead
			// of assigning new ones.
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
			// lastWinner and logList share one element type and are told apart only by position:
			// the first log list in the stream is lastWinner.
			PGoldRouletteLog.readLoop(msdata,lastWinner);
			PGoldRouletteLog.readLoop(msdata,logList);
			curMaxTimes = proto_util.readUShort(msdata);
			nextMaxTimes = proto_util.readUShort(msdata);
			curFirstTimes = proto_util.readUShort(msdata);
			curTimes = proto_util.readUShort(msdata);
			maxFirstTimes = proto_util.readUShort(msdata);
			maxTimes = proto_util.readUShort(msdata);
			nextCritTimes = proto_util.readUByte(msdata);
			// The two price records have no count in front of them; read is called on the objects
			// the constructor made.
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
			// readLoop adds to p without clearing it, so p should be empty when only the incoming
			// list is wanted.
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

		public PGoldRoulette ShallowCopy()
		{
			// The clone shares all three lists and both price records with this instance, so a
			// change through one shows in the other; use DeepCopy for an independent copy.
			return (PGoldRoulette)this.MemberwiseClone();
		}

		public PGoldRoulette DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			// The stream is rewound so that read starts at the first byte written.
			tempStream.Position = 0;
			PGoldRoulette retval = new PGoldRoulette();
			retval.read(tempStream);
			return retval;
		}
	}
}
