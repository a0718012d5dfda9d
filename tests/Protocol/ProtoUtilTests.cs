using System.Collections.Generic;
using System.IO;
using Proto;
using Xunit;

namespace Tests.Protocol
{
    public class ProtoUtilTests
    {
        [Fact]
        public void WidthsAreBigEndianAndListsCarryAShortCount()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUShort(ms, 0x0102);
            proto_util.writeString(ms, "ab");
            proto_util.writeLoopUInt(ms, new List<uint> { 7, 8 });
            Assert.Equal(new byte[] { 1, 2, 0, 2, (byte) 'a', (byte) 'b', 0, 2, 0, 0, 0, 7, 0, 0, 0, 8 }, ms.ToArray());
            ms.Position = 0;
            Assert.Equal(0x0102, proto_util.readUShort(ms));
            Assert.Equal("ab", proto_util.readString(ms));
            List<uint> list = new List<uint>();
            proto_util.readLoopUInt(ms, list);
            Assert.Equal(new uint[] { 7, 8 }, list);
            Assert.Throws<EndOfStreamException>(() => proto_util.readUByte(ms));
        }
    }
}
