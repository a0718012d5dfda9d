/*
 * Serializes a trade record of name, price and time to and from a MemoryStream with proto_util,
 * and moves lists of such records as a 16-bit count followed by each record in turn. DeepCopy
 * reuses that same encoding to build an independent copy.
 */
#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	[System.Serializable]
	public class PTradeLog : BaseProto
	{
	        public string name;
	        public System.UInt32 price;
	        public System.UInt32 time;


		public PTradeLog ()
		{
name = string.Empty;

		}


		public void read(MemoryStream msdata)
		{
// Fields are read in the same order that write emits them; changing one order without the other
// misaligns every later field.
name = proto_util.readString(msdata);
price = proto_util.readUInt(msdata);
time = proto_util.readUInt(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeString(msdata, name);
proto_util.writeUInt(msdata, price);
proto_util.writeUInt(msdata, time);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTradeLog> p)
        {
            // A negative count read from the stream makes the loop run zero times, leaving p
            // unchanged.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTradeLog v = new PCustomDataType.PTradeLog();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTradeLog> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTradeLog v in p){
             v.write(msdata);
            }
        }
        public PTradeLog ShallowCopy(){
            return (PTradeLog)this.MemberwiseClone();
        }
        public PTradeLog DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTradeLog copy = new PTradeLog();
            copy.read(ms);
            return copy;
        }
	}
}
