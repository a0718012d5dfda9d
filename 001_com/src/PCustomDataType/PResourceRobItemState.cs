/*
 * Records the state of one rob item: a byte id, a byte type and a list of
 * PResourceRobItemStateInfo progress entries. read and write handle the two bytes and then the
 * nested list in the same order over a MemoryStream, handing the list to
 * PResourceRobItemStateInfo.readLoop and writeLoop. DeepCopy round-trips through write and read to
 * build a separate instance. The static readLoop and writeLoop handle count-prefixed lists of this
 * type. Each method first checks its static XLua bridge and hands off the call when it is
 * non-null.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PResourceRobItemState : BaseProto
    {
        public byte id;
        public byte type;
        /// <summary>
        /// Filled by PResourceRobItemStateInfo.readLoop, which appends, so reading into an instance
        /// whose list already has entries keeps them.
        /// </summary>
        public List<PResourceRobItemStateInfo> state;

        public PResourceRobItemState()
        {
            // The list exists before the constructor hotfix runs.
            this.state = new List<PResourceRobItemStateInfo>();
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
                // Mirrors write: id, type, then the state list.
                this.id = proto_util.readUByte(msdata);
                this.type = proto_util.readUByte(msdata);
                PResourceRobItemStateInfo.readLoop(msdata, this.state);
            }
        }

        public PResourceRobItemState ShallowCopy()
        {
            if (__Hotfix0_ShallowCopy != null)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1920(this);
            }
            // The clone shares the state list, and the entries in it, with the original.
            return (PResourceRobItemState) base.MemberwiseClone();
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
                proto_util.writeUByte(msdata, this.type);
                PResourceRobItemStateInfo.writeLoop(msdata, this.state);
            }
        }

        public PResourceRobItemState DeepCopy()
        {
            if (__Hotfix0_DeepCopy != null)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1920(this);
            }
            MemoryStream s = new MemoryStream();
            this.write(s);
            // Rewinds so read starts at the first byte that write produced.
            s.Position = 0L;
            // The fresh instance has its own empty list, so the copy's entries are new objects.
            PResourceRobItemState copy = new PResourceRobItemState();
            copy.read(s);
            return copy;
        }

        public static void readLoop(MemoryStream msdata, List<PResourceRobItemState> p)
        {
            if (__Hotfix0_readLoop != null)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The count is read as a signed short and the loop runs that many times; 4 in the
                // stream yields four states appended to p.
                short num = proto_util.readShort(msdata);
                for (int i = 0; i < num; i++)
                {
                    PResourceRobItemState item = new PResourceRobItemState();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PResourceRobItemState> p)
        {
            if (__Hotfix0_writeLoop != null)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
            }
            else
            {
                // The count leads so readLoop knows how many records to read.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PResourceRobItemState state in p)
                {
                    state.write(msdata);
                }
            }
        }
        /// <summary>
        /// The C# path of each method runs only while the matching bridge is null.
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
