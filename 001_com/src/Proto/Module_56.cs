/*
 * Serializes requests for module 56 in the same way as the other Proto modules. Each call gets a
 * new stream, the header bytes 56 and the command number, and then each argument in the order of
 * the parameter list.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_56
    {
        public static MemoryStream write_56_1 (byte type)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 1);
            proto_util.writeUByte (ms, type);
            return ms;
        }
        /// <summary>
        /// The repos byte comes first, then the uint list through writeLoopUInt. write_56_4 and
        /// write_56_5 start with the same repos byte but carry a single id or nothing after it.
        /// </summary>
        public static MemoryStream write_56_3 (byte repos, List<uint> list)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 3);
            proto_util.writeUByte (ms, repos);
            proto_util.writeLoopUInt (ms, list);
            return ms;
        }
        public static MemoryStream write_56_4 (byte repos, uint id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 4);
            proto_util.writeUByte (ms, repos);
            proto_util.writeUInt (ms, id);
            return ms;
        }
        public static MemoryStream write_56_5 (byte repos)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 5);
            proto_util.writeUByte (ms, repos);
            return ms;
        }
        /// <summary>
        /// The nested entries are written by PCustomDataType.PKeyValue.writeLoop into the same
        /// stream, so the key/value list always follows repos and id.
        /// </summary>
        public static MemoryStream write_56_6 (byte repos, uint id, List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, repos);
            proto_util.writeUInt (ms, id);
            PCustomDataType.PKeyValue.writeLoop (ms, list);
            return ms;
        }
        /// <summary>
        /// powerId comes before num. With powerId 12 and num 3, the payload after the 56, 7 header
        /// is the uint 12 followed by the ushort 3.
        /// </summary>
        public static MemoryStream write_56_7 (uint powerId, ushort num)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 56);
            proto_util.writeUByte (ms, 7);
            proto_util.writeUInt (ms, powerId);
            proto_util.writeUShort (ms, num);
            return ms;
        }
    }
}
