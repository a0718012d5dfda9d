/*
 * Serializes a PSeed, an id and a count held as two uints, to and from a MemoryStream, either
 * singly or as a list with a count in front, and makes shallow copies. Each method defers to its
 * static XLua DelegateBridge when that field is set.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PSeed
	{

		//物种id
		public uint id;
		//数量
		public uint num;
		public PSeed()
		{
		}
		public void read(MemoryStream msdata)
		{
			if(null != __Hotfix0_read)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The fields are read in the same order that write stores them, id then num, so
			// changing one order without the other breaks the format.
			id = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			if(null != __Hotfix0_write)
			{
				__Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, num);
		}


		public static void readLoop(MemoryStream msdata, List<PSeed> p)
		{
			if(null != __Hotfix0_readLoop)
			{
				__Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			// A 16-bit count, written by writeLoop, comes before the entries; zero or a negative
			// count yields none.
			short num = proto_util.readShort(msdata);
			for (int i = 0; i < num; ++i)
			{
				PSeed pInst = new PSeed();
				pInst.read(msdata);
				p.Add(pInst);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSeed> p)
		{
			if(null != __Hotfix0_writeLoop)
			{
				__Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSeed pInst in p)
			{
				pInst.write(msdata);
			}
		}


		public PSeed ShallowCopy()
		{
			if(null != __Hotfix0_ShallowCopy)
			{
				return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1935(this);
			}
			// Both fields are value types, so the copy is independent of the original.
			return (PSeed) this.MemberwiseClone();
		}
		private static XLua.DelegateBridge _c__Hotfix0_ctor; private static XLua.DelegateBridge __Hotfix0_read; private static XLua.DelegateBridge __Hotfix0_write; private static XLua.DelegateBridge __Hotfix0_readLoop; private static XLua.DelegateBridge __Hotfix0_writeLoop; private static XLua.DelegateBridge __Hotfix0_ShallowCopy; 
	}
}
