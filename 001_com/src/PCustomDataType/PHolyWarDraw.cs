/*
 * Converts one holy-war draw entry, made of a pos byte, a goodsId and a num, to and from a
 * MemoryStream, and does the same for count-prefixed lists of entries. The list helpers and
 * DeepCopy all go through the single-entry read and write, so the field order in those two methods
 * sets the wire layout.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PHolyWarDraw : Proto.BaseProto
    {
    
        public byte pos;
        public uint goodsId;
        public uint num;
    	
    	public PHolyWarDraw(){
	    }
        
        /// <summary>
        /// Reads the fields in the same order that write emits them (pos, goodsId, num); any
        /// mismatch would shift every later value.
        /// </summary>
        public void read(MemoryStream msdata)
        {
			pos = Proto.proto_util.readUByte(msdata);
			goodsId = Proto.proto_util.readUInt(msdata);
			num = Proto.proto_util.readUInt(msdata);
        }
        
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeUInt(msdata, goodsId);
			Proto.proto_util.writeUInt(msdata, num);
 }

        /// <summary>
        /// Adds to p without clearing it first. A count of zero or less reads no entries.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PHolyWarDraw> p)
        {
			short size = Proto.proto_util.readShort(msdata);
			int i = 0;
            for (; i < size; i++)
			{
                var data = new PHolyWarDraw();
                data.read(msdata);
                p.Add(data);
            }
        }

		public static void writeLoop(MemoryStream msdata, List<PHolyWarDraw> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var data in p)
			{
                data.write(msdata);
            }
		}

	        /// <summary>
	        /// Every field is a value type, so the clone shares no state with the original.
	        /// </summary>
	        public PHolyWarDraw ShallowCopy()
	        {
	            return (PHolyWarDraw)this.MemberwiseClone();
	        }
	
	        /// <summary>
	        /// Makes a copy by writing to a temporary stream and reading back. The stream must be
	        /// rewound to 0 because write leaves the position at the end.
	        /// </summary>
	        public PHolyWarDraw DeepCopy()
	        {
	    	    MemoryStream tmpStream = new MemoryStream();
		        this.write(tmpStream);
		        tmpStream.Position = 0;
		        PHolyWarDraw p = new PHolyWarDraw();
		        p.read(tmpStream);
	            return p;
	        }
    }
}
