/*
 * Holds bossType, hour and min as unsigned bytes and moves them to and from a MemoryStream through
 * Proto.proto_util. readLoop and writeLoop wrap lists in a short count, and DeepCopy uses a write,
 * rewind and read round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSummonNextTime
	{
		public byte bossType;
		public byte hour;
		public byte min;

		public PSummonNextTime ()
		{
		}
		
		public void read(System.IO.MemoryStream msdata){
			bossType = Proto.proto_util.readUByte (msdata);
			hour = Proto.proto_util.readUByte (msdata);
			min = Proto.proto_util.readUByte (msdata);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUByte (msdata,bossType);
			Proto.proto_util.writeUByte (msdata,hour);
			Proto.proto_util.writeUByte (msdata,min);
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSummonNextTime> p ){
			// Each pass creates a new instance and reads its three fields. For example, a count of
			// 2 runs read twice and adds two items to p, leaving the stream just after the second
			// min.
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSummonNextTime item = new PSummonNextTime();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSummonNextTime> p){
			// The count is written before the items, matching the order readLoop expects.
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		public PSummonNextTime ShallowCopy()
		{
			return (PSummonNextTime)this.MemberwiseClone();
		}
		
		public PSummonNextTime DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSummonNextTime newObj = new PSummonNextTime();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
