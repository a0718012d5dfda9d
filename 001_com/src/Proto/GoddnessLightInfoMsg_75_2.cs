/*
 * Decodes a five-field message in a fixed order: byte type, uint restTime, uint awardExp, then the
 * bytes blessState and coupleAddition.
 */
using System.IO;

namespace Proto
{
    public class GoddnessLightInfoMsg_75_2 : BaseProto
    {
        public GoddnessLightInfoMsg_75_2()
        {
        }

        public static int getCode()
        {
            return 19202;
        }

        /// <summary>
        /// Each read starts where the previous one stopped, so swapping any two reads would
        /// misalign every later field.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            restTime = proto_util.readUInt(msdata);
            awardExp = proto_util.readUInt(msdata);
            blessState = proto_util.readUByte(msdata);
            coupleAddition = proto_util.readUByte(msdata);
        }

        public byte type;
        public uint restTime;
        public uint awardExp;
        public byte blessState;
        public byte coupleAddition;
    }
}
