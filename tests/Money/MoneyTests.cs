/*
 * Checks that the 3_64 money message reaches MeVo through RoleControl, and that the gold check
 * reads what it set. Moneys builds the message and Main dispatches it at once, so each assert can
 * follow directly. The constructor makes sure Main, a recording socket and RoleControl exist
 * before each test.
 */
using System.IO;
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Money
{
    /// <summary>The role's moneys: 3_64 through Main's dispatch to RoleControl, MeVo and RoleMode, and a buy checked against them.</summary>
    [Collection("Main")]
    public class MoneyTests
    {
        public MoneyTests()
        {
            // Main is made only once, because another test class in the same collection may
            // already have made it.
            AppNet.main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.gameNet = new Tests.World.SentPackets();
            // ToString only forces RoleControl into being so that it registers for 3_64.
            RoleControl.Instance.ToString();
        }

        /// <summary>3_64 as the socket hands it on: each money a type u8 and its amount u64.</summary>
        static void Moneys(params ulong[] typeAndAmount)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(3);
            ms.WriteByte(64);
            // Arguments come in pairs of type then amount, so the count is half their number: four
            // numbers give two moneys.
            proto_util.writeShort(ms, (short)(typeAndAmount.Length / 2));
            for (int i = 0; i < typeAndAmount.Length; i += 2)
            {
                proto_util.writeUByte(ms, (byte)typeAndAmount[i]);
                proto_util.writeULong(ms, typeAndAmount[i + 1]);
            }
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        [Fact]
        public void TheMoneysOf3_64AreKeptAndToldOnce()
        {
            int told = 0;
            DataUpateHandler count = (sender, code) => { if (code == RoleMode.Instance.UPDATE_FORTUNE) told++; };
            RoleMode.Instance.dataUpdated += count;
            Moneys((ulong)StoreShopConst.MoneyType.Gold, 5000, (ulong)StoreShopConst.MoneyType.Diamond, 300);
            RoleMode.Instance.dataUpdated -= count;
            Assert.Equal(5000ul, MeVo.instance.gold);
            Assert.Equal(300ul, MeVo.instance.diamond);
            // Two moneys in one message bring a single fortune update, not one for each money.
            Assert.Equal(1, told);
        }

        [Fact]
        public void AGoldBuyIsAllowedWithEnoughAndRefusedWithTooLittle()
        {
            Moneys((ulong)StoreShopConst.MoneyType.Gold, 5000);
            Assert.True(GoodsConst.isGoldEnough(400));
            // The second 3_64 replaces the gold rather than adding to it: at 5020 the 400 buy
            // would still pass.
            Moneys((ulong)StoreShopConst.MoneyType.Gold, 20);
            Assert.False(GoodsConst.isGoldEnough(400));
        }
    }
}
