/*
 * Holds a PLoveSkill record of a byte id and two uint values, skillid and sum, and reads or writes
 * it on a MemoryStream in that order. readLoop and writeLoop handle a count-prefixed list of these
 * records. Each method routes to its XLua DelegateBridge when a Lua hotfix is installed.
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
    public class PLoveSkill : BaseProto
    {
        public byte id;

        public uint skillid;

        public uint sum;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        /// <summary>
        /// No fields need setup, so the constructor only runs the hotfix bridge if one is set.
        /// </summary>
        public PLoveSkill()
        {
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
            // The order id, skillid, sum must match write; the two uint fields are adjacent, so
            // swapping them on one side would not be caught by their types.
            id = proto_util.readUByte(msdata);
            skillid = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUByte(msdata, id);
            proto_util.writeUInt(msdata, skillid);
            proto_util.writeUInt(msdata, sum);
        }

        public static void readLoop(MemoryStream msdata, List<PLoveSkill> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Reads the count first, then one record per step, appending each to p.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLoveSkill my = new PLoveSkill();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLoveSkill> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The count is cast to short, so at most 32767 skills keep their count.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLoveSkill my in p)
            {
                my.write(msdata);
            }
        }

        public PLoveSkill ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1833(this);
            }
            // With only value fields, the memberwise clone is a fully independent copy.
            return (PLoveSkill)MemberwiseClone();
        }

        public PLoveSkill DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1833(this);
            }
            // The write and read calls go through their own bridges, so a hotfix on either one
            // also changes what the copy contains.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLoveSkill result = new PLoveSkill();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
