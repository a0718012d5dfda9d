/*
 * Decodes code, taskId and state, then a list of PTaskNpc entries, then remainTime and star.
 * getCode returns 0x602, which is 6 * 256 + 2.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskAcceptMsg_6_2 : BaseProto
    {
        public ushort code;
        public uint taskId;
        public byte state;
        public List<PTaskNpc> npcInfo = new List<PTaskNpc>();
        public uint remainTime;
        public byte star;

        public static int getCode()
        {
            return 0x602;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.taskId = proto_util.readUInt(msdata);
            this.state = proto_util.readUByte(msdata);
            // The npcInfo list sits in the middle of the message, so remainTime and star are read
            // correctly only once readLoop has consumed all of its entries.
            PTaskNpc.readLoop(msdata, this.npcInfo);
            this.remainTime = proto_util.readUInt(msdata);
            this.star = proto_util.readUByte(msdata);
        }
    }
}
