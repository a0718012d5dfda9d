/*
 * Tests the byte layout of proto_util and of the script message path. Each test writes values to a
 * MemoryStream, compares the bytes with an exact big-endian array, then reads from position 0 and
 * gets the same values back. The last test adds a temporary "200_1" entry to DataUtil's private
 * static send descriptions and writes a Lua table through it. A finally block removes that entry
 * and restores the Lua environment.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.game.module.Hotfix;
using PCustomDataType;
using Proto;
using XLua;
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
            // 0x0102 gives 1, 2. "ab" is a short length 0, 2 and then its bytes. The two-item uint
            // list is a short count 0, 2, then four bytes for each item.
            Assert.Equal(new byte[] { 1, 2, 0, 2, (byte) 'a', (byte) 'b', 0, 2, 0, 0, 0, 7, 0, 0, 0, 8 }, ms.ToArray());
            ms.Position = 0;
            Assert.Equal(0x0102, proto_util.readUShort(ms));
            Assert.Equal("ab", proto_util.readString(ms));
            List<uint> list = new List<uint>();
            proto_util.readLoopUInt(ms, list);
            Assert.Equal(new uint[] { 7, 8 }, list);
            // All 16 bytes have been read, so reading one more byte throws EndOfStreamException.
            Assert.Throws<EndOfStreamException>(() => proto_util.readUByte(ms));
        }

        [Fact]
        public void SignedLongUtf8AndRecordListsReadBackAsWritten()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeInt(ms, -2);
            proto_util.writeULong(ms, 0x0102030405060708);
            proto_util.writeString(ms, "é中");
            PKeyString.writeLoop(ms, new List<PKeyString> { new PKeyString { key = 300, val = "x" } });
            proto_util.writeLoopString(ms, new List<string>());
            // -2 is FF FF FF FE. "é中" takes 2+3 UTF-8 bytes, so its length is 0, 5. Key 300 is
            // 0x012C over four bytes. The empty list is only its count 0, 0.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE, 1, 2, 3, 4, 5, 6, 7, 8, 0, 5, 0xC3, 0xA9, 0xE4, 0xB8, 0xAD,
                0, 1, 0, 0, 1, 0x2C, 0, 1, (byte) 'x', 0, 0 }, ms.ToArray());
            ms.Position = 0;
            Assert.Equal(-2, proto_util.readInt(ms));
            Assert.Equal(0x0102030405060708UL, proto_util.readULong(ms));
            Assert.Equal("é中", proto_util.readString(ms));
            List<PKeyString> records = new List<PKeyString>();
            PKeyString.readLoop(ms, records);
            Assert.Equal(300u, records[0].key);
            Assert.Equal("x", records[0].val);
            List<string> none = new List<string>();
            proto_util.readLoopString(ms, none);
            Assert.Empty(none);
            Assert.Equal(ms.Length, ms.Position);
        }

        // A script's message field declared as a list of lists: written as nested counted lists and read back
        // as tables of tables, every byte taken.
        [Fact]
        public void AScriptsListOfListsFieldIsWrittenAndReadBack()
        {
            Dictionary<string, Describe[]> sendDesc = (Dictionary<string, Describe[]>) typeof(DataUtil).GetField("sendDesc", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            LuaEnv shipped = MyXLua.luaenv;
            // A new LuaEnv is made only when none is set, and the finally block puts the old value
            // back.
            MyXLua.luaenv = shipped ?? new LuaEnv();
            int type = DataUtil.GetDataType("List<List<uint>>");
            sendDesc["200_1"] = new[] { new Describe("rows", type) };
            try
            {
                LuaTable msg = new LuaTable();
                msg.Set("rows", new List<object> { new List<object> { 1u, 2u }, new List<object> { 3u } });
                MemoryStream ms = DataUtil.WriteSendMsg("200_1", msg);
                // The bytes are the message id 200, 1, the outer count 2, inner count 2 with 1 and
                // 2, then inner count 1 with 3.
                Assert.Equal(new byte[] { 200, 1, 0, 2, 0, 2, 0, 0, 0, 1, 0, 0, 0, 2, 0, 1, 0, 0, 0, 3 }, ms.ToArray());
                // Position 2 skips the id bytes, so ReadObject starts at the outer count.
                ms.Position = 2;
                LuaTable rows = Assert.IsType<LuaTable>(DataUtil.ReadObject((DataType) type, ms));
                LuaTable second;
                object three;
                // Lua tables are 1-based, so index 2 is the second inner list.
                rows.Get(2, out second);
                second.Get(1, out three);
                Assert.Equal(3u, three);
                Assert.Equal(ms.Length, ms.Position);
            }
            finally
            {
                sendDesc.Remove("200_1");
                MyXLua.luaenv = shipped;
            }
        }
    }
}
