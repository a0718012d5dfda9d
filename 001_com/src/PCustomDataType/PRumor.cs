/*
 * Serializes a PRumor, which holds a list of PString entries, to and from a MemoryStream, either
 * singly or as a counted list, and copies it. Each method first checks its static XLua
 * DelegateBridge field, and if that field is set, the method hands the call to it and skips its
 * own body.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PRumor : BaseProto
	{

		public List<PString> element;
		public PRumor()
		{
			element = new List<PString>();
		}
		public void read(MemoryStream msdata)
		{
			if(null != __Hotfix0_read)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			PString.readLoop(msdata, element);
		}


		public void write(MemoryStream msdata)
		{
			if(null != __Hotfix0_write)
			{
				__Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			PString.writeLoop(msdata, element);
		}


		/// <summary>
		/// Reads a 16-bit count, then reads that many instances in order and appends them to p
		/// without clearing it; a count of zero or less adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PRumor> p)
		{
			if(null != __Hotfix0_readLoop)
			{
				__Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			short num = proto_util.readShort(msdata);
			for (int i = 0; i < num; ++i)
			{
				PRumor pInst = new PRumor();
				pInst.read(msdata);
				p.Add(pInst);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PRumor> p)
		{
			if(null != __Hotfix0_writeLoop)
			{
				__Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
				return;
			}
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRumor pInst in p)
			{
				pInst.write(msdata);
			}
		}


		public PRumor ShallowCopy()
		{
			if(null != __Hotfix0_ShallowCopy)
			{
				return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1931(this);
			}
			// The clone shares the same element list object, so a change made through one instance
			// shows in the other.
			return (PRumor) this.MemberwiseClone();
		}


		public PRumor DeepCopy()
		{
			if(null != __Hotfix0_DeepCopy)
			{
				return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1931(this);
			}
			// Copies by writing to a new stream and reading it back into a new instance, which
			// gets its own list.
			MemoryStream stream = new MemoryStream();
			write(stream);
			// Rewinds the stream, since read would otherwise start at the end of the data just
			// written.
			stream.Position = 0;
			PRumor cloneObj = new PRumor();
			cloneObj.read(stream);
			return cloneObj;
		}
		private static XLua.DelegateBridge _c__Hotfix0_ctor; private static XLua.DelegateBridge __Hotfix0_read; private static XLua.DelegateBridge __Hotfix0_write; private static XLua.DelegateBridge __Hotfix0_readLoop; private static XLua.DelegateBridge __Hotfix0_writeLoop; private static XLua.DelegateBridge __Hotfix0_ShallowCopy; private static XLua.DelegateBridge __Hotfix0_DeepCopy; 
	}
}
