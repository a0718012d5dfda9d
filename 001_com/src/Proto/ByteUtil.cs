/*
 * Static helpers turn big-endian byte arrays into integers, and unsigned numbers back into
 * fixed-length big-endian arrays.
 */
using UnityEngine;

namespace Proto
{

    public class ByteUtil: MonoBehaviour
    {
        /// <summary>
        /// Each byte but the last is shifted by 8 times its distance from the end, e.g. {0x01,0x02}
        /// gives 256+2=258; an empty array throws on the final index.
        /// </summary>
        public static int Byte2Int(byte[] data)
        {
            int result = 0;
            for(int i=0; i < data.Length - 1; i++)
            {
                result += data[i] << (8 * (data.Length - i - 1)); ;
            }
            result += data[data.Length -1];
            return result;
        }

        public static uint Byte2Int2(byte[] data)
        {
            uint result = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                uint iup = (uint)data[i];
                iup = iup << (8 * (data.Length - i - 1));
                result += iup;
            }
            result += data[data.Length - 1];
            return result;
        }


        /// <summary>
        /// Fills from the last slot backward with the low byte each time, so 258 with len 2 gives
        /// {1,2}; bytes above len are dropped.
        /// </summary>
        public static byte[] Number2Bytes(uint src, int len)
        {
            byte[] bytes = new byte[len];
            for (int j = 0; j < len; j++)
            {
                uint i = src % 256;
                bytes[len - j - 1] = (byte)(i & 0xff);
                src /= 256;
            }
            return bytes;
        }
    }



}
