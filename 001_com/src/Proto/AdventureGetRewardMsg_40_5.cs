/*
 * Decodes a reward message: a status code, three unsigned counts and then a list of
 * PAdventureReward entries, read in strict stream order with no checksum test.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureGetRewardMsg_40_5 : BaseProto
    {
        public ushort code;
        public uint adventureId;
        public uint goldReward;
        public uint expeditionReward;
        public List<PCustomDataType.PAdventureReward> betReward;

        public AdventureGetRewardMsg_40_5()
        {
            // Built here so betReward is non-null before read runs; readLoop then fills this same
            // list instead of creating one.
            this.betReward = new List<PCustomDataType.PAdventureReward>();
        }

        public static int getCode()
        {
            return 10245;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.adventureId = proto_util.readUInt(msdata);
            this.goldReward = proto_util.readUInt(msdata);
            this.expeditionReward = proto_util.readUInt(msdata);
            PCustomDataType.PAdventureReward.readLoop(msdata, this.betReward);
        }
    }
}
