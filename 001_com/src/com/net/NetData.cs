/*
 * Wraps a received message body in a MemoryStream whose first two bytes hold the command, and
 * builds outgoing packets. Encode expects the same layout of two command bytes then payload. It
 * prepends a 2-byte length, a 4-byte checksum and a 2-byte sequence number taken from AppNet.uniq,
 * then places the command and payload after them. The checksum is written only when
 * NetSocket.crypto is nonzero; otherwise those four bytes stay zero.
 */
using System.IO;

namespace com.net
{
    using com.game;
    using com.net.interfaces;
    using Proto;
    using System;

    public class NetData : INetData
    {
        private byte[] bodyBuffer;
        private MemoryStream msd;

        public NetData(int leng)
        {
            this.msd = new MemoryStream(leng);
            this.msd.SetLength((long) leng);
            // GetBuffer returns the stream's backing array, so bytes written into bodyBuffer are
            // what GetCMD and the stream read.
            this.bodyBuffer = this.msd.GetBuffer();
        }

        public uint GetCMD()
        {
            uint high = this.bodyBuffer[0];
            uint low = this.bodyBuffer[1];
            // Big-endian: bytes 0x01 and 0x02 give 258.
            return (high << 8) + low;
        }

        public byte[] GetBuffer()
        {
            return this.bodyBuffer;
        }

        public MemoryStream GetMemoryStream()
        {
            // Skips the command bytes so reading starts at the payload; the position is reset on
            // every call.
            this.msd.Position = 2L;
            return this.msd;
        }

        public static byte[] Encode(MemoryStream msdata)
        {
            byte[] checksum;
            // The backing array can be longer than the stream, so only msdata.Length bytes are
            // used below.
            byte[] data = msdata.GetBuffer();
            byte[] lengthBytes = new byte[2];
            byte[] cmdHigh = new byte[1];
            byte[] uniqBytes = new byte[2];
            byte[] checksumBytes = new byte[4];
            cmdHigh[0] = data[0];
            byte[] cmdLow = new byte[1];
            cmdLow[0] = data[1];
            // The length field counts the bytes after itself: a 10-byte stream makes an 18-byte
            // packet, so it holds 16.
            lengthBytes = ByteUtil.Number2Bytes((uint) ((8L + msdata.Length) - 2L), 2);
            int uniq = AppNet.uniq + 1;
            // After 0xffff the counter wraps to 0x63, not to 0.
            if (uniq > 0xffff)
            {
                uniq = 0x63;
            }
            AppNet.uniq = uniq;
            uniqBytes = ByteUtil.Number2Bytes((uint) uniq, 2);
            byte[] packet = new byte[((((lengthBytes.Length + checksumBytes.Length) + cmdHigh.Length) + cmdLow.Length) + msdata.Length) -
                                       2L + uniqBytes.Length];
            lengthBytes.CopyTo(packet, 0);
            checksumBytes.CopyTo(packet, lengthBytes.Length);
            uniqBytes.CopyTo(packet, lengthBytes.Length + checksumBytes.Length);
            cmdHigh.CopyTo(packet, ((lengthBytes.Length + checksumBytes.Length) + uniqBytes.Length));
            cmdLow.CopyTo(packet, (((lengthBytes.Length + checksumBytes.Length) + uniqBytes.Length) + cmdHigh.Length));
            if (msdata.Length > 2L)
            {
                // The payload goes right after the 10-byte header.
                Array.Copy(data, 2L, packet,
                    (((lengthBytes.Length + checksumBytes.Length) + uniqBytes.Length) + cmdHigh.Length) + cmdLow.Length, msdata.Length - 2L);
            }
            if (NetSocket.crypto != 0)
            {
                // The checksum covers everything from offset 6, which is the sequence number,
                // command and payload, and is stored in bytes 2 to 5.
                uint sum = proto_util.CalcChecksum(packet, 6, NetSocket.crypto);
                checksum = null;
                checksum = ByteUtil.Number2Bytes(sum, 4);
                checksum.CopyTo(packet, lengthBytes.Length);
            }
            return packet;
        }
    }
}
