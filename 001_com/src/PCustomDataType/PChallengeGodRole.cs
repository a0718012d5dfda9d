/*
 * Pairs a serverId with a nested PRobot and serializes both to a MemoryStream: the uint goes
 * through Proto.proto_util and the robot through its own read and write. readLoop and writeLoop
 * handle short-counted lists, and DeepCopy clones through a write/read round trip.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChallengeGodRole : Proto.BaseProto
    {
        public PChallengeGodRole() : base()
        {
            // robot is created up front because read fills the existing instance instead of
            // assigning a new one.
            robot = new PRobot();

        }

        public void read(System.IO.MemoryStream msdata)
        {

            serverId = Proto.proto_util.readUInt(msdata);
            robot.read(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUInt(msdata, serverId);
            // robot must be non-null here, since calling write on a null field throws
            // NullReferenceException.
            robot.write(msdata);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChallengeGodRole> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChallengeGodRole proto = new PChallengeGodRole();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChallengeGodRole> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChallengeGodRole ShallowCopy()
        {
            // The shallow copy shares the same PRobot object with the original.
            return (PChallengeGodRole)this.MemberwiseClone();
        }

        public PChallengeGodRole DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChallengeGodRole clone = new PChallengeGodRole();
            clone.read(tmpStream);
            return clone;
        }
        // 服务器Id
        public uint serverId;

        // 仿真玩家信息
        public PRobot robot;

    }
}
