/*
 * Holds summonType and the bHour, bMin, eHour and eMin bytes, which are the same five fields in
 * the same order as the tail of PSummonBoss. It reads and writes them as unsigned bytes through
 * Proto.proto_util. readLoop and writeLoop frame a list as a short count plus records, and
 * DeepCopy round-trips through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSummonBossTrack
	{
		public byte summonType;
		public byte bHour;
		public byte bMin;
		public byte eHour;
		public byte eMin;

		public PSummonBossTrack ()
		{
		}
		
		/// <summary>
		/// Each field is one readUByte call, so the read order here must mirror write exactly.
		/// </summary>
		public void read(System.IO.MemoryStream msdata){
			summonType = Proto.proto_util.readUByte (msdata);
			bHour = Proto.proto_util.readUByte (msdata);
			bMin = Proto.proto_util.readUByte (msdata);
			eHour = Proto.proto_util.readUByte (msdata);
			eMin = Proto.proto_util.readUByte (msdata);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUByte (msdata,summonType);
			Proto.proto_util.writeUByte (msdata,bHour);
			Proto.proto_util.writeUByte (msdata,bMin);
			Proto.proto_util.writeUByte (msdata,eHour);
			Proto.proto_util.writeUByte (msdata,eMin);
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSummonBossTrack> p ){
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSummonBossTrack item = new PSummonBossTrack();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSummonBossTrack> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		public PSummonBossTrack ShallowCopy()
		{
			return (PSummonBossTrack)this.MemberwiseClone();
		}
		
		/// <summary>
		/// All fields are bytes, so this gives the same result as ShallowCopy, but at the cost of a
		/// stream allocation.
		/// </summary>
		public PSummonBossTrack DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSummonBossTrack newObj = new PSummonBossTrack();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
