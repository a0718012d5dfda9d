#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
using XLua;
#endif
using System.IO;

namespace Proto
{
	/// <summary>
	/// 运营活动
	/// </summary>	
	#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_ADNROID
	[Hotfix]
	#endif
	public class Module_79
	{
		/// <summary>
		/// 请求活动信息--请求--To--H79_1
		/// </summary>
		public static MemoryStream write_79_1()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,1);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 领取登录活动--请求--To--H79_2
		/// </summary>
		public static MemoryStream write_79_2(byte pos)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,2);
			proto_util.writeUByte(_conn_buff,pos); //第几次领取【参数说明】
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求在线有礼信息--请求--To--H79_3
		/// </summary>
		public static MemoryStream write_79_3()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,3);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 领取在线有礼--请求--To--H79_4
		/// </summary>
		public static MemoryStream write_79_4()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,4);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 请求元宝宝箱--请求--To--H79_5
		/// </summary>
		public static MemoryStream write_79_5()
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,5);
			
		
			return _conn_buff;
		}
		/// <summary>
		/// 领取元宝宝箱--请求--To--H79_6
		/// </summary>
		public static MemoryStream write_79_6(uint id,byte n)
		{
			MemoryStream _conn_buff = new MemoryStream();
			
			proto_util.writeUByte(_conn_buff,79);
			proto_util.writeUByte(_conn_buff,6);
			proto_util.writeUInt(_conn_buff,id); //元宝宝箱id【参数说明】
			proto_util.writeUByte(_conn_buff,n); //次数【参数说明】
			

			return _conn_buff;
		}
	}
}
