/*
 * Serializes a PLoveLog record to and from a MemoryStream: a byte id, a uint time and two strings,
 * param1 then param2. readLoop and writeLoop handle a count-prefixed list of these records. read
 * and write mirror each other field by field. Each method first lets a Lua hotfix, reached through
 * its static XLua DelegateBridge, take over the call.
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
    public class PLoveLog : BaseProto
    {
        public byte id;

        public uint time;

        public string param1;

        public string param2;

        #region private

        /// <summary>
        /// A set bridge replaces read, write, the loops and the copies outright; the constructor's
        /// bridge runs only after its own setup.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLoveLog()
        {
            // param1 and param2 start as empty strings, not null, until read or a caller replaces
            // them.
            param1 = string.Empty;
            param2 = string.Empty;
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
            // The stream must hold id, time, param1 and param2 in this order, as write produces
            // them.
            id = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
            param1 = proto_util.readString(msdata);
            param2 = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUByte(msdata, id);
            proto_util.writeUInt(msdata, time);
            proto_util.writeString(msdata, param1);
            proto_util.writeString(msdata, param2);
        }

        public static void readLoop(MemoryStream msdata, List<PLoveLog> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Example: with two logs already in p and a count of 4, p ends with six entries.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLoveLog my = new PLoveLog();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLoveLog> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The count is written first so the reader knows how many records follow; lists longer
            // than 32767 do not keep their count.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLoveLog my in p)
            {
                my.write(msdata);
            }
        }

        public PLoveLog ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1832(this);
            }
            // No field refers to shared mutable data, so this clone is already detached from the
            // original.
            return (PLoveLog)MemberwiseClone();
        }

        public PLoveLog DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1832(this);
            }
            // DeepCopy goes through the same encoding as read and write, so it copies exactly the
            // fields those two handle.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLoveLog result = new PLoveLog();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
