#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// Dungeon entry laid out as id (4 bytes) and then three single bytes, useTimes, totalTimes and
	/// star, for 7 bytes per entry.
	/// </summary>
	[System.Serializable]
	public class PTeamDungeon : BaseProto
	{
	        public System.UInt32 id;
	        public System.Byte useTimes;
	        public System.Byte totalTimes;
	        public System.Byte star;


		/// <summary>
		/// The constructor does nothing, so all four fields start at zero.
		/// </summary>
		public PTeamDungeon ()
		{

		}


		public void read(MemoryStream msdata)
		{
id = proto_util.readUInt(msdata);
useTimes = proto_util.readUByte(msdata);
totalTimes = proto_util.readUByte(msdata);
star = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUInt(msdata, id);
proto_util.writeUByte(msdata, useTimes);
proto_util.writeUByte(msdata, totalTimes);
proto_util.writeUByte(msdata, star);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamDungeon> p)
        {
            // The count is read as signed, so zero or less gives no entries; entries are appended
            // to p.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamDungeon v = new PCustomDataType.PTeamDungeon();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamDungeon> p)
        {
            // Only lists of at most 32767 entries keep the same count through the Int16 cast.
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamDungeon v in p){
             v.write(msdata);
            }
        }
        /// <summary>
        /// Every field is a value type, so the memberwise clone is already fully separate from the
        /// original.
        /// </summary>
        public PTeamDungeon ShallowCopy(){
            return (PTeamDungeon)this.MemberwiseClone();
        }
        public PTeamDungeon DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamDungeon copy = new PTeamDungeon();
            copy.read(ms);
            return copy;
        }
	}
}
