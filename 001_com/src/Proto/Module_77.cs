#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
using XLua;
#endif
using System.IO;

namespace Proto
{
	/// <summary>
	/// 玩法相关
	/// </summary>	
	#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
	[Hotfix]
	#endif
	public class Module_77
	{
		/// <summary>
		/// 复活--请求--To--H77_1
		/// </summary>
		public static MemoryStream write_77_1(ulong roleId)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,1);
			proto_util.writeULong(_conn_buff,roleId); //【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 拜访--请求--To--H77_2
		/// </summary>
		public static MemoryStream write_77_2(byte type,bool isForce)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,2);
			proto_util.writeUByte(_conn_buff,type); //拜访类型【参数说明】
			proto_util.writeBool(_conn_buff,isForce); //是否强制拜访【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 拜访回复--请求--To--H77_3
		/// </summary>
		public static MemoryStream write_77_3(byte type,ulong roleId,bool isAgree)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,3);
			proto_util.writeUByte(_conn_buff,type); //拜访类型【参数说明】
			proto_util.writeULong(_conn_buff,roleId); //申请拜访对方【参数说明】
			proto_util.writeBool(_conn_buff,isAgree); //是否同意【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 竞技场发起挑战--请求--To--H77_6
		/// </summary>
		public static MemoryStream write_77_6()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,6);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求隐藏生物信息--请求--To--H77_8
		/// </summary>
		public static MemoryStream write_77_8(byte type)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,8);
			proto_util.writeUByte(_conn_buff,type); //0-显示|1-隐藏【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 挖宝请求--请求--To--H77_9
		/// </summary>
		public static MemoryStream write_77_9(byte level)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,9);
			proto_util.writeUByte(_conn_buff,level); //2密境1元素塔0洞府【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求刷新答案--请求--To--H77_10
		/// </summary>
		public static MemoryStream write_77_10()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,10);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 全勤签到--请求--To--H77_11
		/// </summary>
		public static MemoryStream write_77_11()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,11);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 答题领取奖励--请求--To--H77_12
		/// </summary>
		public static MemoryStream write_77_12()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,12);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 采集--请求--To--H77_13
		/// </summary>
		public static MemoryStream write_77_13(byte id)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,13);
			proto_util.writeUByte(_conn_buff,id); //采集物id【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 查看是否能领取奖励--请求--To--H77_14
		/// </summary>
		public static MemoryStream write_77_14()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,14);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 答题--请求--To--H77_15
		/// </summary>
		public static MemoryStream write_77_15(byte answer)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,15);
			proto_util.writeUByte(_conn_buff,answer); //答案【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求灵蝶兑换列表--请求--To--H77_17
		/// </summary>
		public static MemoryStream write_77_17()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,17);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求武道会期间限时礼包--请求--To--H77_18
		/// </summary>
		public static MemoryStream write_77_18()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,18);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 购买武道会期间限时礼包--请求--To--H77_19
		/// </summary>
		public static MemoryStream write_77_19(uint id)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,19);
			proto_util.writeUInt(_conn_buff,id); //模板id【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求秘境副本战斗力--请求--To--H77_21
		/// </summary>
		public static MemoryStream write_77_21(byte progressId)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,21);
			proto_util.writeUByte(_conn_buff,progressId); //进度id【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求是否有可领取秘境奖励--请求--To--H77_22
		/// </summary>
		public static MemoryStream write_77_22()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,22);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 续费vip--请求--To--H77_23
		/// </summary>
		public static MemoryStream write_77_23()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,23);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求对修真意念加点--请求--To--H77_24
		/// </summary>
		public static MemoryStream write_77_24()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,24);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 发起洗点--请求--To--H77_25
		/// </summary>
		public static MemoryStream write_77_25(byte id,uint num)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,25);
			proto_util.writeUByte(_conn_buff,id); //修真意念id【参数说明】
			proto_util.writeUInt(_conn_buff,num); //修真意念重置数消耗资源【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求保存洗点方案--请求--To--H77_26
		/// </summary>
		public static MemoryStream write_77_26(byte id)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,26);
			proto_util.writeUByte(_conn_buff,id); //修真意念id【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求修真意念可赠送资质--请求--To--H77_30
		/// </summary>
		public static MemoryStream write_77_30()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,30);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 对修真意念资质赠送--请求--To--H77_31
		/// </summary>
		public static MemoryStream write_77_31()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,31);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 每日必做状态--请求--To--H77_32
		/// </summary>
		public static MemoryStream write_77_32()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,32);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求修真意念信息--请求--To--H77_33
		/// </summary>
		public static MemoryStream write_77_33()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,33);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 领取武道会礼包--请求--To--H77_34
		/// </summary>
		public static MemoryStream write_77_34()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,34);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求破阵情况--请求--To--H77_35
		/// </summary>
		public static MemoryStream write_77_35()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,35);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求杀人数--请求--To--H77_37
		/// </summary>
		public static MemoryStream write_77_37()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,37);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求全服开启答题--请求--To--H77_39
		/// </summary>
		public static MemoryStream write_77_39(byte reply)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,77);
			proto_util.writeUByte(_conn_buff,39);
			proto_util.writeUByte(_conn_buff,reply); //0-同意|1-拒绝【参数说明】
			
		

			return _conn_buff;
		}
	}
}
