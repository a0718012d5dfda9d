/*
 * Holds a byte, three uints and a flag byte, followed by one embedded PGoodsSimple. read and write
 * handle the numeric fields and then pass the same stream to the reward's own read or write.
 * Unlike a list, the embedded reward has no count prefix and is written inline. readLoop and
 * writeLoop frame lists of boxes with a signed short count. Each member first checks its own
 * static XLua.DelegateBridge and skips the body when one is set.
 */
namespace PCustomDataType
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	
	
	[System.Serializable()]
	public class PSilkRoadsBox : BaseProto
	{
		
		public System.Byte pos;
		
		public uint goodsId;
		
		public uint num;
		
		public uint nowNum;
		
		public System.Byte isHelp;
		
		public PGoodsSimple reward;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_read;

		private static XLua.DelegateBridge __Hotfix0_write;

		private static XLua.DelegateBridge __Hotfix0_readLoop;

		private static XLua.DelegateBridge __Hotfix0_writeLoop;

		private static XLua.DelegateBridge __Hotfix0_ShallowCopy;

		private static XLua.DelegateBridge __Hotfix0_DeepCopy;

		public PSilkRoadsBox()
		{
			// reward is allocated before the bridge check, so read can always fill it in place.
			this.reward = new PGoodsSimple();
			XLua.DelegateBridge dlg = PSilkRoadsBox._c__Hotfix0_ctor;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp16(this);
				return;
			}
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_read;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			this.pos = proto_util.readUByte(msdata);
			this.goodsId = proto_util.readUInt(msdata);
			this.num = proto_util.readUInt(msdata);
			this.nowNum = proto_util.readUInt(msdata);
			this.isHelp = proto_util.readUByte(msdata);
			// The reward's bytes follow isHelp directly. read updates the existing reward object
			// rather than swapping in a new one, so any outside reference to reward sees the new
			// values.
			this.reward.read(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_write;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUByte(msdata, this.pos);
			proto_util.writeUInt(msdata, this.goodsId);
			proto_util.writeUInt(msdata, this.num);
			proto_util.writeUInt(msdata, this.nowNum);
			proto_util.writeUByte(msdata, this.isHelp);
			this.reward.write(msdata);
		}
		
		public static void readLoop(MemoryStream msdata, List<PSilkRoadsBox> p)
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_readLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// A count of zero or below reads nothing. Each parsed box is appended after the
			// existing items in p.
			int cnt = proto_util.readShort(msdata);
			for (int i = 0; (i < cnt); i = (i + 1))
			{
				PSilkRoadsBox t = new PSilkRoadsBox();
				t.read(msdata);
				p.Add(t);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSilkRoadsBox> p)
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_writeLoop;
			if (null != dlg)
			{
				dlg.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// A list longer than 32767 boxes overflows this cast, and the count that readLoop
			// reads back no longer matches what follows.
			proto_util.writeShort(msdata, ((short)(p.Count)));
			IEnumerator enumerator = p.GetEnumerator();
			PSilkRoadsBox el;
			try
			{
				while (enumerator.MoveNext())
				{
					el = ((PSilkRoadsBox)(enumerator.Current));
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
		
		public PSilkRoadsBox ShallowCopy()
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_ShallowCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1125(this);
			}
			// The clone keeps the same reward instance as the original, so changes to one reward
			// show up in both boxes.
			return ((PSilkRoadsBox)(base.MemberwiseClone()));
		}
		
		public PSilkRoadsBox DeepCopy()
		{
			XLua.DelegateBridge dlg = PSilkRoadsBox.__Hotfix0_DeepCopy;
			if (null != dlg)
			{
				return dlg.__Gen_Delegate_Imp1125(this);
			}
			// Serializing and reading back gives the copy its own reward object, created by the
			// new box's constructor and filled by read.
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSilkRoadsBox ret = new PSilkRoadsBox();
			ret.read(ms);
			return ret;
		}
	}
}
