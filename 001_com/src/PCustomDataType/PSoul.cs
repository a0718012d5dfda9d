/*
 * Holds three uints, a byte and a ushort, and serializes them through proto_util in one order
 * shared by read and write. The list helpers write a signed short count followed by each element's
 * body, and read that framing back into a caller-supplied list. ShallowCopy clones the fields
 * directly, and DeepCopy round-trips them through a fresh MemoryStream. Each member hands off to
 * its XLua.DelegateBridge field when that field is non-null and then returns.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSoul : BaseProto
	{
		
		public uint id;
		
		public uint soulId;
		
		public System.Byte lvl;
		
		public uint exp;
		
		public ushort pos;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		/// <summary>
		/// With no reference fields to allocate, the constructor only performs the bridge check.
		/// </summary>
		public PSoul()
		{
			XLua.DelegateBridge dlg = PSoul._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// lvl is a single byte sitting between soulId and exp, so it must stay in the same
			// position in both read and write.
			this.id = proto_util.readUInt(msdata);
			this.soulId = proto_util.readUInt(msdata);
			this.lvl = proto_util.readUByte(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.pos = proto_util.readUShort(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUInt(msdata, this.id);
			proto_util.writeUInt(msdata, this.soulId);
			proto_util.writeUByte(msdata, this.lvl);
			proto_util.writeUInt(msdata, this.exp);
			proto_util.writeUShort(msdata, this.pos);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSoul> p)
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// A negative or zero count adds nothing. Otherwise new PSoul objects are appended
			// after the current contents of p.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSoul t = new PSoul();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSoul> p)
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Count is cut to short, so 65536 items would be written as 0.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSoul el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSoul)(enumerator.Current));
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
		
		public PSoul ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1942(this);
			}
			// All five fields are value types, so the shallow clone is already independent of the
			// original.
			return ((PSoul)(base.MemberwiseClone()));
		}
		
		public PSoul DeepCopy()
		{
			XLua.DelegateBridge dlg = PSoul.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1942(this);
			}
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			// Without this rewind, read would start at the end of the data that write just
			// produced.
			ms.Position = 0;
			PSoul ret = new PSoul();
			ret.read(ms);
			return ret;
		}
	}
}
