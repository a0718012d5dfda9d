/*
 * Describes one entry with eight numeric fields: three bytes, three ushorts and two uints
 * interleaved. read and write pass them through proto_util in one shared order. The static list
 * helpers prefix a list with a signed short count and then write or read each entry in turn.
 * DeepCopy reuses that byte format to produce an independent object. Each member defers to its own
 * static XLua.DelegateBridge when that bridge is set and skips the C# body.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PShopItem : BaseProto
	{
		
		public System.Byte pos;
		
		public System.Byte type;
		
		public uint goodsId;
		
		public ushort num;
		
		public ushort count;
		
		public ushort countLimit;
		
		public System.Byte priceType;
		
		public uint price;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		/// <summary>
		/// This class has no reference fields, so the constructor only runs the bridge check.
		/// </summary>
		public PShopItem()
		{
			XLua.DelegateBridge dlg = PShopItem._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// This order is the wire format. write must emit pos, type, goodsId, num, count,
			// countLimit, priceType and price in exactly this sequence for the two methods to stay
			// compatible.
			this.pos = proto_util.readUByte(msdata);
			this.type = proto_util.readUByte(msdata);
			this.goodsId = proto_util.readUInt(msdata);
			this.num = proto_util.readUShort(msdata);
			this.count = proto_util.readUShort(msdata);
			this.countLimit = proto_util.readUShort(msdata);
			this.priceType = proto_util.readUByte(msdata);
			this.price = proto_util.readUInt(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUByte(msdata, this.pos);
			proto_util.writeUByte(msdata, this.type);
			proto_util.writeUInt(msdata, this.goodsId);
			proto_util.writeUShort(msdata, this.num);
			proto_util.writeUShort(msdata, this.count);
			proto_util.writeUShort(msdata, this.countLimit);
			proto_util.writeUByte(msdata, this.priceType);
			proto_util.writeUInt(msdata, this.price);
		}
		
		public static void readLoop(MemoryStream msdata, List<PShopItem> p)
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// Each iteration builds a new PShopItem, so no two list entries share an instance. A
			// count of zero or less leaves p as it was, and parsed items are appended to whatever
			// p already holds.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PShopItem t = new PShopItem();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PShopItem> p)
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// The count is narrowed to short. With 33000 entries it becomes -32536, so readLoop
			// would read nothing even though 33000 bodies follow.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PShopItem el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PShopItem)(enumerator.Current));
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
		
		public PShopItem ShallowCopy()
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1939(this);
			}
			// A memberwise clone is enough here because every field is a value type.
			return ((PShopItem)(base.MemberwiseClone()));
		}
		
		public PShopItem DeepCopy()
		{
			XLua.DelegateBridge dlg = PShopItem.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1939(this);
			}
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			// This rewind is required so that read starts at the first byte written rather than at
			// the end of the stream.
			ms.Position = 0;
			PShopItem ret = new PShopItem();
			ret.read(ms);
			return ret;
		}
	}
}
