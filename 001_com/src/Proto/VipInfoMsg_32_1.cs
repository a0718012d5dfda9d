/*
 * Decodes VIP info under code 8193: a level byte, an experience uint, and then a byte list filled
 * by proto_util.readLoopUByte.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//vip首次登陆获取的信息
	public class VipInfoMsg_32_1 : BaseProto
	{
		public byte vip;//vip等级
		public uint exp;//vip经验
		public List<byte> lvl;//0：体验时间未领取，1：体验时间已领取，2体验时间已过期
		public VipInfoMsg_32_1 () 
		{
			// Created up front so that readLoopUByte has a non-null list to fill.
			lvl = new List<byte> ();
		}

		public static int getCode(){
			return 8193;
		}

		public void read(MemoryStream msdata){
			vip = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata, lvl);
		}
	}
}
