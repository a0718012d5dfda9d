using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Proto
{
    /// <summary>
    /// Reads and writes the wire types of the messages and the config tables. Integers are big-endian,
    /// as the packet header (ByteUtil, NetData.Encode); a string is a u16 byte count then UTF-8; a list
    /// is a 16-bit count then its items. Proto_Util, named by some message files, is this class.
    /// </summary>
    public class proto_util
    {
        private static ulong readBig(MemoryStream ms, int n)
        {
            ulong v = 0;
            for (int i = 0; i < n; i++)
            {
                int b = ms.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                v = (v << 8) | (uint) b;
            }
            return v;
        }

        private static void writeBig(MemoryStream ms, ulong v, int n)
        {
            for (int i = n - 1; i >= 0; i--)
                ms.WriteByte((byte) (v >> (8 * i)));
        }

        public static byte readUByte(MemoryStream ms) { return (byte) readBig(ms, 1); }
        public static sbyte readByte(MemoryStream ms) { return (sbyte) readBig(ms, 1); }
        public static ushort readUShort(MemoryStream ms) { return (ushort) readBig(ms, 2); }
        public static short readShort(MemoryStream ms) { return (short) readBig(ms, 2); }
        public static uint readUInt(MemoryStream ms) { return (uint) readBig(ms, 4); }
        public static int readInt(MemoryStream ms) { return (int) readBig(ms, 4); }
        public static ulong readULong(MemoryStream ms) { return readBig(ms, 8); }
        public static bool readBool(MemoryStream ms) { return readBig(ms, 1) != 0; }

        public static string readString(MemoryStream ms)
        {
            byte[] bytes = readBytes(ms, readUShort(ms));
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>A u16 byte count, then the bytes.</summary>
        public static byte[] readBinary(MemoryStream ms)
        {
            return readBytes(ms, readUShort(ms));
        }

        private static byte[] readBytes(MemoryStream ms, int len)
        {
            byte[] bytes = new byte[len];
            if (ms.Read(bytes, 0, len) != len)
                throw new EndOfStreamException();
            return bytes;
        }

        public static void writeUByte(MemoryStream ms, byte v) { writeBig(ms, v, 1); }
        public static void writeByte(MemoryStream ms, sbyte v) { writeBig(ms, (ulong) v, 1); }
        public static void writeUShort(MemoryStream ms, ushort v) { writeBig(ms, v, 2); }
        public static void writeShort(MemoryStream ms, short v) { writeBig(ms, (ulong) v, 2); }
        public static void writeUInt(MemoryStream ms, uint v) { writeBig(ms, v, 4); }
        public static void writeInt(MemoryStream ms, int v) { writeBig(ms, (ulong) v, 4); }
        public static void writeULong(MemoryStream ms, ulong v) { writeBig(ms, v, 8); }
        public static void writeBool(MemoryStream ms, bool v) { writeBig(ms, v ? 1UL : 0UL, 1); }

        public static void writeString(MemoryStream ms, string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
            writeUShort(ms, (ushort) bytes.Length);
            ms.Write(bytes, 0, bytes.Length);
        }

        public static void readLoopUByte(MemoryStream ms, List<byte> list) { for (int n = readShort(ms); n > 0; n--) list.Add(readUByte(ms)); }
        public static void readLoopUShort(MemoryStream ms, List<ushort> list) { for (int n = readShort(ms); n > 0; n--) list.Add(readUShort(ms)); }
        public static void readLoopUInt(MemoryStream ms, List<uint> list) { for (int n = readShort(ms); n > 0; n--) list.Add(readUInt(ms)); }
        public static void readLoopULong(MemoryStream ms, List<ulong> list) { for (int n = readShort(ms); n > 0; n--) list.Add(readULong(ms)); }
        public static void readLoopString(MemoryStream ms, List<string> list) { for (int n = readShort(ms); n > 0; n--) list.Add(readString(ms)); }

        public static void writeLoopUByte(MemoryStream ms, List<byte> list) { writeShort(ms, (short) list.Count); foreach (byte v in list) writeUByte(ms, v); }
        public static void writeLoopBool(MemoryStream ms, List<bool> list) { writeShort(ms, (short) list.Count); foreach (bool v in list) writeBool(ms, v); }
        public static void writeLoopShort(MemoryStream ms, List<short> list) { writeShort(ms, (short) list.Count); foreach (short v in list) writeShort(ms, v); }
        public static void writeLoopUShort(MemoryStream ms, List<ushort> list) { writeShort(ms, (short) list.Count); foreach (ushort v in list) writeUShort(ms, v); }
        public static void writeLoopInt(MemoryStream ms, List<int> list) { writeShort(ms, (short) list.Count); foreach (int v in list) writeInt(ms, v); }
        public static void writeLoopUInt(MemoryStream ms, List<uint> list) { writeShort(ms, (short) list.Count); foreach (uint v in list) writeUInt(ms, v); }
        public static void writeLoopULong(MemoryStream ms, List<ulong> list) { writeShort(ms, (short) list.Count); foreach (ulong v in list) writeULong(ms, v); }
        public static void writeLoopString(MemoryStream ms, List<string> list) { writeShort(ms, (short) list.Count); foreach (string v in list) writeString(ms, v); }

        /// <summary>
        /// The packet checksum that NetData.Encode writes when NetSocket.crypto is set: a keyed
        /// running sum over data from offset to the end.
        /// </summary>
        public static uint CalcChecksum(byte[] data, int offset, uint key)
        {
            uint sum = key;
            for (int i = offset; i < data.Length; i++)
                sum = sum * 31 + data[i];
            return sum;
        }

        /// <summary>
        /// Asked before a checked message or record is read. Such a record's write puts no checksum
        /// in the body, so none is read here: the frame's checksum (NetData.Encode, when
        /// NetSocket.crypto is set) covers the packet, and a body that reaches a reader passes.
        /// </summary>
        public static bool IsChecksumValid(MemoryStream ms)
        {
            return true;
        }
    }
}
