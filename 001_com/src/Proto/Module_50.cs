/*
 * Builds the outgoing team requests of module 50, with one static method per request. Each method
 * creates its own MemoryStream, writes the module number 50 and then the request's sub-id through
 * proto_util, appends its arguments in parameter order, and returns the stream to the caller. No
 * state is shared between calls, so the methods can run in any order and each result is a separate
 * buffer. The sub-ids are not contiguous: 2, 17 to 20, 23, 28 and 29 have no method in this class.
 */
using System.IO;

namespace Proto
{
	public class Module_50
	{
		//-----
		//组队-创建队伍  tOk_50_1:返回创建队伍的结果

		public static MemoryStream write_50_1(uint mapId)
		{
			MemoryStream ms = new MemoryStream();
			// The first byte selects module 50 and the second selects the request within it. Every
			// method in this class writes a different sub-id, and reusing a sub-id in two methods
			// would make those two requests indistinguishable.
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 1);
			
			// The map id follows the two header bytes directly, with no length or count written
			// before it.
			proto_util.writeUInt(ms, mapId);
			
			return ms;
		}
		
		//-----
		//请求队伍信息  tOk_50_3:返回队伍信息

		public static MemoryStream write_50_3()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 3);
			
			// Nothing is appended after the header, so the pair 50, 3 alone identifies this
			// request.
			return ms;
		}
		
		//-----
		//邀请-好友邀请  tOk_50_4:返回邀请队伍的结果

		public static MemoryStream write_50_4(byte channel, ulong roleId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 4);
			
			// The channel is written before roleId, and swapping these two calls would change the
			// byte layout of the request.
			proto_util.writeUByte(ms, channel);
			proto_util.writeULong(ms, roleId);
			
			return ms;
		}
		
		//-----
		//邀请-一键邀请  tOk_50_5:返回一键邀请队伍的结果

		public static MemoryStream write_50_5(uint teamId, uint mapId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 5);
			
			proto_util.writeUInt(ms, teamId);
			proto_util.writeUInt(ms, mapId);
			
			return ms;
		}
		
		//-----
		//邀请-点击邀请列表申请  tOk_50_6:返回申请队伍的结果

		public static MemoryStream write_50_6(uint teamId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 6);
			
			proto_util.writeUInt(ms, teamId);
			
			return ms;
		}
		
		//-----
		//处理邀请/申请信息  tOk_50_7:返回处理的结果

		public static MemoryStream write_50_7(ulong roleId, bool agree)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 7);
			
			proto_util.writeULong(ms, roleId);
			// The agree flag is appended after the role id as the last field.
			proto_util.writeBool(ms, agree);
			
			return ms;
		}
		
		//-----
		//请求被邀列表

		public static MemoryStream write_50_8()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 8);
			
			return ms;
		}
		
		//-----
		//请求申请列表

		public static MemoryStream write_50_9()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 9);
			
			return ms;
		}
		
		//-----
		//转移队长

		public static MemoryStream write_50_10(ulong roleId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 10);
			
			proto_util.writeULong(ms, roleId);
			
			return ms;
		}
		
		//-----
		//匹配信息  tOk_50_11:返回匹配队伍的结果

		public static MemoryStream write_50_11(uint mapId, ushort minLvl, ushort maxLvl)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 11);
			
			proto_util.writeUInt(ms, mapId);
			// The level range is sent as two unsigned shorts, minimum first. The method does not
			// check that minLvl is at most maxLvl, so a reversed range such as 80 and 10 is
			// written unchanged.
			proto_util.writeUShort(ms, minLvl);
			proto_util.writeUShort(ms, maxLvl);
			
			return ms;
		}
		
		//-----
		//请求匹配队友  tOk_50_12:返回一键匹配队伍的结果

		public static MemoryStream write_50_12(bool autoJoin)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 12);
			
			proto_util.writeBool(ms, autoJoin);
			
			return ms;
		}
		
		//-----
		//开始匹配

		public static MemoryStream write_50_13()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 13);
			
			return ms;
		}
		
		//-----
		//拒绝特殊请求  tOk_50_14:设置拒绝请求的结果

		public static MemoryStream write_50_14(byte type)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 14);
			
			proto_util.writeUByte(ms, type);
			
			return ms;
		}
		
		//-----
		//一键组队  tOk_50_15:返回一键组队的结果

		public static MemoryStream write_50_15(uint mapId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 15);
			
			// The payload has the same shape as write_50_1, a single map id, and only sub-id 15
			// tells the two requests apart.
			proto_util.writeUInt(ms, mapId);
			
			return ms;
		}
		
		//-----
		//附近组队队长列表  tOk_50_16:返回队长列表

		public static MemoryStream write_50_16(uint teamId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 16);
			
			proto_util.writeUInt(ms, teamId);
			
			return ms;
		}
		
		//-----
		//请求队长祝福  tOk_50_21:点击请求队长祝福的结果

		public static MemoryStream write_50_21()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 21);
			
			return ms;
		}
		
		//-----
		//换一批队伍祝福  tOk_50_22:点击请求队长祝福的结果

		public static MemoryStream write_50_22(uint teamId, ulong roleId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 22);
			
			// The teamId is written first and the roleId second, the same uint-then-ulong order as
			// the parameters.
			proto_util.writeUInt(ms, teamId);
			proto_util.writeULong(ms, roleId);
			
			return ms;
		}
		
		//-----
		//队长祝福请求列表

		public static MemoryStream write_50_24()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 24);
			
			return ms;
		}
		
		//-----
		//一键同意队长祝福

		public static MemoryStream write_50_25()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 25);
			
			return ms;
		}
		
		//-----
		//一键请求队长祝福

		public static MemoryStream write_50_26()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 26);
			
			return ms;
		}
		
		//-----
		//获取邀请好友信息勾选项

		public static MemoryStream write_50_27()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 27);
			
			return ms;
		}
		
		//-----
		//更新邀请好友信息勾选项

		public static MemoryStream write_50_30(byte opt)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 50);
			proto_util.writeUByte(ms, 30);
			
			// The opt value is written as one unsigned byte, so it can only carry 0 to 255, and
			// this method gives no meaning to its bits.
			proto_util.writeUByte(ms, opt);
			
			return ms;
		}
	}
}
