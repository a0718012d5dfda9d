/*
 * Decodes a buff state update under code 8965 as a type byte, then an object id, then a state, in
 * that fixed order.
 */
using System.IO;

namespace Proto
{
	//布阵buff状态更新通知
	public class BuffUpdateStateMsg_35_5 : BaseProto
	{
		public byte type;//1：表示onwer的状态  2：表示对象的状态
		public ulong objectId;//对象id
		public uint state;//状态
		public BuffUpdateStateMsg_35_5 () {}

		public static int getCode(){
			return 8965;
		}

		public void read(MemoryStream msdata){
			// These reads must stay in the sender's order, because swapping any two would shift
			// every later field.
			type = proto_util.readUByte(msdata);
			objectId = proto_util.readULong(msdata);
			state = proto_util.readUInt(msdata);
		}
	}
}
