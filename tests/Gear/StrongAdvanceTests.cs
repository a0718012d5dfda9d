/*
 * Checks that each advance control (trumps, wings, elves, strengthening, mounts, weapons, dancers)
 * sends its request, and that a hand-built reply passed to Main.Dispatch lands in the mode the
 * views read. The constructor installs this class's Main and recording socket, and Dispose puts
 * back the ones it found. Singletons outlive a test, so each test clears the ones it uses with
 * Fresh first. Every message starts with the module and sub bytes that Dispatch routes by.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Com.Game.Module.Role;
using Com.Game.Module.Elf;
using PCustomDataType;
using Com.Game.Module.Trump;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Xunit;

namespace Tests.Gear
{
    // The strong view's advance jobs (forging, mounts, wings, trumps, elves) through Main's dispatch
    // and their own controllers and modes.
    [Collection("gear")]
    public class StrongAdvanceTests : IDisposable
    {
        /// <summary>
        /// net.sent holds each sent message as a byte array whose first two bytes are module and
        /// sub, as the FindAll filters below read them.
        /// </summary>
        private readonly GearSent net = new GearSent();
        /// <summary>
        /// Captured when the test object is made, and restored in Dispose.
        /// </summary>
        private readonly Main lastMain = AppNet.main;
        private readonly ISocket lastNet = AppNet.gameNet;
        private readonly Main main;

        public StrongAdvanceTests()
        {
            // Reuses the Main an earlier test left in AppNet; a new GameObject with a Main is made
            // only when there is none.
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            // The data path is built from this source file's own location, so it does not depend
            // on the working directory.
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
        }

        /// <summary>
        /// CallerFilePath fills in the path of the calling source file, so this returns a path into
        /// the source tree and not into the build folder.
        /// </summary>
        private static string Here([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return path; }

        public void Dispose()
        {
            AppNet.main = lastMain;
            AppNet.gameNet = lastNet;
        }

        /// <summary>
        /// Clear runs before the instance is handed out, so fields set by an earlier test's replies
        /// do not leak into this test's assertions.
        /// </summary>
        private static T Fresh<T>() where T : Singleton<T>, new()
        {
            Singleton<T>.Instance.Clear();
            return Singleton<T>.Instance;
        }

        /// <summary>
        /// Builds a message (module byte, sub byte, then the body) and copies it into a NetData
        /// sized exactly to it. The assertions right after each call rely on Dispatch having run
        /// the handler by the time it returns.
        /// </summary>
        private void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        /// <summary>
        /// Layout: level, star, two uints, bless, three uints, a closing short; only level, star
        /// and bless are checked.
        /// </summary>
        private void TrumpAdvance(byte lvl, byte star, uint bless)
        {
            Receive(38, 49, ms =>
            {
                proto_util.writeUByte(ms, lvl);
                proto_util.writeUByte(ms, star);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, bless);
                for (int i = 0; i < 3; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
        }

        [Fact]
        public void Trump_advance_info_is_asked_for_and_reaches_the_mode()
        {
            net.sent.Clear();
            Fresh<TrumpControl>().Send_38_49();
            Assert.True(net.Has(38, 49));
            // Level 3, star 2 and bless 40 must come back unchanged in m_CurTrumpAdvanceInfo.
            TrumpAdvance(3, 2, 40);
            TrumpAdvanceInfoMsg_38_49 info = Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo;
            Assert.Equal(3, info.lvl);
            Assert.Equal(2, info.star);
            Assert.Equal(40u, info.bless);
        }

        // A new star on the same level keeps the auto advance going (a new level stops it and
        // shows the advance tips).
        [Fact]
        public void Trump_advance_keeps_the_auto_advance_while_the_level_stays()
        {
            Fresh<TrumpControl>();
            List<int> codes = new List<int>();
            // The handler stays subscribed to the singleton mode after the test ends.
            Singleton<TrumpMode>.Instance.dataUpdated += (sender, code) => codes.Add(code);
            TrumpAdvance(1, 1, 0);
            // Same level 1, with star 1 going to 3 and bless 0 going to 60, so no stop code may
            // appear among the update codes.
            TrumpAdvance(1, 3, 60);
            Assert.DoesNotContain(TrumpMode.UPDATE_TRUMP_STOPAUTO, codes);
            Assert.Contains(TrumpMode.UPDATE_TRUMP_ADVANCE_INFO, codes);
            Assert.Equal(3, Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.star);
        }
        /// <summary>
        /// Like the trump layout but with two uints after bless, and the level written again as a
        /// final byte.
        /// </summary>
        private void WingInfo(byte lvl, uint bless)
        {
            Receive(51, 1, ms =>
            {
                proto_util.writeUByte(ms, lvl);
                proto_util.writeUByte(ms, 1);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, bless);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeUByte(ms, lvl);
            });
        }

        // The wings of the levels up to one above the player's are the ones the view can show;
        // level 0 (no wings yet) shows none.
        [Fact]
        public void Wing_info_is_asked_for_and_lists_the_wings_up_to_the_next_level()
        {
            net.sent.Clear();
            Fresh<WingControl>().request1();
            Assert.True(net.Has(51, 1));
            WingNewMode mode = Singleton<WingNewMode>.Instance;
            WingInfo(2, 30);
            Assert.Equal(2, mode.winginfo.lvl);
            Assert.Equal(30u, mode.winginfo.bless);
            // From level 2, the wings up to one level above are those of levels 1 to 3, so 3 ids;
            // level 0 then gives an empty list.
            Assert.Equal(3, mode.WingAdvancedIdList.Count);
            WingInfo(0, 0);
            Assert.Empty(mode.WingAdvancedIdList);
        }
        /// <summary>
        /// A count short of 1, one PElf written by its own serializer, then a closing byte 0.
        /// </summary>
        private void ElfStore(uint lvl, byte star)
        {
            Receive(110, 2, ms =>
            {
                proto_util.writeShort(ms, 1);
                PElf elf = new PElf();
                elf.id = 1;
                elf.elfId = 1001;
                elf.star = star;
                elf.lvl = lvl;
                elf.write(ms);
                proto_util.writeUByte(ms, 0);
            });
        }

        // Elf 1001 of the tables: hp 100 and 10 a level; from two stars on, the star row adds 10.
        [Fact]
        public void Elf_store_reaches_the_mode_and_its_hp_grows_by_level_and_star()
        {
            net.sent.Clear();
            Fresh<ElfControl>().Send_110_1();
            Assert.True(net.Has(110, 1));
            ElfStore(15, 2);
            PElf elf = Assert.Single(Singleton<ElfMode>.Instance.GetElfStroeList());
            Assert.Equal(15u, elf.lvl);
            // Level 15 at one star gives 100 + (15 − 1) × 10 = 240; the second star's row adds 10,
            // so 250.
            Assert.Equal(250, ElfMode.ClaceElfBaseProperty(elf)[PropertyConst.hp]);
            ElfStore(15, 1);
            Assert.Equal(240, ElfMode.ClaceElfBaseProperty(Singleton<ElfMode>.Instance.GetElfStroeList()[0])[PropertyConst.hp]);
        }
        /// <summary>
        /// One worn piece on place 1; a count of 0 takes it off, as the end of the strengthen test
        /// shows.
        /// </summary>
        private void WornSword(uint count)
        {
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 2);
                proto_util.writeShort(ms, 1);
                PGoods sword = new PGoods();
                sword.id = 801;
                sword.goodsId = 200001;
                sword.pos = 1;
                sword.count = count;
                PEquip equip = new PEquip();
                equip.pos = 1;
                sword.equip.Add(equip);
                sword.write(ms);
            });
        }

        // The places' strengthening (14_2): place 1 at level 5.
        private void PlaceOneStrengthenedToFive()
        {
            Receive(14, 2, ms =>
            {
                proto_util.writeShort(ms, 1);
                PEquipPos place = new PEquipPos();
                place.pos = 1;
                place.stren = 5;
                place.write(ms);
            });
        }

        // The Bronze Sword of the tables worn in place 1, strengthened to 5: the next level costs
        // the gold of row 6 for place 1; row 10 is the last level.
        [Fact]
        public void Strengthen_reads_the_worn_pieces_and_places_and_the_costs_of_the_table()
        {
            Fresh<GoodsControl>();
            Fresh<RoleControl>();
            RoleMode role = Singleton<RoleMode>.Instance;
            WornSword(1);
            PlaceOneStrengthenedToFive();
            PGoods sword = Assert.Single(role.GetCurEquipSetList());
            PEquipPos pos = role.GetEquipPos(1);
            StrengthenMode stren = Singleton<StrengthenMode>.Instance;
            // Place 1 is at level 5, so the next level is 6, whose row for place 1 costs 600 gold.
            Assert.Equal(600ul, stren.GetStrenGoldCost(sword, pos));
            Assert.False(stren.IsStrenMax(pos.stren));
            // 5 is below the last level and 10 is the last, so only the second call is true.
            Assert.True(stren.IsStrenMax(10));
            WornSword(0);
            Assert.Empty(role.GetCurEquipSetList());
        }

        // Auto strengthening (VIP 3) on the strengthen page: the press sends one ten-times request,
        // and each success sends the next one, once.
        [Fact]
        public void Auto_strengthen_sends_one_ten_times_request_per_success()
        {
            Fresh<GoodsControl>();
            Fresh<RoleControl>();
            Singleton<StrengthenControl>.Instance.ToString(); // made once: a second one would answer 14_1 too
            // The views and the language text of the data folder.
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets"));
            // The language text is loaded before the view opens, so its labels have text.
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.vo.MeVo.instance.job = 1;
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            WornSword(1);
            PlaceOneStrengthenedToFive();
            // The bag: the six Gem Shards that level 6 takes.
            Receive(5, 1, ms =>
            {
                // A leading byte of 1 puts these six shards in the bag, not on the body.
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                PGoods shards = new PGoods();
                shards.id = 914;
                shards.goodsId = 100003;
                shards.pos = 1;
                shards.count = 6;
                shards.write(ms);
            });
            // Gold, VIP and level are saved here and written back at the end of the test.
            com.game.vo.MeVo me = com.game.vo.MeVo.instance;
            ulong gold = me.gold;
            byte vip = me.vip;
            int level = me.Level;
            // 5000 gold covers level 6's cost of 600; VIP 3 is the level that auto strengthening
            // needs.
            me.gold = 5000;
            me.vip = 3;
            me.Level = 20; // the strengthen tab opens from level 20 (SysGuideLimitVo 2)
            // The frames below run only the views: Main's own start is not this test's.
            main.enabled = false;
            AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            AlchemyView.Instance.OpenView();
            // The same bounded wait as in the polish test: up to 200 frames until the strengthen
            // page is active.
            for (int i = 0; i < 200 && !(StrengthenView.Instance.gameObject != null && StrengthenView.Instance.gameObject.activeSelf); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundles are read in the background
            }
            // Set again after the frames, since the socket in AppNet may have been replaced while
            // they ran.
            AppNet.gameNet = net;
            net.sent.Clear();
            Transform page = StrengthenView.Instance.transform;
            UICamera.Notify(page.Find("info/btnContainer/btn_auto").gameObject, "OnClick", null);
            // The press must send exactly one 14_1 request.
            Assert.Single(net.sent.FindAll(b => b[0] == 14 && b[1] == 1));
            // A success reply whose leading code is 0; its handler is what sends the next request.
            Receive(14, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 1);
                proto_util.writeBool(ms, true);
                proto_util.writeUShort(ms, 6);
                proto_util.writeUByte(ms, 0);
            });
            // Two in all: the press's request plus exactly one follow-up, with no repeat.
            Assert.Equal(2, net.sent.FindAll(b => b[0] == 14 && b[1] == 1).Count);
            // Stop is pressed before the view closes, so later replies send nothing more.
            UICamera.Notify(page.Find("info/btnContainer/btn_stop").gameObject, "OnClick", null);
            AlchemyView.Instance.CloseView();
            // One frame lets the close take effect before Main is enabled again.
            EngineLoop.Frame();
            main.enabled = true;
            me.gold = gold;
            me.vip = vip;
            me.Level = level;
        }
        /// <summary>
        /// The same layout as WingInfo without the final level byte.
        /// </summary>
        private void MountAdvance(byte lvl, uint bless)
        {
            Receive(68, 1, ms =>
            {
                proto_util.writeUByte(ms, lvl);
                proto_util.writeUByte(ms, 1);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, bless);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
        }

        // The mount view (not shown from the start: see the README) offers its advance page only
        // once the list of mounts up to the next level has one.
        [Fact]
        public void Mount_advance_info_is_asked_for_and_lists_the_mounts_up_to_the_next_level()
        {
            net.sent.Clear();
            Fresh<MountAdvanceControl>().request1();
            Assert.True(net.Has(68, 1));
            MountAdvanceMode mode = Singleton<MountAdvanceMode>.Instance;
            MountAdvance(2, 25);
            Assert.Equal(2, mode.m_CurMountInfo.lvl);
            Assert.Equal(25u, mode.m_CurMountInfo.bless);
            // As with wings, level 2 lists 3 ids and level 0 lists none; the mount mode's list is
            // also called WingAdvancedIdList.
            Assert.Equal(3, mode.WingAdvancedIdList.Count);
            MountAdvance(0, 0);
            Assert.Empty(mode.WingAdvancedIdList);
        }
    

        // The weapon view opens on the player's weapon (69_1) and reads its star's attributes from the table row.
        [Fact]
        public void Weapon_info_is_asked_for_and_its_star_reads_the_level_row()
        {
            net.sent.Clear();
            com.game.vo.MeVo.instance.job = 1;
            Fresh<com.game.module.ShenBing.ShenBingControl>().request1();
            Assert.True(net.Has(69, 1));
            // Level 1, star 2, bless 35.
            Receive(69, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 35);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            com.game.module.ShenBing.ShenBingMode mode = Singleton<com.game.module.ShenBing.ShenBingMode>.Instance;
            Assert.Equal(35u, mode.ShenBinginfo.bless);
            // Star 2 reads index 1 (star − 1) of level 1's rows; that row's first attribute is
            // 120.
            Assert.Equal(120u, mode.GetShenBingGrowAttrs(mode.ShenBinginfo.lvl)[mode.ShenBinginfo.star - 1][0].val);
        }
    

        // The dancer view opens on the player's dancer (124_1) and names its talent skill from the level row.
        [Fact]
        public void Dancer_info_is_asked_for_and_its_level_row_names_the_talent_skill()
        {
            net.sent.Clear();
            Fresh<Com.Game.Module.Dancer.DancerControl>().Send_124_1();
            Assert.True(net.Has(124, 1));
            // Level 1, a byte 1, two uints, bless 45, three uints, two closing shorts.
            Receive(124, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 45);
                for (int i = 0; i < 3; i++) proto_util.writeUInt(ms, 0);
                for (int i = 0; i < 2; i++) proto_util.writeShort(ms, 0);
            });
            Com.Game.Module.Dancer.DancerMode mode = Singleton<Com.Game.Module.Dancer.DancerMode>.Instance;
            Assert.Equal(45u, mode.m_CurDancerAdvanceInfo.bless);
            // The talent skill, 9001, is read from level 1's row.
            Assert.Equal(9001u, mode.GetDancerAdvanceInfo(mode.m_CurDancerAdvanceInfo.lvl).talent_skill);
        }
    }
}
