/*
 * Decodes a reply of a ushort code followed by roleId, name, sex, job, lvl, vip, customIcon,
 * chatBeautify, photoFrame and chatBubble. read takes these eleven fields in declaration order,
 * and each method defers to its static bridge when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoySeekForHelpMsg_85_11 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public string name;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public string customIcon;
		public byte chatBeautify;
		public ushort photoFrame;
		public ushort chatBubble;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;
		public static int getCode()
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_getCode;
			if (_Gen_Base != null)
			{
					return _Gen_Base.__Gen_Delegate_Imp18();
			}
			return (21771);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			code = proto_util.readUShort(msdata);
			roleId= proto_util.readULong (msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte (msdata);
			job = proto_util.readUByte (msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte (msdata);
            // The second string. Strings sit between fixed-width reads, so each must be consumed
            // fully for the following byte and ushort fields to line up.
            customIcon = proto_util.readString(msdata);
            chatBeautify = proto_util.readUByte (msdata);
			photoFrame = proto_util.readUShort(msdata);
			chatBubble = proto_util.readUShort(msdata);
		}
		public ConvoySeekForHelpMsg_85_11()
		{
            // Both strings start empty, so an instance that is built but not read holds no null
            // strings.
            name = string.Empty;
            customIcon = string.Empty;
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
