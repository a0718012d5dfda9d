/*
 * Carries one rob entry: a byte id and count, the resources it needs as PResourceRobItem records,
 * and a reward list of PGoodsSimple. read and write walk the same field order over a MemoryStream
 * and nest the list types' own readLoop and writeLoop. DeepCopy reuses that pair to rebuild an
 * independent object, while ShallowCopy leaves both lists shared. Every method defers to its
 * static XLua bridge whenever that bridge is non-null.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PResourceRob : BaseProto
    {
        public byte id;
        public byte count;
        /// <summary>
        /// Filled by PResourceRobItem.readLoop, which appends, so entries already in the list are
        /// kept.
        /// </summary>
        public List<PResourceRobItem> needResource;
        public List<PGoodsSimple> reward;

        public PResourceRob()
        {
            // Both lists are built before the constructor hotfix runs, so the hotfix never sees
            // them null.
            this.needResource = new List<PResourceRobItem>();
            this.reward = new List<PGoodsSimple>();
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        public void read(MemoryStream msdata)
        {
            if (__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The two bytes come before both lists, and needResource comes before reward;
                // write keeps the same order.
                this.id = proto_util.readUByte(msdata);
                this.count = proto_util.readUByte(msdata);
                PResourceRobItem.readLoop(msdata, this.needResource);
                PGoodsSimple.readLoop(msdata, this.reward);
            }
        }

        public PResourceRob ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1075(this);
            }
            // The clone and the original point to the same needResource and reward lists.
            return (PResourceRob) base.MemberwiseClone();
        }

        public void write(MemoryStream msdata)
        {
            if (__Hotfix0_write != null)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                proto_util.writeUByte(msdata, this.id);
                proto_util.writeUByte(msdata, this.count);
                PResourceRobItem.writeLoop(msdata, this.needResource);
                PGoodsSimple.writeLoop(msdata, this.reward);
            }
        }

        public PResourceRob DeepCopy()
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1075(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);
            // Back to position 0 so read consumes the bytes that write just put out.
            s.Position = 0L;
            PResourceRob copy = new PResourceRob();
            copy.read(s);
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResourceRob> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // Reads the 16-bit count, then that many records; a count of 2 gives two new
                // objects added to the end of p.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResourceRob item = new PResourceRob();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PResourceRob> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The count goes first so the reader knows how many records follow.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResourceRob resource in p)
                {
                    resource.write(msdata);
                }
            }
        }

        /// <summary>
        /// When a bridge is non-null its method forwards the call and skips the C# body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_read;
        private static XLua.DelegateBridge __Hotfix0_write;
        private static XLua.DelegateBridge __Hotfix0_readLoop;
        private static XLua.DelegateBridge __Hotfix0_writeLoop;
        private static XLua.DelegateBridge __Hotfix0_ShallowCopy;
        private static XLua.DelegateBridge __Hotfix0_DeepCopy;
    }
}
