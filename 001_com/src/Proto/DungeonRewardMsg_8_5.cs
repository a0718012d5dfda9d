/*
 * Decodes message 2053: four bytes and a ushort of result flags and time, and then two runs of
 * goods entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_5
	public class DungeonRewardMsg_8_5:BaseProto{
		public byte isFirstFinish;
		public byte grade;
		public byte extraTimes;
		public ushort time;
		public byte isDouble;
		
		public List<PCustomDataType.PGoodsSimple> drawGoods;
		public List<PCustomDataType.PGoodsSimple> dropGoods;
		public static int getCode(){
			return 2053;
		}

		public DungeonRewardMsg_8_5():base(){
			drawGoods=new List<PCustomDataType.PGoodsSimple>();
			dropGoods=new List<PCustomDataType.PGoodsSimple>();
		}


		/// <summary>
		/// The fields are read in the order byte, byte, byte, ushort, byte. Both runs are then
		/// parsed with the same PGoodsSimple reader, so only their order separates them: first
		/// drawGoods, then dropGoods. Both lists come from the constructor.
		/// </summary>
		public void read(MemoryStream msdata){
			isFirstFinish = proto_util.readUByte(msdata);
			grade = proto_util.readUByte(msdata);
			extraTimes = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
			isDouble = proto_util.readUByte(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, drawGoods);
			PCustomDataType.PGoodsSimple.readLoop(msdata, dropGoods);
		}

	}

}
