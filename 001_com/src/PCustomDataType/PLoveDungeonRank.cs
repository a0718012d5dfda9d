/*
 * Moves a PLoveDungeonRank record through a MemoryStream: a byte pos, two strings and a uint
 * score. readLoop and writeLoop handle a list prefixed by its count. read and write share one
 * field order, which DeepCopy relies on to rebuild an equal object. When a Lua hotfix has set a
 * method's XLua DelegateBridge, that method forwards to it and skips the C# body.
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
    public class PLoveDungeonRank : BaseProto
    {
        public byte pos;

        public string nameA;

        public string nameB;

        public uint score;

        #region private

        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_read;

        private static DelegateBridge __Hotfix0_write;

        private static DelegateBridge __Hotfix0_readLoop;

        private static DelegateBridge __Hotfix0_writeLoop;

        private static DelegateBridge __Hotfix0_ShallowCopy;

        private static DelegateBridge __Hotfix0_DeepCopy;

        public PLoveDungeonRank()
        {
            // Both names start as empty strings, not null, until read or a caller replaces them.
            nameA = string.Empty;
            nameB = string.Empty;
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
            // nameA is read before nameB; swapping them here but not in write would exchange the
            // two names silently.
            pos = proto_util.readUByte(msdata);
            nameA = proto_util.readString(msdata);
            nameB = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            if (null != __Hotfix0_write)
            {
                __Hotfix0_write.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
            proto_util.writeUByte(msdata, pos);
            proto_util.writeString(msdata, nameA);
            proto_util.writeString(msdata, nameB);
            proto_util.writeUInt(msdata, score);
        }

        public static void readLoop(MemoryStream msdata, List<PLoveDungeonRank> p)
        {
            if (null != __Hotfix0_readLoop)
            {
                __Hotfix0_readLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Each pass builds a new instance, so entries never share state; a non-positive count
            // reads nothing and leaves p as it is.
            short count = proto_util.readShort(msdata);
            for (short i = 0; i < count; ++i)
            {
                PLoveDungeonRank my = new PLoveDungeonRank();
                my.read(msdata);
                p.Add(my);
            }

        }

        public static void writeLoop(MemoryStream msdata, List<PLoveDungeonRank> p)
        {
            if (null != __Hotfix0_writeLoop)
            {
                __Hotfix0_writeLoop.__Gen_Delegate_Imp29(msdata, p);
                return;
            }
            // Because of the short cast, at most 32767 entries keep their count on the way back.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PLoveDungeonRank my in p)
            {
                my.write(msdata);
            }
        }

        public PLoveDungeonRank ShallowCopy()
        {
            if (null != __Hotfix0_ShallowCopy)
            {
                return __Hotfix0_ShallowCopy.__Gen_Delegate_Imp1831(this);
            }
            // All fields are values or immutable strings, so a memberwise clone is enough to
            // detach the copy.
            return (PLoveDungeonRank)MemberwiseClone();
        }

        public PLoveDungeonRank DeepCopy()
        {
            if (null != __Hotfix0_DeepCopy)
            {
                return __Hotfix0_DeepCopy.__Gen_Delegate_Imp1831(this);
            }
            // Writes, rewinds to Position 0, then reads into a new instance; the rewind is what
            // lets read see the first field.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PLoveDungeonRank result = new PLoveDungeonRank();
            result.read(stream);
            return result;
        }
    }
    #endregion

}
