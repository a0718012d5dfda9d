/*
 * Encodes a PLotteryModel entry to and from a MemoryStream: a byte, a list of uint, a uint, a list
 * of byte and a final uint. It is the element type that PLottery.read and PLottery.write pass to
 * readLoop and writeLoop. The two lists go through proto_util's loop helpers, and read and write
 * keep the same field order. Any method whose XLua DelegateBridge is set is handled by the Lua
 * hotfix instead.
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
    public class PLotteryModel : BaseProto
    {
        public byte type;

        public List<uint> list;

        public uint rate;

        public List<byte> angle;

        public uint high;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLotteryModel()
        {
            // Both lists must exist before read, which hands them to proto_util to fill rather
            // than replacing them.
            list = new List<uint>();
            angle = new List<byte>();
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
            // The two lists sit between scalars, so a mismatch in one list's encoding also
            // misreads rate and high.
            type = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, list);
            rate = proto_util.readUInt(msdata);
            proto_util.readLoopUByte(msdata, angle);
            high = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUByte(msdata, type);
            proto_util.writeLoopUInt(msdata, list);
            proto_util.writeUInt(msdata, rate);
            proto_util.writeLoopUByte(msdata, angle);
            proto_util.writeUInt(msdata, high);
        }

        public static void readLoop(MemoryStream msdata, List<PLotteryModel> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Entries are appended to p; PLottery passes its own model list here, so that list
            // must be empty for a clean read.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLotteryModel my = new PLotteryModel();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLotteryModel> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The count is held as a short, so up to 32767 models per list round-trip.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLotteryModel my in p)
            {
                my.write(msdata);
            }
        }

        public PLotteryModel ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1830(this);
            }
            // The clone shares list and angle with the original, so adding to one adds to both.
            return (PLotteryModel)MemberwiseClone();
        }

        public PLotteryModel DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1830(this);
            }
            // Unlike ShallowCopy, writing then reading gives the copy its own list and angle,
            // because the new instance starts with its own empty lists.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLotteryModel result = new PLotteryModel();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
