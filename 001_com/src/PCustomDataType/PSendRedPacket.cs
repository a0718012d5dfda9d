/*
 * Carries six fields in the same layout as PSendPayRedPacket, plus a one-byte type placed right
 * after packetId. read and write keep that order, and the list helpers frame a list as a signed
 * short count followed by the elements. ShallowCopy clones the fields directly, while DeepCopy
 * round-trips them through a fresh MemoryStream. Each member first defers to its static
 * XLua.DelegateBridge when one is set, and then skips its own body.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSendRedPacket : BaseProto
	{
		
		public uint packetId;
		
		public System.Byte type;
		
		public uint money;
		
		public ushort packetNum;
		
		public ushort recvNum;
		
		public uint time;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		/// <summary>
		/// There are no reference fields to allocate, so the constructor only checks its bridge.
		/// </summary>
		public PSendRedPacket()
		{
			XLua.DelegateBridge dlg = PSendRedPacket._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			this.packetId = proto_util.readUInt(msdata);
			// type sits between packetId and money on the wire. A reader that expects the
			// five-field PSendPayRedPacket layout would misread money and every field after it.
			this.type = proto_util.readUByte(msdata);
			this.money = proto_util.readUInt(msdata);
			this.packetNum = proto_util.readUShort(msdata);
			this.recvNum = proto_util.readUShort(msdata);
			this.time = proto_util.readUInt(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUInt(msdata, this.packetId);
			proto_util.writeUByte(msdata, this.type);
			proto_util.writeUInt(msdata, this.money);
			proto_util.writeUShort(msdata, this.packetNum);
			proto_util.writeUShort(msdata, this.recvNum);
			proto_util.writeUInt(msdata, this.time);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSendRedPacket> p)
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// A negative count reads nothing. Parsed items are added after any entries already in
			// p.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSendRedPacket t = new PSendRedPacket();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSendRedPacket> p)
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Count is narrowed to short. For example, 32768 items would be written as -32768, and
			// readLoop would then return no items while the bodies still sit in the stream.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSendRedPacket el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSendRedPacket)(enumerator.Current));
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
		
		public PSendRedPacket ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1937(this);
			}
			// Every field is a value type, so the memberwise clone shares nothing with the
			// original.
			return ((PSendRedPacket)(base.MemberwiseClone()));
		}
		
		public PSendRedPacket DeepCopy()
		{
			XLua.DelegateBridge dlg = PSendRedPacket.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1937(this);
			}
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			// The stream must be rewound before read; otherwise read would begin at the end of the
			// bytes just written.
			ms.Position = 0;
			PSendRedPacket ret = new PSendRedPacket();
			ret.read(ms);
			return ret;
		}
	}
}
