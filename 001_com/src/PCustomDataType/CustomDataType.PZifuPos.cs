/*
 * Converts a position record to and from bytes in a MemoryStream through Proto.proto_util. The
 * record is three single-byte fields followed by a counted list of PGoodsSimple items. read and
 * write must visit the fields in the same order because the bytes carry no field tags. readLoop
 * and writeLoop frame a list of these records with a short count, and DeepCopy writes one record
 * to a fresh stream and reads it back.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZifuPos : Proto.BaseProto
    {
        public byte pos;/// < 字符位置
        public byte type;/// <  类型
        public byte state;/// < 打开关闭状态
        /// <summary>
        /// The constructor fills this with an empty list. read appends to it rather than replacing
        /// it, so reading into an instance that already holds items keeps the old ones in front of
        /// the new.
        /// </summary>
        public System.Collections.Generic.List<PGoodsSimple> data;

        public PZifuPos()
        {
            data = new System.Collections.Generic.List<PGoodsSimple>();
        }

        //read
        public void read(System.IO.MemoryStream msdata)
        {
            this.pos = Proto.proto_util.readUByte(msdata);
            this.type = Proto.proto_util.readUByte(msdata);
            this.state = Proto.proto_util.readUByte(msdata);
            // The goods list comes after the three bytes, matching the order in write.
            PGoodsSimple.readLoop(msdata, data);
        }

        //write data to memooryStream
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.pos);
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUByte(msdata, this.state);
            PGoodsSimple.writeLoop(msdata, data);
        }


        //read loop
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZifuPos> p)
        {
            // If the count read is zero or negative, the loop runs no times and p is left as it
            // was.
            int _nLen = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < _nLen; ++i)
            {
                PZifuPos keyVal = new PZifuPos();
                keyVal.read(msdata);
                p.Add(keyVal);
            }
        }

        //write loop
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZifuPos> p)
        {
            // The count goes out as a short, so p.Count must be at most 32767 for readLoop to read
            // the same number back.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZifuPos keyVal in p)
            {
                keyVal.write(msdata);
            }
        }

//shallowCopy
public PZifuPos ShallowCopy()
{
    // MemberwiseClone copies the three bytes but shares the data list, so adding to or removing
    // from the list shows in both objects.
    return (PZifuPos)this.MemberwiseClone();
}
//deepCopy
public PZifuPos DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// write leaves the position after the last byte, so without this rewind read would start past
	// the data it needs.
	tStream.Position = 0;
	PZifuPos retObj = new PZifuPos();
	retObj.read(tStream);
	return retObj;
}
}

}
