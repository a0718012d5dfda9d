/*
 * Serializes two record types with proto_util. One is a bag log of name, goods id and a one-byte
 * count. The other is a selection holding a colour byte plus a nested list of PGoodsSimple, which
 * is written inside the record through that type's own readLoop and writeLoop. Lists of either
 * type travel as a 16-bit count followed by each item, and DeepCopy round-trips an item through a
 * fresh stream.
 */
#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	[System.Serializable]
	public class PTreaBagLog : BaseProto
	{
	        public string name;
	        public System.UInt32 goodsId;
	        public System.Byte num;


		public PTreaBagLog ()
		{
name = string.Empty;

		}


		public void read(MemoryStream msdata)
		{
name = proto_util.readString(msdata);
goodsId = proto_util.readUInt(msdata);
// num is a single unsigned byte on the wire, so it holds 0 to 255.
num = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeString(msdata, name);
proto_util.writeUInt(msdata, goodsId);
proto_util.writeUByte(msdata, num);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTreaBagLog> p)
        {
            // Items are appended to p, so any entries already in the list stay in front of the
            // newly read ones.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTreaBagLog v = new PCustomDataType.PTreaBagLog();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTreaBagLog> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTreaBagLog v in p){
             v.write(msdata);
            }
        }
        public PTreaBagLog ShallowCopy(){
            return (PTreaBagLog)this.MemberwiseClone();
        }
        public PTreaBagLog DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewinding is needed because write leaves the position at the end of the stream,
            // where read would find no data.
            ms.Position = 0;
            PTreaBagLog copy = new PTreaBagLog();
            copy.read(ms);
            return copy;
        }
	}

	[System.Serializable]
	public class PTreaBagSelect : BaseProto
	{
	        public System.Byte color;
	        public System.Collections.Generic.List<PCustomDataType.PGoodsSimple> goodsList;


		public PTreaBagSelect ()
		{
// The list is allocated here so a new instance can be read into or written right away, and
// DeepCopy's fresh copy starts with an empty list.
this.goodsList = new System.Collections.Generic.List<PCustomDataType.PGoodsSimple>();

		}


		public void read(MemoryStream msdata)
		{
color = proto_util.readUByte(msdata);
PCustomDataType.PGoodsSimple.readLoop(msdata, this.goodsList);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUByte(msdata, color);
PCustomDataType.PGoodsSimple.writeLoop(msdata, this.goodsList);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTreaBagSelect> p)
        {
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTreaBagSelect v = new PCustomDataType.PTreaBagSelect();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTreaBagSelect> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTreaBagSelect v in p){
             v.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the same goodsList object, so adding to one copy's list changes the
        /// other's.
        /// </summary>
        public PTreaBagSelect ShallowCopy(){
            return (PTreaBagSelect)this.MemberwiseClone();
        }
        public PTreaBagSelect DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTreaBagSelect copy = new PTreaBagSelect();
            copy.read(ms);
            return copy;
        }
	}
}
