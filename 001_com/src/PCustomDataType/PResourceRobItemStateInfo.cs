/*
 * Holds one progress entry, a uint id with byte cur and sum values, and has no nested lists. read
 * and write handle the three fields in the same order over a MemoryStream. DeepCopy chains them
 * through a fresh stream to produce a separate copy. The static readLoop and writeLoop frame a
 * list of these entries with a leading 16-bit count, which is how PResourceRobItemState stores its
 * state list. Every method forwards to its static XLua bridge whenever that bridge is non-null.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PResourceRobItemStateInfo : BaseProto
    {
        public uint id;
        public byte cur;
        public byte sum;

        public PResourceRobItemStateInfo()
        {
            // No field needs setup, so the constructor's only step is to let a hotfix run.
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
                // id, cur, sum: the same order write uses.
                this.id = proto_util.readUInt(msdata);
                this.cur = proto_util.readUByte(msdata);
                this.sum = proto_util.readUByte(msdata);
            }
        }

        public PResourceRobItemStateInfo ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1921(this);
            }
            // All fields are value types, so this memberwise clone already shares nothing with the
            // original.
            return (PResourceRobItemStateInfo) base.MemberwiseClone();
        }

        public void write(MemoryStream msdata)
        {
            if (__Hotfix0_write != null)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                proto_util.writeUInt(msdata, this.id);
                proto_util.writeUByte(msdata, this.cur);
                proto_util.writeUByte(msdata, this.sum);
            }
        }

        public PResourceRobItemStateInfo DeepCopy()
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1921(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);
            // Rewinds between write and read so the copy is read from the first byte.
            s.Position = 0L;
            PResourceRobItemStateInfo copy = new PResourceRobItemStateInfo();
            copy.read(s);
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // Count, then entries; a count of 1 reads id, cur and sum once and appends that
                // entry to p.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResourceRobItemStateInfo item = new PResourceRobItemStateInfo();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The count is cast to short to match the signed 16-bit count readLoop reads.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResourceRobItemStateInfo info in p)
                {
                    info.write(msdata);
                }
            }
        }

        /// <summary>
        /// When a bridge is non-null its method forwards the call and skips the body above.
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
