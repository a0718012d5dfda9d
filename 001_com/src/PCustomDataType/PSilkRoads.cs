/*
 * Combines a ulong, a byte and a uint header with two nested lists, serialized by delegating to
 * PSilkRoadsBox and PGoodsSimple list helpers. Each nested list carries its own short count, so
 * the byte stream is header, box count and boxes, then reward count and rewards. readLoop and
 * writeLoop add one more count around a list of these records. Each member returns early through
 * its XLua.DelegateBridge field when set.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSilkRoads : BaseProto
	{
		
		public ulong roleId;
		
		public System.Byte status;
		
		public uint time;
		
		public List<PSilkRoadsBox> boxes;
		
		public List<PGoodsSimple> startReward;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		public PSilkRoads()
		{
			// Both lists are created before the bridge check, so they exist even when the bridge
			// handles construction. read appends to them rather than replacing them, so calling
			// read twice on one instance accumulates entries.
			this.boxes = new List<PSilkRoadsBox>();
			this.startReward = new List<PGoodsSimple>();
			XLua.DelegateBridge dlg = PSilkRoads._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			this.roleId = proto_util.readULong(msdata);
			this.status = proto_util.readUByte(msdata);
			this.time = proto_util.readUInt(msdata);
			// boxes must be read before startReward, matching the order in write.
			PSilkRoadsBox.readLoop(msdata, this.boxes);
			PGoodsSimple.readLoop(msdata, this.startReward);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeULong(msdata, this.roleId);
			proto_util.writeUByte(msdata, this.status);
			proto_util.writeUInt(msdata, this.time);
			PSilkRoadsBox.writeLoop(msdata, this.boxes);
			PGoodsSimple.writeLoop(msdata, this.startReward);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSilkRoads> p)
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Every record is freshly constructed, so its nested lists start empty before its read
			// fills them.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSilkRoads t = new PSilkRoads();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSilkRoads> p)
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Only this outer count is narrowed to short here. The nested lists get their own
			// counts from the element writers.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSilkRoads el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSilkRoads)(enumerator.Current));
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
		
		public PSilkRoads ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1940(this);
			}
			// The clone shares the boxes and startReward list objects with the original, so adding
			// to or changing an element through one is visible through the other.
			return ((PSilkRoads)(base.MemberwiseClone()));
		}
		
		public PSilkRoads DeepCopy()
		{
			XLua.DelegateBridge dlg = PSilkRoads.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1940(this);
			}
			// DeepCopy avoids that sharing. read builds new lists of new elements, so the copy
			// shares no nested objects with the source.
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSilkRoads ret = new PSilkRoads();
			ret.read(ms);
			return ret;
		}
	}
}
