/*
 * Holds five numeric fields and moves them to and from a MemoryStream through proto_util. read and
 * write share one fixed field order. readLoop and writeLoop frame a list as a short count followed
 * by each element's own body. DeepCopy reuses write and then read to build a separate object. Each
 * method, including the constructor, first checks its own static XLua.DelegateBridge field; when
 * that field is set, the call goes to the bridge and the C# body below it is skipped.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSendPayRedPacket : BaseProto
	{
		
		public uint packetId;
		
		public uint money;
		
		public ushort packetNum;
		
		public ushort recvNum;
		
		public uint time;

		/// <summary>
		/// One bridge per member. Static fields start as null, so until one is set the matching
		/// method runs its own C# body.
		/// </summary>
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		public PSendPayRedPacket()
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// Fields are read in the order write emits them. Changing either order on its own
			// makes every later field decode from the wrong bytes.
			this.packetId = proto_util.readUInt(msdata);
			this.money = proto_util.readUInt(msdata);
			this.packetNum = proto_util.readUShort(msdata);
			this.recvNum = proto_util.readUShort(msdata);
			this.time = proto_util.readUInt(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUInt(msdata, this.packetId);
			proto_util.writeUInt(msdata, this.money);
			proto_util.writeUShort(msdata, this.packetNum);
			proto_util.writeUShort(msdata, this.recvNum);
			proto_util.writeUInt(msdata, this.time);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSendPayRedPacket> p)
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// The count is a signed short, so a negative value reads no items. Items are appended
			// to p without clearing what it already holds.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSendPayRedPacket t = new PSendPayRedPacket();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSendPayRedPacket> p)
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// The cast keeps only the low 16 bits of Count. A list of 40000 items writes -25536,
			// which readLoop treats as zero items even though all 40000 bodies still follow.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSendPayRedPacket el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSendPayRedPacket)(enumerator.Current));
					el.write(msdata);
				}
			}
			finally
			{
				IDisposable disposableEnum;
				if (((enumerator is IDisposable) == true))
				{
					disposableEnum = ((IDisposable)(enumerator));
					disposableEnum.Dispose();
				}
			}
		}
		
		public PSendPayRedPacket ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1936(this);
			}
			return ((PSendPayRedPacket)(base.MemberwiseClone()));
		}
		
		public PSendPayRedPacket DeepCopy()
		{
			XLua.DelegateBridge dlg = PSendPayRedPacket.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1936(this);
			}
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			// write leaves the position at the end of the stream, so without this rewind read
			// would start past the bytes just written.
			ms.Position = 0;
			PSendPayRedPacket ret = new PSendPayRedPacket();
			ret.read(ms);
			return ret;
		}
	}
}
