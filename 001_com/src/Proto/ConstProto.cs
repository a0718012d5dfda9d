/*
 * Holds the module 52 command ids as constants. Each value follows module * 256 + sub; for
 * example, _52_14 is 52 * 256 + 14 = 13326. Sub 12 has no constant here.
 */
namespace Proto
{
    /// <summary>
    /// Command ids of module 52 (flowers) that FlowerControl registers: module * 256 + sub.
    /// </summary>
    public class ConstProto
    {
        public const uint _52_1 = 13313;
        public const uint _52_2 = 13314;
        public const uint _52_3 = 13315;
        public const uint _52_4 = 13316;
        public const uint _52_5 = 13317;
        public const uint _52_6 = 13318;
        public const uint _52_7 = 13319;
        public const uint _52_8 = 13320;
        public const uint _52_9 = 13321;
        public const uint _52_10 = 13322;
        public const uint _52_11 = 13323;
        public const uint _52_13 = 13325;
        public const uint _52_14 = 13326;
    }
}
