/*
 * Wraps a single POtherDefAttr and passes reading and writing straight to it, so a PBattleInfo
 * takes up exactly the bytes of that attribute record on the stream. The list helpers put a short
 * count in front of the records.
 */
namespace PCustomDataType
{
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [System.Serializable]
    public class PBattleInfo : BaseProto
    {
        public PBattleInfo()
        {
            // attr is created up front because read fills the existing object rather than creating
            // one.
            this.attr = new POtherDefAttr();
        }

        public void read(MemoryStream msdata)
        {
            this.attr.read(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PBattleInfo> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PBattleInfo item = new PBattleInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PBattleInfo ShallowCopy()
        {
            // The clone shares attr with the original; DeepCopy is the way to get a separate attr.
            return (PBattleInfo) base.MemberwiseClone();
        }

        public PBattleInfo DeepCopy()
        {
            MemoryStream msdata = new MemoryStream();
            this.write(msdata);
            msdata.Position = 0L;
            PBattleInfo info = new PBattleInfo();
            info.read(msdata);
            return info;
        }

        public void write(MemoryStream msdata)
        {
            this.attr.write(msdata);
        }

        public static void writeLoop(MemoryStream msdata, List<PBattleInfo> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PBattleInfo info in p)
            {
                info.write(msdata);
            }
        }

        public POtherDefAttr attr;
    }
}
