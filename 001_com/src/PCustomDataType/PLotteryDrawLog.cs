/*
 * Serializes one PLotteryDrawLog record to and from a MemoryStream as six scalar and string
 * fields, and readLoop and writeLoop handle a count-prefixed list of them. read and write walk the
 * fields in one shared order, and DeepCopy depends on that symmetry. Each method defers entirely
 * to its XLua DelegateBridge when a Lua hotfix has set it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PLotteryDrawLog : BaseProto
    {
        public ulong id;

        public string name;

        public byte job;

        public uint servId;

        public string customIcon;

        public uint num;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLotteryDrawLog()
        {
            // Both strings start empty rather than null, so write never hands a null name or
            // customIcon to writeString unless a caller sets one.
            name = string.Empty;
            customIcon = string.Empty;
            if (null != _c__Hotfix0_ctor)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        public void read(MemoryStream msdata)
        {
            if (null != __Hotfix0_read)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            // The field order is id, name, job, servId, customIcon, num; write uses the same
            // order, and any change must be made on both sides.
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            servId = proto_util.readUInt(msdata);
            customIcon = proto_util.readString(msdata);
            num = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUInt(msdata, servId);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeUInt(msdata, num);
        }

        public static void readLoop(MemoryStream msdata, List<PLotteryDrawLog> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // readLoop appends to p without clearing it; a count of zero or below adds nothing.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLotteryDrawLog my = new PLotteryDrawLog();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLotteryDrawLog> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Because of the short cast, a list must stay within 32767 entries for its count to
            // round-trip.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLotteryDrawLog my in p)
            {
                my.write(msdata);
            }
        }

        public PLotteryDrawLog ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1828(this);
            }
            // The clone shares only strings, which are immutable, so changing a field on one
            // object never affects the other.
            return (PLotteryDrawLog)MemberwiseClone();
        }

        public PLotteryDrawLog DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1828(this);
            }
            // Serializes into a new stream and reads it back from Position 0 into a fresh
            // instance; without the rewind, read would start at the end of the data.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLotteryDrawLog result = new PLotteryDrawLog();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
