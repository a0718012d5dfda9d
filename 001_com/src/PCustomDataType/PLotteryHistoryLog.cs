/*
 * Carries a PLotteryHistoryLog record of id, name and luckyNum across a MemoryStream, read and
 * written in that order, and readLoop and writeLoop handle a count-prefixed list of them. Every
 * method checks its static XLua DelegateBridge first and lets an installed Lua hotfix replace the
 * C# body.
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
    public class PLotteryHistoryLog : BaseProto
    {
        public uint id;

        public string name;

        public uint luckyNum;

        #region private

        /// <summary>
        /// These bridges are static, so a hotfix affects every instance; the constructor's bridge
        /// runs in addition to the field setup, while the others replace their method.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLotteryHistoryLog()
        {
            // name starts as an empty string, not null, until read or a caller replaces it.
            name = string.Empty;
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
            // Reads id, name, then luckyNum; the stream must hold them in exactly the order write
            // produces.
            id = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            luckyNum = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUInt(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, luckyNum);
        }

        public static void readLoop(MemoryStream msdata, List<PLotteryHistoryLog> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Example: a count of 3 creates three new instances, each reading its own fields in
            // turn, and appends them after anything already in p.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLotteryHistoryLog my = new PLotteryHistoryLog();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLotteryHistoryLog> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The count is written before the entries, which is what readLoop expects; more than
            // 32767 entries would not keep their count through the short cast.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLotteryHistoryLog my in p)
            {
                my.write(msdata);
            }
        }

        public PLotteryHistoryLog ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1829(this);
            }
            // All fields are values or an immutable string, so the clone shares nothing that can
            // change.
            return (PLotteryHistoryLog)MemberwiseClone();
        }

        public PLotteryHistoryLog DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1829(this);
            }
            // Copies by writing, rewinding to Position 0, then reading back into a new instance.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLotteryHistoryLog result = new PLotteryHistoryLog();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
