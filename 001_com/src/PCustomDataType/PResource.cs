/*
 * Holds one resource record (id, level, experience, state, remaining time and a list of star
 * entries) and moves it to and from a MemoryStream through the proto_util readers and writers.
 * read and write handle the fields in the same order. DeepCopy chains write and read through a
 * fresh stream. readLoop and writeLoop frame a list of records with a 16-bit count ahead of the
 * items. Each method first checks its static XLua bridge and, when one is set, hands the whole
 * call to it.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PResource : BaseProto
    {
        public byte resId;
        public ushort lvl;
        public uint exp;
        public byte state;
        public uint restTime;
        public List<PResourceStar> starList;

        public PResource()
        {
            // The list is created before the hotfix check, so a constructor hotfix already sees a
            // non-null starList.
            this.starList = new List<PResourceStar>();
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
                // The order must match write exactly: resId, lvl, exp, state, restTime, then the
                // star list; a mismatch would shift every later field.
                this.resId = proto_util.readUByte(msdata);
                this.lvl = proto_util.readUShort(msdata);
                this.exp = proto_util.readUInt(msdata);
                this.state = proto_util.readUByte(msdata);
                this.restTime = proto_util.readUInt(msdata);
                PResourceStar.readLoop(msdata, this.starList);
            }
        }

        public PResource ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1918(this);
            }
            // MemberwiseClone copies field values, so the clone and the original share one
            // starList object.
            return (PResource) base.MemberwiseClone();
        }

        public void write(MemoryStream msdata)
        {
            if (__Hotfix0_write != null)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                proto_util.writeUByte(msdata, this.resId);
                proto_util.writeUShort(msdata, this.lvl);
                proto_util.writeUInt(msdata, this.exp);
                proto_util.writeUByte(msdata, this.state);
                proto_util.writeUInt(msdata, this.restTime);
                PResourceStar.writeLoop(msdata, this.starList);
            }
        }

        public PResource DeepCopy()
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1918(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);
            // Rewinds to the start; without it read would begin at the end of what write just
            // produced.
            s.Position = 0L;
            // The new instance brings its own empty starList, so the copy's stars are separate
            // objects from the original's.
            PResource copy = new PResource();
            copy.read(s);
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResource> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The item count comes first as a signed 16-bit value; a count of 3 reads three
                // records and appends them after whatever p already holds, and a count of zero
                // adds nothing.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResource item = new PResource();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PResource> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // Count is cast to short to match the signed 16-bit count that readLoop reads.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResource resource in p)
                {
                    resource.write(msdata);
                }
            }
        }

        /// <summary>
        /// The C# body of each method runs only while its bridge here is null.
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
