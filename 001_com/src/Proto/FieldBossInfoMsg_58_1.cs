/*
 * Decodes a list of PFieldBoss entries from a MemoryStream. getCode returns 0x3a01, which is 58 *
 * 256 + 1.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class FieldBossInfoMsg_58_1 : BaseProto
    {
        public List<PFieldBoss> info = new List<PFieldBoss>();

        public static int getCode()
        {
            return 0x3a01;
        }

        public void read(MemoryStream msdata)
        {
            // info is created at its declaration, so readLoop has a list to fill on a fresh
            // instance.
            PFieldBoss.readLoop(msdata, this.info);
        }
    }
}
