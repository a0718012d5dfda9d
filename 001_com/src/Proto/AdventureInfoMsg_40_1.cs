/*
 * Decodes a message of nine scalar fields followed by a list of PAdventureInfo records. read takes
 * each value in the order listed, so reordering any call shifts every later field.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureInfoMsg_40_1 : BaseProto
    {
        public ushort code;
        public byte restTimes;
        public ushort price;
        public byte adventureState;
        public byte isFirst;
        public uint adventureTime;
        public uint hpRate;
        public ushort level;
        public byte canMopUp;
        public List<PCustomDataType.PAdventureInfo> activeAdventures;

        public AdventureInfoMsg_40_1()
        {
            this.activeAdventures = new List<PCustomDataType.PAdventureInfo>();
        }

        public static int getCode()
        {
            return 10241;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // restTimes is read as a single byte here, while AdventureResetMsg_40_4 reads its
            // restTimes as a ushort, so the two layouts are not interchangeable.
            this.restTimes = proto_util.readUByte(msdata);
            this.price = proto_util.readUShort(msdata);
            this.adventureState = proto_util.readUByte(msdata);
            this.isFirst = proto_util.readUByte(msdata);
            this.adventureTime = proto_util.readUInt(msdata);
            this.hpRate = proto_util.readUInt(msdata);
            this.level = proto_util.readUShort(msdata);
            this.canMopUp = proto_util.readUByte(msdata);
            // The list comes last; readLoop fills the activeAdventures list built in the
            // constructor.
            PCustomDataType.PAdventureInfo.readLoop(msdata, this.activeAdventures);
        }
    }
}
