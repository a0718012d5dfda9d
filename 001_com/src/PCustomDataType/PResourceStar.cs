/*
 * Stores one star entry, a byte type and a byte star, and serializes it to and from a MemoryStream
 * in that order. PResource keeps a list of these, written and read through the static writeLoop
 * and readLoop here, which place a 16-bit count before the entries. DeepCopy rebuilds the entry by
 * writing it to a fresh stream and reading it back. Each method hands the call to its static XLua
 * bridge when one is set.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PResourceStar : BaseProto
    {
        public byte type;
        public byte star;

        /// <summary>
        /// There are no lists to create, so the constructor only lets a hotfix run.
        /// </summary>
        public PResourceStar()
        {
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
                // type before star, the same order write uses.
                this.type = proto_util.readUByte(msdata);
                this.star = proto_util.readUByte(msdata);
            }
        }

        public PResourceStar ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1922(this);
            }
            // Both fields are bytes, so the memberwise clone shares nothing with the original.
            return (PResourceStar) base.MemberwiseClone();
        }

        public void write(MemoryStream msdata)
        {
            if (__Hotfix0_write != null)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                proto_util.writeUByte(msdata, this.type);
                proto_util.writeUByte(msdata, this.star);
            }
        }

        public PResourceStar DeepCopy()//深克隆
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1922(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);//将当前对象序列化保存到流中
            // Rewind between write and read; for type 2 and star 3 the copy reads back 2 and 3
            // from the start of the stream.
            s.Position = 0L;
            PResourceStar copy = new PResourceStar();
            copy.read(s);//从流中读出来
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResourceStar> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // A count of 3 reads three entries in stream order and appends them to p; a count
                // of zero adds nothing.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResourceStar item = new PResourceStar();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PResourceStar> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The count is written as a signed short, the form readLoop reads before the
                // entries.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResourceStar star in p)
                {
                    star.write(msdata);
                }
            }
        }

        /// <summary>
        /// The C# body of each method runs only while its bridge is null.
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
