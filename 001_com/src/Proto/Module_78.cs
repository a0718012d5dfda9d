#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
using XLua;
#endif
using System.IO;

namespace Proto
{
	/// <summary>
	/// SDK相关协议
	/// </summary>	
	#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
	[Hotfix]
	#endif
	public class Module_78
	{
		/// <summary>
		/// 登录--请求--To--H78_1
		/// </summary>
		public static MemoryStream write_78_1(byte type)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,78);
			proto_util.writeUByte(_conn_buff,1);
			proto_util.writeUByte(_conn_buff,type); //0-校验帐号及角色|1-校验角色【参数说明】
		
			return _conn_buff;
		}
		/// <summary>
		/// 支付--请求--To--H78_2
		/// </summary>
		public static MemoryStream write_78_2(byte type,byte id)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,78);
			proto_util.writeUByte(_conn_buff,2);
			proto_util.writeUByte(_conn_buff,type); //SDK支付类型【参数说明】
			proto_util.writeUByte(_conn_buff,id); //商品id【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 成就--请求--To--H78_3
		/// </summary>
		public static MemoryStream write_78_3()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,78);
			proto_util.writeUByte(_conn_buff,3);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 账号查询--请求--To--H78_4
		/// </summary>
		public static MemoryStream write_78_4(byte type)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,78);
			proto_util.writeUByte(_conn_buff,4);
			proto_util.writeUByte(_conn_buff,type); //SDK账号来源：1-微信，2-QQ，3-手机，4-邀请码【参数说明】
		
			return _conn_buff;
		}
	}
}
