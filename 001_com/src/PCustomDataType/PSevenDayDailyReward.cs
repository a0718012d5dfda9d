/*
 * Stores a byte, two unsigned ints and a second byte, and serializes them through proto_util in
 * the same order for read and write. readLoop rebuilds a list from a short count followed by that
 * many element bodies, and writeLoop produces that framing. DeepCopy serializes into a private
 * MemoryStream and reads the bytes back into a new object. Every member, the constructor included,
 * returns early through its XLua.DelegateBridge field when that field is non-null.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSevenDayDailyReward : BaseProto
	{
		
		public System.Byte day;
		
		public uint n;
		
		public uint max;
		
		public System.Byte state;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		/// <summary>
		/// Nothing needs initialising, so this only runs the bridge check.
		/// </summary>
		public PSevenDayDailyReward()
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The two byte fields bracket the two uint fields. Changing the read order without the
			// write order shifts every value after the change.
			this.day = proto_util.readUByte(msdata);
			this.n = proto_util.readUInt(msdata);
			this.max = proto_util.readUInt(msdata);
			this.state = proto_util.readUByte(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUByte(msdata, this.day);
			proto_util.writeUInt(msdata, this.n);
			proto_util.writeUInt(msdata, this.max);
			proto_util.writeUByte(msdata, this.state);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSevenDayDailyReward> p)
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// The count is read as a signed short, so zero or a negative value leaves p unchanged.
			// Otherwise new items are appended to the existing contents of p.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSevenDayDailyReward t = new PSevenDayDailyReward();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSevenDayDailyReward> p)
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Counts above 32767 overflow the short cast, so the count that readLoop sees no
			// longer matches the number of bodies written after it.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSevenDayDailyReward el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSevenDayDailyReward)(enumerator.Current));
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
		
		public PSevenDayDailyReward ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1938(this);
			}
			// All four fields are value types, so the clone matches DeepCopy's result without a
			// stream round-trip.
			return ((PSevenDayDailyReward)(base.MemberwiseClone()));
		}
		
		public PSevenDayDailyReward DeepCopy()
		{
			XLua.DelegateBridge dlg = PSevenDayDailyReward.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1938(this);
			}
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			// Resetting the position lets read consume the bytes that write just produced.
			ms.Position = 0;
			PSevenDayDailyReward ret = new PSevenDayDailyReward();
			ret.read(ms);
			return ret;
		}
	}
}
