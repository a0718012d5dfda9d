/*
 * Builds the outgoing requests of module 54. Each method writes 54 and a sub-id into a fresh
 * MemoryStream, then writes its arguments in parameter order, and returns the stream for the
 * caller to send or dispose.
 */
using System.IO;

namespace Proto
{
	public class Module_54
	{
		//-----
		//请求抢红包信息  tOk_54_1:请求抢红包信息的结果

		public static MemoryStream write_54_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 1);
			
			return ms;
		}
		
		//-----
		//发红包  tOk_54_2:发红包

		public static MemoryStream write_54_2(byte type, uint money, byte packetNum, string blessWords, byte isPassward)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 2);
			
			// The field order is type, money, packetNum, blessWords, isPassward. The string sits
			// between byte fields, so the final byte lands wherever writeString's output ends.
			proto_util.writeUByte(ms, type);
			proto_util.writeUInt(ms, money);
			// The packetNum value is one unsigned byte, so at most 255 packets can be requested in
			// one call, and the method does not compare it with money.
			proto_util.writeUByte(ms, packetNum);
			proto_util.writeString(ms, blessWords);
			proto_util.writeUByte(ms, isPassward);
			
			return ms;
		}
		
		//-----
		//打开红包  tOk_54_4:返回打开红包的结果

		public static MemoryStream write_54_4(uint packetId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 4);
			
			proto_util.writeUInt(ms, packetId);
			
			return ms;
		}
		
		//-----
		//请求红包信息  tOk_54_5:红包信息

		public static MemoryStream write_54_5(uint packetId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 5);
			
			proto_util.writeUInt(ms, packetId);
			
			return ms;
		}
		
		//-----
		//打开官方群奖励  tOk_54_6:返回领取奖励结果

		public static MemoryStream write_54_6(uint packetId, byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 6);
			
			proto_util.writeUInt(ms, packetId);
			// The page follows packetId as a single byte.
			proto_util.writeUByte(ms, page);
			
			return ms;
		}
		
		//-----
		//红包排行榜  tOk_54_7:红包记录

		public static MemoryStream write_54_7(byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 7);
			
			// The write_54_7 and write_54_8 methods share the same one-byte page payload and
			// differ only in their sub-id, 7 versus 8.
			proto_util.writeUByte(ms, page);
			
			return ms;
		}
		
		//-----
		//我的红包记录  tOk_54_8:红包记录

		public static MemoryStream write_54_8(byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 8);
			
			proto_util.writeUByte(ms, page);
			
			return ms;
		}
		
		//-----
		//查看抢到的红包记录  tOk_54_9:抢包记录

		public static MemoryStream write_54_9(uint packetId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 9);
			
			proto_util.writeUInt(ms, packetId);
			
			return ms;
		}
		
		//-----
		//领取发包奖励

		public static MemoryStream write_54_12()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 54);
			proto_util.writeUByte(ms, 12);
			
			return ms;
		}
	}
}
