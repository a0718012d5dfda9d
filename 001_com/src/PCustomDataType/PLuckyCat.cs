/*
 * Serializes a PLuckyCat record on a MemoryStream: five uint fields, then priceList through
 * proto_util's uint loop and rewardList through PKeyValue.readLoop and PKeyValue.writeLoop. read
 * and write use the same order. readLoop and writeLoop handle a list of these records behind a
 * count. Each method hands off to its XLua DelegateBridge when a Lua hotfix has set it.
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
    public class PLuckyCat : BaseProto
    {
        public uint id;

        public uint startTime;

        public uint endTime;

        public uint times;

        public uint sumTimes;

        public List<uint> priceList;

        public List<PKeyValue> rewardList;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLuckyCat()
        {
            // Both lists are created here because read passes them to helpers to fill rather than
            // assigning new ones.
            priceList = new List<uint>();
            rewardList = new List<PKeyValue>();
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
            // These are five uint fields in a row: id, startTime, endTime, times, sumTimes. Their
            // types alone cannot catch a reordering, so read and write must be changed together.
            id = proto_util.readUInt(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            times = proto_util.readUInt(msdata);
            sumTimes = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, priceList);
            PKeyValue.readLoop(msdata, rewardList);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, startTime);
            proto_util.writeUInt(msdata, endTime);
            proto_util.writeUInt(msdata, times);
            proto_util.writeUInt(msdata, sumTimes);
            proto_util.writeLoopUInt(msdata, priceList);
            PKeyValue.writeLoop(msdata, rewardList);
        }

        public static void readLoop(MemoryStream msdata, List<PLuckyCat> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // A count of zero or below adds nothing; otherwise each new record is appended after
            // p's existing entries.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLuckyCat my = new PLuckyCat();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLuckyCat> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // At most 32767 records keep their count through the short cast.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLuckyCat my in p)
            {
                my.write(msdata);
            }
        }

        public PLuckyCat ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1835(this);
            }
            // The clone shares priceList and rewardList with the original.
            return (PLuckyCat)MemberwiseClone();
        }

        public PLuckyCat DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1835(this);
            }
            // Writes, rewinds to Position 0, then reads into a new instance; that instance's lists
            // are its own, so the copy does not share them.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLuckyCat result = new PLuckyCat();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
