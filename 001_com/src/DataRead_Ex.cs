/*
 * Reads length-prefixed arrays from a MemoryStream. Each array starts with one unsigned byte
 * count, followed by that many elements, each read with the matching proto_util reader. The nested
 * variants read an outer count, then each inner array's own count and elements, so the stream is
 * consumed depth-first. Because counts are single bytes, any one array holds 0 to 255 elements,
 * and a zero count yields an empty array, not null. The methods are static and share no state, and
 * only the stream position carries over between calls.
 */
using System.IO;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
class DataRead_Ex
{
    /// <summary>
    /// The wire layout is one count byte then that many bools, so a leading count of 3 produces a
    /// three-element array from the next three bool encodings.
    /// </summary>
    public static bool[] readLoopBool(MemoryStream data) {
        // The count is read as a byte, so the allocation can never exceed 255 elements and needs
        // no range check.
        byte len = proto_util.readUByte(data);
        bool[] ret = new bool[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readBool(data);
        }
        return ret;
    }
    /// <summary>
    /// The element count is fixed by the leading byte, but how many bytes each string consumes is
    /// decided by proto_util.readString.
    /// </summary>
    public static string[] readLoopString(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        string[] ret = new string[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readString(data);
        }
        return ret;
    }
    /// <summary>
    /// Elements are read one at a time through readUByte, so the result matches the stream bytes
    /// after the count.
    /// </summary>
    public static byte[] readLoopByte(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        byte[] ret = new byte[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readUByte(data);
        }
        return ret;
    }
    public static short[] readLoopShort(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        short[] ret = new short[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readShort(data);
        }
        return ret;
    }
    public static int[] readLoopInt(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        int[] ret = new int[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readInt(data);
        }
        return ret;
    }
    public static ushort[] readLoopUShort(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        ushort[] ret = new ushort[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readUShort(data);
        }
        return ret;
    }
    public static uint[] readLoopUInt(MemoryStream data) {
        byte len = proto_util.readUByte(data);
        uint[] ret = new uint[len];
        for (int i = 0; i < len; i++) {
            ret[i] = proto_util.readUInt(data);
        }
        return ret;
    }
    /// <summary>
    /// The array is jagged: an outer count, then for each row its own count and values. With counts
    /// 2, 1 and 2, the result has rows of lengths 1 and 2.
    /// </summary>
    public static bool[][] readLoopBool2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        bool[][] ret = new bool[len1][];
        for (int i = 0; i < len1; i++) {
            // The inner count is read inside the loop, so it must sit directly before that row's
            // elements in the stream.
            byte len2 = proto_util.readUByte(data);
            ret[i] = new bool[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readBool(data);
            }
        }
        return ret;
    }
    public static string[][] readLoopString2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        string[][] ret = new string[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new string[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readString(data);
            }
        }
        return ret;
    }
    public static byte[][] readLoopByte2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        byte[][] ret = new byte[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new byte[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readUByte(data);
            }
        }
        return ret;
    }
    public static short[][] readLoopShort2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        short[][] ret = new short[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new short[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readShort(data);
            }
        }
        return ret;
    }
    public static int[][] readLoopInt2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        int[][] ret = new int[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new int[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readInt(data);
            }
        }
        return ret;
    }
    public static ushort[][] readLoopUShort2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        ushort[][] ret = new ushort[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new ushort[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readUShort(data);
            }
        }
        return ret;
    }
    public static uint[][] readLoopUInt2(MemoryStream data) {
        byte len1 = proto_util.readUByte(data);
        uint[][] ret = new uint[len1][];
        for (int i = 0; i < len1; i++) {
            byte len2 = proto_util.readUByte(data);
            ret[i] = new uint[len2];
            for (int j = 0; j < len2; j++) {
                ret[i][j] = proto_util.readUInt(data);
            }
        }
        return ret;
    }

    /// <summary>
    /// Each of the three levels reads its count immediately before its children. The sequence 1, 2,
    /// 0, 1 then one uint gives one block with two rows: the first empty, the second holding a
    /// single value.
    /// </summary>
    public static uint[][][] readLoopUInt3(MemoryStream data)
    {
        byte len1 = proto_util.readUByte(data);
        uint[][][] ret = new uint[len1][][];
        for (int i = 0; i < len1; i++)
        {
            byte len2 = proto_util.readUByte(data);
                ret[i] = new uint[len2][];
            for (int j = 0; j < len2; j++)
            {
                byte len3 = proto_util.readUByte(data);
                ret[i][j] = new uint[len3];
                for (int k = 0; k < len3; k++)
                {
                    // How many bytes each element takes is decided by proto_util.readUInt, and the
                    // position advances past it before the next read.
                    ret[i][j][k] = proto_util.readUInt(data);
                }
            }
    }
        return ret;
    }
}
