/*
 * Checks game-data reading on fixture files kept beside this source. LoadData fills BaseDataMgr
 * for lookups by id, by type and through the typed getters. SysDataRead.Read turns raw bytes into
 * tables keyed by type name and then by row key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using com.game.data;
using com.game.manager;
using Xunit;

namespace Tests.Data
{
    public class DataTests
    {
        /// <summary>
        /// The compiler fills here with this source file's path, so the fixtures are found beside
        /// it whatever the working directory.
        /// </summary>
        static string File(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        [Fact]
        public void TheStartLoadsTheTableFileAndLooksRowsUpByIdAndByType()
        {
            BaseDataMgr.instance.LoadData(File("tables.bytes"));

            Assert.True(BaseDataMgr.instance.inited);
            Assert.Equal("Starting Town", BaseDataMgr.instance.GetMapVo(10001).name);
            Assert.Equal("Mana Potion", BaseDataMgr.instance.GetDataById<SysItemVo>(100002).name);
            Assert.Equal("Operation failed", BaseDataMgr.instance.GetErrorCodeVo(1).desc);
            // A missing id gives null rather than throwing.
            Assert.Null(BaseDataMgr.instance.getGoodsVo(999));
            List<SysItemVo> items = BaseDataMgr.instance.GetDataListByType<SysItemVo>();
            Assert.Equal(new uint[] { 100001, 100002 }, items.ConvertAll(o => o.unikey));
            Assert.Equal(new[] { 1, -2 }, items[1].auction_type);
        }

        [Fact]
        public void ReadKeepsNestedArraysAndEmptyTablesAndRefusesDuplicateKeysAndShortFiles()
        {
            byte[] bytes = System.IO.File.ReadAllBytes(File("tables.bytes"));
            Dictionary<string, Dictionary<uint, object>> tables = SysDataRead.Read(bytes);

            Assert.Equal(205, tables.Count);
            SysGiftVo gift = (SysGiftVo) tables["SysGiftVo"][7];
            // Empty inner arrays keep their place, so array lengths are compared as well as
            // values.
            Assert.Equal(new[] { new[] { new uint[] { 1, 2 }, new uint[0] }, new[] { new uint[] { 3 } } }, gift.goods);
            Assert.Equal(new[] { new[] { "hi", "yo" } }, gift.words);
            Assert.Equal(5u, gift.power_num);
            Assert.Equal(new[] { new uint[] { 1, 100 }, new uint[0], new uint[] { 2 } }, ((SysAchievementTitleVo) tables["SysAchievementTitleVo"][3]).att);
            Assert.Empty(tables["SysZeroGiftVo"]);

            Assert.Throws<ArgumentException>(() => SysDataRead.Read(System.IO.File.ReadAllBytes(File("duplicate.bytes"))));
            // bytes[..^1] drops only the final byte, and a file cut short must throw instead of
            // yielding partial tables.
            Assert.Throws<EndOfStreamException>(() => SysDataRead.Read(bytes[..^1]));
        }
    }
}
