/*
 * Decodes two consecutive PGoodsSimple lists, list first and extraReward second, each filled by
 * PGoodsSimple.readLoop.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRobberRewardMsg_31_55 : BaseProto
    {

        public List<PCustomDataType.PGoodsSimple> list;

        public List<PCustomDataType.PGoodsSimple> extraReward;

        public GuildRobberRewardMsg_31_55() : base()
        {
            // Both lists are created here so read can fill them without null checks.
            list = new List<PCustomDataType.PGoodsSimple>();
            extraReward = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 7991;

        }



        public new void read(MemoryStream msdata)
        {
            PCustomDataType.PGoodsSimple.readLoop(msdata,  list);
            // Swapping these two calls would put each list's entries into the other.
            PCustomDataType.PGoodsSimple.readLoop(msdata,  extraReward);
        }
    }
}
