using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//抽奖
	public class ChoujiangDoMsg_33_2 : BaseProto
	{
		public ushort code;//0：成功 1：不可用类型 2：钱不够 3.服务器出现错误
		public byte type;//0：黄金：1：钻石 2：精灵币 3:命魂 9:命魂/圣印 10:单抽命魂 11:单抽圣印
		public byte drawType;//0：单抽 1：十连
		public List<PCustomDataType.PGift> reward;//奖励
		public ChoujiangDoMsg_33_2 () 
		{
			reward = new List<PCustomDataType.PGift> ();
		}

		/// <summary>
		/// 33 * 256 + 2 = 8450.
		/// </summary>
		public static int getCode(){
			return 8450;
		}

		/// <summary>
		/// The three fixed fields come first, then the reward list, which is appended to the list
		/// made in the constructor.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			drawType = proto_util.readUByte(msdata);
			PCustomDataType.PGift.readLoop(msdata, reward);
		}
	}
}
