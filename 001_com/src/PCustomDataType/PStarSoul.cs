/*
 * Serialises a bool, a byte, an unsigned int, a list of PEquipAppraise entries and a trailing
 * byte, in that order on both read and write. The nested list is handled by PEquipAppraise's own
 * readLoop and writeLoop, so its framing is whatever those methods use. DeepCopy replays write
 * into a new instance, while ShallowCopy leaves smeltAttr shared with the original.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PStarSoul : BaseProto {
        public bool isLocked;
        public byte smeltLvl;
        public uint proAdd;
        public List<PEquipAppraise> smeltAttr = new List<PEquipAppraise>();
        public byte carveColor;
        public void read(MemoryStream msdata) {
            isLocked = proto_util.readBool(msdata);
            smeltLvl = proto_util.readUByte(msdata);
            proAdd = proto_util.readUInt(msdata);
            // smeltAttr is passed in, not replaced, so the list the instance already owns receives
            // the entries, and it must sit between proAdd and carveColor to match write.
            PEquipAppraise.readLoop(msdata, smeltAttr);
            carveColor = proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeBool(msdata, isLocked);
            proto_util.writeUByte(msdata, smeltLvl);
            proto_util.writeUInt(msdata, proAdd);
            PEquipAppraise.writeLoop(msdata, smeltAttr);
            proto_util.writeUByte(msdata, carveColor);
        }
        public static void readLoop(MemoryStream msdata, List<PStarSoul> p) {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStarSoul element = new PStarSoul();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStarSoul> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PStarSoul ShallowCopy() {
            return (PStarSoul)this.MemberwiseClone();
        }
        public PStarSoul DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStarSoul retInstance = new PStarSoul();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
