/*
 * Reads and writes one PLottery record on a MemoryStream. read and write visit the same fields in
 * the same order, so one undoes the other, and readLoop and writeLoop put a leading count in front
 * of a list of records. The nested cost, drawReward, finalReward and model fields use PKeyValue
 * and PLotteryModel for their own encoding. Every method first checks an XLua DelegateBridge and
 * hands the call to a Lua hotfix when one is installed.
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
    public class PLottery : BaseProto
    {
        public uint id;

        public byte type;

        public uint expire;

        public PKeyValue cost;

        public List<PKeyValue> drawReward;

        public List<PKeyValue> finalReward;

        public List<PLotteryModel> model;

        #region private

        /// <summary>
        /// There is one bridge per method, shared by all instances; a null bridge means the C# body
        /// below runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLottery()
        {
            // cost and the lists are created here because read fills them in place rather than
            // assigning new objects; a null cost would make read and write throw.
            cost = new PKeyValue();
            drawReward = new List<PKeyValue>();
            finalReward = new List<PKeyValue>();
            model = new List<PLotteryModel>();
            // This bridge runs after the fields are set and does not skip them, unlike the other
            // bridges, which replace their whole method.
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
            // The order here must match write field for field; moving or adding a field on one
            // side only shifts every later value.
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            expire = proto_util.readUInt(msdata);
            cost.read(msdata);
            PKeyValue.readLoop(msdata, drawReward);
            PKeyValue.readLoop(msdata, finalReward);
            // PLotteryModel.readLoop appends, so reading twice into the same instance leaves model
            // holding both sets.
            PLotteryModel.readLoop(msdata, model);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, expire);
            cost.write(msdata);
            PKeyValue.writeLoop(msdata, drawReward);
            PKeyValue.writeLoop(msdata, finalReward);
            PLotteryModel.writeLoop(msdata, model);
        }

        public static void readLoop(MemoryStream msdata, List<PLottery> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLottery my = new PLottery();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLottery> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // The count is cast to short, so a list must hold at most 32767 records to come back
            // with the same count.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLottery my in p)
            {
                my.write(msdata);
            }
        }

        public PLottery ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1827(this);
            }
            // MemberwiseClone shares cost and all three lists with the original, so changing an
            // entry through either object changes both.
            return (PLottery)MemberwiseClone();
        }

        public PLottery DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1827(this);
            }
            // The copy round-trips through write and read. Rewinding Position to 0 lets read start
            // at the first field, and the fresh instance's own empty lists keep the copy from
            // sharing them.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLottery result = new PLottery();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
