/*
 * Moves a PLoveTask record, a byte id followed by a list of ulong in fininshRoles, through a
 * MemoryStream. readLoop and writeLoop handle a count-prefixed list of these records. fininshRoles
 * is filled and emitted by proto_util's ulong loop helpers. Every method yields to its XLua
 * DelegateBridge when a Lua hotfix sets it.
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
    public class PLoveTask : BaseProto
    {
        public byte id;

        public List<ulong> fininshRoles;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLoveTask()
        {
            // The list exists before read because read passes it to readLoopULong instead of
            // assigning a new one.
            fininshRoles = new List<ulong>();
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
            // id must come first; write emits it before the list in the same way.
            id = proto_util.readUByte(msdata);
            proto_util.readLoopULong(msdata, fininshRoles);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUByte(msdata, id);
            proto_util.writeLoopULong(msdata, fininshRoles);
        }

        public static void readLoop(MemoryStream msdata, List<PLoveTask> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Each record gets a fresh instance with its own empty fininshRoles, so entries never
            // share a list.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLoveTask my = new PLoveTask();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLoveTask> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The short cast caps a round-tripped list at 32767 tasks.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLoveTask my in p)
            {
                my.write(msdata);
            }
        }

        public PLoveTask ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1834(this);
            }
            // The clone and the original share one fininshRoles list.
            return (PLoveTask)MemberwiseClone();
        }

        public PLoveTask DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1834(this);
            }
            // The copy round-trips through a new stream rewound to 0, so its fininshRoles is the
            // new instance's own list.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLoveTask result = new PLoveTask();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
