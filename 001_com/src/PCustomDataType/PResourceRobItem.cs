/*
 * Describes one required resource in a rob entry: a uint id, a byte num and a list of uint values.
 * The list goes through proto_util.readLoopUInt and writeLoopUInt, while the other two fields are
 * plain reads and writes in a fixed order. DeepCopy passes the object through write and read on a
 * fresh stream. readLoop and writeLoop frame whole lists of these records with a 16-bit count. Any
 * method whose static XLua bridge is set forwards to it instead.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PResourceRobItem : BaseProto
    {
        public uint id;
        public byte num;
        public List<uint> list;

        public PResourceRobItem()
        {
            // Created here, before the hotfix runs; read passes this list to
            // proto_util.readLoopUInt rather than assigning a new one.
            this.list = new List<uint>();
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
                // id, then num, then the uint list; write emits them in this order and the two
                // must stay in step.
                this.id = proto_util.readUInt(msdata);
                this.num = proto_util.readUByte(msdata);
                proto_util.readLoopUInt(msdata, this.list);
            }
        }

        public PResourceRobItem ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1919(this);
            }
            // The clone reuses the original's list object, so a change to one list shows in the
            // other.
            return (PResourceRobItem) base.MemberwiseClone();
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
                proto_util.writeUByte(msdata, this.num);
                proto_util.writeLoopUInt(msdata, this.list);
            }
        }

        public PResourceRobItem DeepCopy()
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1919(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);
            // Reset so read starts at the first byte written rather than at the end.
            s.Position = 0L;
            // The constructor gives the copy its own list for read to fill, so the copy does not
            // share a list with this object.
            PResourceRobItem copy = new PResourceRobItem();
            copy.read(s);
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResourceRobItem> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // For a count of 2 the loop creates and reads two items in stream order and
                // appends them to p; existing entries stay.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResourceRobItem item = new PResourceRobItem();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PResourceRobItem> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The 16-bit count leads the records, which is what readLoop reads first.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResourceRobItem item in p)
                {
                    item.write(msdata);
                }
            }
        }

        /// <summary>
        /// A set bridge replaces its method; while all are null, every method runs the C# code in
        /// this class.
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
