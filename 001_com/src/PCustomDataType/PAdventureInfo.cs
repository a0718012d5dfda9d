/*
 * Serializes a record of an id, two status bytes, roleId, level, job, sex, name, guildId and
 * guildName, followed by a nested list of PTrumpSnapshot entries. read and write walk the fields
 * in one fixed order. The nested list is handed to PTrumpSnapshot's own loop helpers, so its count
 * prefix and entries close each record. DeepCopy relies on this pairing to produce a copy with its
 * own trumps list.
 */
using System.IO;
using System.Collections.Generic;
using System;
using Proto;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PAdventureInfo : BaseProto
	{
	 	public uint adventureId;
		public byte status;
		public byte rewardState;
		public ulong roleId;
		public ushort level;
		public byte job;
		public byte sex;
		public string name;
		public uint guildId;
		public string guildName;
		public List<PTrumpSnapshot> trumps;
		
		/// <summary>
		/// trumps must exist before read runs, because PTrumpSnapshot.readLoop receives it as the
		/// list to fill.
		/// </summary>
		public PAdventureInfo()
		{
			name = string.Empty;
			guildName = string.Empty;
			trumps = new List<PTrumpSnapshot>();
		}
		
		public void read(MemoryStream msdata)
		{
			adventureId = proto_util.readUInt(msdata);
			status = proto_util.readUByte(msdata);
			rewardState = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			level = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			guildId = proto_util.readUInt(msdata);
			guildName = proto_util.readString(msdata);
			// The snapshot list comes last, so any field added after it must also be written after
			// the writeLoop call.
			PTrumpSnapshot.readLoop(msdata, trumps);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata , adventureId);
			proto_util.writeUByte(msdata , status);
			proto_util.writeUByte(msdata , rewardState);
			proto_util.writeULong(msdata , roleId);
			proto_util.writeUShort(msdata , level);
			proto_util.writeUByte(msdata , job);
			proto_util.writeUByte(msdata , sex);
			proto_util.writeString(msdata , name);
			proto_util.writeUInt(msdata , guildId);
			proto_util.writeString(msdata , guildName);
			PTrumpSnapshot.writeLoop(msdata , trumps);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAdventureInfo> p) 
		{   
			// Each record is read whole before the next one begins. For example, a count of 2
			// reads two full records, each ending with its own snapshot list.
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAdventureInfo tmp = new PAdventureInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAdventureInfo> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAdventureInfo tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAdventureInfo ShallowCopy()
        {
            return (PAdventureInfo)this.MemberwiseClone();
        }

        public PAdventureInfo DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAdventureInfo tmp = new PAdventureInfo();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
