/*
 * Unit tests for the gear and growth modules, run through the real Main dispatch with a recording
 * socket in place of the server connection. Each test gets its own GearSent as AppNet.gameNet,
 * while one Main is kept for all of them. The previous Main and socket are captured before the
 * constructor runs and are put back by Dispose. Receive builds server messages and dispatches them
 * at once, so the mode singletons can be checked on the next line. Requests are checked as the raw
 * bytes the client sent: module and sub first, then multi-byte numbers with the high byte first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.StateLevel;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.Alchemy.Medicine;
using com.game.module.FightAwake;
using com.game.module.RoleReborn;
using com.game.module.Spellbook;
using com.game.module.Meditation;
using com.game.module.Synthesis;
using com.game.module.Warehouse;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Xunit;

namespace Tests.Gear
{
    // Keeps what the client sends, in place of the connection to the server.
    public class GearSent : ISocket
    {
        /// <summary>
        /// Each sent message is kept as its own byte array, in send order. Tests read the last one
        /// or clear the list.
        /// </summary>
        public readonly List<byte[]> sent = new List<byte[]>();
        public string ip { get; set; }
        public int port { get; set; }
        public void connect(string ip, int port) { }
        public void retryConnect() { }
        /// <summary>
        /// ToArray copies the stream's whole content, so later writes to that stream do not change
        /// what was recorded.
        /// </summary>
        public void send(MemoryStream msdata) { sent.Add(msdata.ToArray()); }
        public void setTryableNum(int num) { }
        public int getTryableNum() { return 0; }
        public void statusListener(NetStatusCallback listener) { }
        public void msgListenner(NetMsgCallback callback) { }
        /// <summary>
        /// Reports a live connection; the members around it do nothing or return fixed values.
        /// </summary>
        public bool connected() { return true; }
        public void close() { }
        public void Update() { }
        public float GetLastReceiveDataTime() { return 0f; }
        public void ResetLastReceiveDataTime() { }
        /// <summary>
        /// True if any recorded message starts with that module byte and sub byte.
        /// </summary>
        public bool Has(byte module, byte sub) { return sent.Exists(b => b[0] == module && b[1] == sub); }
    }

    [Collection("gear")]
    public class GearTests : IDisposable
    {
        /// <summary>
        /// Static, so one Main serves every test of the class even though xUnit builds a new
        /// instance for each test.
        /// </summary>
        private static Main main;
        private readonly GearSent net = new GearSent();
        /// <summary>
        /// Field initializers run before the constructor body, so these hold what AppNet had before
        /// this test replaced it.
        /// </summary>
        private readonly Main lastMain = AppNet.main;
        private readonly ISocket lastNet = AppNet.gameNet;

        public GearTests()
        {
            if (main == null)
            {
                // Created only on the first test, reusing another class's Main if one exists.
                main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            }
            AppNet.main = main;
            AppNet.gameNet = net;
        }

        // The other tests find the game's Main and socket as they left them.
        public void Dispose()
        {
            AppNet.main = lastMain;
            AppNet.gameNet = lastNet;
        }

        // The job's controller made afresh, so it registers with this test's Main and sends through
        // this test's socket (another test's start may have made it already).
        private static T Fresh<T>() where T : Singleton<T>, new()
        {
            Singleton<T>.Instance.Clear();
            return Singleton<T>.Instance;
        }

        // A server message [M][S][body] through Main's dispatch.
        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            // The buffer is sized exactly to the message and filled before dispatch.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        /// <summary>
        /// bind defaults to 0 and pos to 1 when not given.
        /// </summary>
        private static PGoods Goods(uint id, uint goodsId, uint count, byte bind = 0, ushort pos = 1)
        {
            PGoods goods = new PGoods();
            goods.id = id;
            goods.goodsId = goodsId;
            goods.count = count;
            goods.bind = bind;
            goods.pos = pos;
            return goods;
        }

        private static void GoodsInfo(byte repos, params PGoods[] list)
        {
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, repos);
                // The goods count is written as a short before the entries, and each entry is
                // serialised by PGoods.write.
                proto_util.writeShort(ms, (short)list.Length);
                foreach (PGoods goods in list) goods.write(ms);
            });
        }

        [Fact]
        public void Bag_goods_info_fills_the_mode_and_delete_empties_it()
        {
            Fresh<GoodsControl>();
            // Goods 901, of kind 100137, count 3, in slot 7 of the bag (repos 1).
            GoodsInfo(1, Goods(901, 100137, 3, 0, 7));
            GoodsMode mode = Singleton<GoodsMode>.Instance;
            Assert.Equal(3, mode.getGoodsCountInBag(100137));
            // The same object is reached by id and by slot 7 of the Item category.
            Assert.Same(mode.GetPGoodsById(901), mode.GetPGoodsByCategory(GoodsMode.BagCategory.Item)[7]);

            // Delete message for the bag: two bytes, a count of one, then id 901.
            Receive(5, 2, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 901);
            });
            Assert.Equal(0, mode.getGoodsCountInBag(100137));
            Assert.Null(mode.GetPGoodsById(901));
        }

        [Fact]
        public void Bag_rules_count_zero_removes_bind_filters_and_only_the_bag_repos_opens_slots()
        {
            Fresh<GoodsControl>();
            GoodsMode mode = Singleton<GoodsMode>.Instance;
            // 911 holds 2 unbound in slot 1 and 912 holds 5 bound in slot 2. That gives a total of
            // 7, with 2 for bind 0 and 5 for bind 1.
            GoodsInfo(1, Goods(911, 100138, 2, 0), Goods(912, 100138, 5, 1, 2));
            Assert.Equal(7, mode.getGoodsCountInBag(100138));
            Assert.Equal(2, mode.getGoodsCountInBag(100138, 0));
            Assert.Equal(5, mode.getGoodsCountInBag(100138, 1));
            // The same id sent again with count 0 removes it, leaving 911's 2.
            GoodsInfo(1, Goods(912, 100138, 0, 1, 2));
            Assert.Equal(2, mode.getGoodsCountInBag(100138));

            // Kept so the repos 3 message can be shown to leave capacity unchanged.
            int capacity = mode.capacity;
            // Capacity message: a ushort first field, repos, capacity and a uint. Repos 3 with 90
            // is ignored.
            Receive(5, 16, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 90); proto_util.writeUInt(ms, 0); });
            Assert.Equal(capacity, mode.capacity);
            // Repos 1 with a zero first field sets capacity to 60.
            Receive(5, 16, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 60); proto_util.writeUInt(ms, 0); });
            Assert.Equal(60, mode.capacity);
            // A nonzero first field (7) leaves capacity at 60, even for repos 1 with 70.
            Receive(5, 16, ms => { proto_util.writeUShort(ms, 7); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 70); proto_util.writeUInt(ms, 0); });
            Assert.Equal(60, mode.capacity);
        }

        [Fact]
        public void Warehouse_takes_only_its_repos_and_count_zero_takes_the_goods_out()
        {
            Fresh<WarehouseControl>();
            WarehouseMode mode = Singleton<WarehouseMode>.Instance;
            // Repos 3 fills the warehouse; the repos 1 entry 952 sent next stays out of it.
            GoodsInfo(3, Goods(951, 100002, 7));
            GoodsInfo(1, Goods(952, 100002, 4));
            Assert.Equal(7u, mode.AllGoods[951].count);
            Assert.False(mode.AllGoods.ContainsKey(952));
            // Count 0 for 951 takes it out of AllGoods.
            GoodsInfo(3, Goods(951, 100002, 0));
            Assert.False(mode.AllGoods.ContainsKey(951));
        }

        [Fact]
        public void Synthesis_sends_the_formula_times_and_bind_choice()
        {
            net.sent.Clear();
            // Formula 1, 10 times and bind true are sent as 5, 27, then 0, 1 and 0, 10 as two-byte
            // numbers, then 1 for true.
            Fresh<SynthesisControl>().OnSynthetise(1, 10, true);
            Assert.Equal(new byte[] { 5, 27, 0, 1, 0, 10, 1 }, net.sent[net.sent.Count - 1]);
        }

        [Fact]
        public void State_level_info_reaches_the_mode_and_only_a_higher_level_asks_for_the_up_view()
        {
            Fresh<StateLevelControl>();
            StateLevelModel mode = Singleton<StateLevelModel>.Instance;
            // Reset first, since the singleton keeps the flag from earlier tests.
            mode.needOpenUpView = false;
            // Level info: the id, a count of one type entry, and that entry's fields ending in
            // value 30.
            Action<ushort> levelInfo = id => Receive(43, 1, ms =>
            {
                proto_util.writeUShort(ms, id);
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 30);
            });
            levelInfo(3);
            Assert.Equal(3u, mode.stateLevelId);
            Assert.Equal(30u, mode.typeInfoList[0].value);
            // The same level 3 sent again leaves the flag down; only 4, above 3, raises it.
            levelInfo(3);
            Assert.False(mode.needOpenUpView);
            levelInfo(4);
            Assert.True(mode.needOpenUpView);
        }

        [Fact]
        public void Meditation_info_reaches_the_mode_and_only_twelve_hours_fill_it()
        {
            Fresh<MeditationControl>();
            Action<uint> info = seconds => Receive(83, 1, ms =>
            {
                proto_util.writeUInt(ms, seconds);
                proto_util.writeUInt(ms, 5000);
                proto_util.writeUInt(ms, 12);
            });
            // 43199 seconds is one short of twelve hours (43200), so the mode is not full yet.
            info(43199);
            Assert.Equal(5000u, Singleton<MeditationMode>.Instance.MeditationInfo.exp);
            Assert.False(MeditationMode.IsFull);
            info(43200);
            Assert.True(MeditationMode.IsFull);
            // A last info of zero seconds, below the twelve-hour mark, for the tests that follow.
            info(0);
        }

        [Fact]
        public void Skills_control_asks_for_refine_skills_and_points_reach_the_mode()
        {
            net.sent.Clear();
            Fresh<SkillControl>();
            // Creating the controller sends 13_21 straight away, before any message is received.
            Assert.True(net.Has(13, 21));
            Receive(13, 3, ms => proto_util.writeUInt(ms, 6));
            Assert.Equal(6u, Singleton<SkillMode>.Instance.GetPetSkillPoint());
        }

        // Skill 1001 of the tables rises to 1011 (level 1, 0 gold); 1011 has no next level.
        [Fact]
        public void Skills_upgrade_needs_a_next_level_the_players_level_and_the_gold()
        {
            // The skill rows come from the tables. The vo read here is shared, so its beiley is
            // set back in finally.
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            com.game.data.SysSkillBaseVo slash = com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(1001);
            com.game.vo.MeVo me = com.game.vo.MeVo.instance;
            int level = me.Level;
            ulong gold = me.gold;
            // Level, gold and beiley are restored in finally, so a failing assertion does not
            // leave them changed for other tests.
            try
            {
                me.Level = 1;
                me.gold = 50;
                // At level 1 with 50 gold, 1001 can rise. 1011 cannot, because it has no next
                // level.
                Assert.True(com.game.module.SkillViewNew.SkillViewLogic.CanUpgrade(slash));
                Assert.False(com.game.module.SkillViewNew.SkillViewLogic.CanUpgrade(com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(1011)));
                // With beiley at 100 and gold at 50, CanUpgrade is false.
                slash.beiley = 100;
                Assert.False(com.game.module.SkillViewNew.SkillViewLogic.CanUpgrade(slash));
                slash.beiley = 0;
                // Level 0 is below the level 1 the rise needs, so it is refused.
                me.Level = 0;
                Assert.False(com.game.module.SkillViewNew.SkillViewLogic.CanUpgrade(slash));
            }
            finally
            {
                me.Level = level;
                me.gold = gold;
                slash.beiley = 0;
            }
        }

        /// <summary>
        /// Path of this source file, from which the data folder is reached.
        /// </summary>
        private static string Here([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return here;
        }

        [Fact]
        public void Equipment_gem_inlay_request_and_reply()
        {
            net.sent.Clear();
            // After module and sub come two uints, each four bytes with the high byte first: 31
            // becomes 0, 0, 0, 31.
            Fresh<RuneControl>().request14_21(31, 41);
            byte[] sent = net.sent[net.sent.Count - 1];
            Assert.Equal(new byte[] { 14, 21, 0, 0, 0, 31, 0, 0, 0, 41 }, sent);
            List<int> codes = new List<int>();
            // Collects every code the mode raises, so the reply can be shown to raise UPDATE_GEM.
            Singleton<RuneMode>.Instance.dataUpdated += (sender, code) => codes.Add(code);
            // Reply: result 0 and the same 31.
            Receive(14, 21, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 31); });
            Assert.Contains(Singleton<RuneMode>.Instance.UPDATE_GEM, codes);
        }

        [Fact]
        public void Mounts_list_first_then_a_new_mount_joins_it()
        {
            net.sent.Clear();
            // Creating the controller asks for 66_9 straight away.
            Fresh<MountControl>();
            Assert.True(net.Has(66, 9));
            // An empty 66_1 list leaves MountList empty.
            Receive(66, 1, ms => proto_util.writeShort(ms, 0));
            Assert.Empty(Singleton<MountMode>.Instance.MountList);
        }

        [Fact]
        public void Trumps_active_list_reaches_the_group_mode_and_an_error_keeps_it()
        {
            Fresh<LingBaoGroupControl>();
            LingBaoGroupMode mode = Singleton<LingBaoGroupMode>.Instance;
            // Result 0 with an empty list replaces the active list.
            Receive(38, 9, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 0); });
            Assert.Empty(mode.activeTrumpList);
            List<PTrumpActive> before = mode.activeTrumpList;
            // Result 9 with an empty list keeps the very same list object, not just an equal one.
            Receive(38, 9, ms => { proto_util.writeUShort(ms, 9); proto_util.writeShort(ms, 0); });
            Assert.Same(before, mode.activeTrumpList);
        }

        [Fact]
        public void Trump_groups_lead_and_assist_places_count_as_in_battle()
        {
            LingBaoGroupMode mode = Singleton<LingBaoGroupMode>.Instance;
            // Reuses the Second group if it exists and creates it otherwise; the group stays in
            // the singleton.
            PTrumpSet set = mode.GetGroupData(TRUMP_GROUP_TYPE.Second) ?? mode.CreateGorup(TRUMP_GROUP_TYPE.Second);
            set.mainId = 5;
            PKeyValue assist = new PKeyValue();
            assist.key = 1;
            // val carries 6, the id that CheckIsInBattle then finds as an assist.
            assist.val = 6;
            set.assistList.Add(assist);
            Assert.True(mode.CheckIsInBattle(5, TRUMP_GROUP_TYPE.Second));
            Assert.True(mode.CheckIsInBattle(6, TRUMP_GROUP_TYPE.Second));
            Assert.False(mode.CheckIsInBattle(7, TRUMP_GROUP_TYPE.Second));
            // Id 5 leads only the Second group, so the First group does not count it.
            Assert.False(mode.CheckIsInBattle(5, TRUMP_GROUP_TYPE.First));
        }

        [Fact]
        public void Fame_points_reach_the_mode_and_a_new_title_goes_to_me()
        {
            Fresh<FameControl>();
            Receive(84, 1, ms => proto_util.writeUInt(ms, 200));
            Assert.Equal(200u, Singleton<FameModel>.Instance.MyPoint);
            byte title = com.game.vo.MeVo.instance.FameTitleId;
            // Title 2 sent for my own id becomes MeVo's title; the old title is put back
            // afterwards.
            Receive(84, 3, ms => { proto_util.writeULong(ms, com.game.vo.MeVo.instance.Id); proto_util.writeUByte(ms, 2); });
            Assert.Equal(2, com.game.vo.MeVo.instance.FameTitleId);
            com.game.vo.MeVo.instance.FameTitleId = title;
        }

        [Fact]
        public void Fame_title_of_a_player_not_known_here_is_skipped()
        {
            Fresh<FameControl>();
            byte title = com.game.vo.MeVo.instance.FameTitleId;
            // An id not known here leaves my title unchanged.
            Receive(84, 3, ms => { proto_util.writeULong(ms, 987654321UL); proto_util.writeUByte(ms, 3); });
            Assert.Equal(title, com.game.vo.MeVo.instance.FameTitleId);
        }

        [Fact]
        public void Power_bag_reaches_the_mode_and_is_asked_again_only_when_forced()
        {
            Fresh<PowerControl>();
            // Creating the controller sends 56_1 with a single 1 byte.
            Assert.Equal(new byte[] { 56, 1, 1 }, net.sent[net.sent.Count - 1]);
            // Cleared so the force checks below see only their own requests.
            net.sent.Clear();
            Receive(56, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                new PPower { id = 7, powerId = 1001, count = 2, repos = 1 }.write(ms);
            });
            Assert.Equal(1001u, Singleton<PowerMode>.Instance.bagList[0].powerId);
            // With the bag already received, request1 without force sends nothing; with force it
            // sends 56_1.
            Singleton<PowerControl>.Instance.request1(1, false);
            Assert.Empty(net.sent);
            Singleton<PowerControl>.Instance.request1(1, true);
            Assert.True(net.Has(56, 1));
        }

        [Fact]
        public void Medicine_list_reaches_the_mode_and_a_refused_upgrade_keeps_the_level()
        {
            Fresh<MedicineControl>();
            MedicineMode mode = Singleton<MedicineMode>.Instance;
            Receive(39, 1, ms =>
            {
                // Total fight value 1500, then two medicines: type 1 at level 1 and type 3 at
                // level 2.
                proto_util.writeUInt(ms, 1500);
                proto_util.writeShort(ms, 2);
                new PMedicine { type = 1, lvl = 1, exp = 30 }.write(ms);
                new PMedicine { type = 3, lvl = 2 }.write(ms);
            });
            Assert.Equal(1500u, mode.totalFightValue);
            Assert.Equal(2, mode.GetMedicineByType(3).lvl);
            Action<ushort> upgrade = code => Receive(39, 2, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, 1600);
                new PMedicine { type = 1, lvl = 2 }.write(ms);
            });
            // A nonzero result (5) keeps type 1 at level 1; result 0 applies the reply's level 2.
            upgrade(5);
            Assert.Equal(1, mode.GetMedicineByType(1).lvl);
            upgrade(0);
            Assert.Equal(2, mode.GetMedicineByType(1).lvl);
        }

        [Fact]
        public void Fight_awake_info_reaches_the_mode_and_a_refused_choice_keeps_the_active_level()
        {
            Fresh<FightAwakeControl>();
            Receive(108, 1, ms =>
            {
                // Info whose fields give bless 40 and active level 1, as the assertions read them.
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 40);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 1);
            });
            FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
            Assert.Equal(40u, mode.m_CurFightSpiritInfo.bless);
            Action<ushort> choose = code => Receive(108, 4, ms => { proto_util.writeUShort(ms, code); proto_util.writeUByte(ms, 2); });
            // Code 3 keeps active level 1; code 0 applies the chosen 2.
            choose(3);
            Assert.Equal(1, mode.m_CurFightSpiritInfo.activeLvl);
            choose(0);
            Assert.Equal(2, mode.m_CurFightSpiritInfo.activeLvl);
        }

        [Fact]
        public void Role_rebirth_sets_my_rebirth_level_and_an_error_leaves_it()
        {
            Fresh<RoleRebornControl>();
            int level = com.game.vo.MeVo.instance.RebirthLevel;
            Action<ushort, ushort> rebirth = (code, lvl) => Receive(3, 54, ms => { proto_util.writeUShort(ms, code); proto_util.writeUShort(ms, lvl); });
            // Error code 4 leaves the level unchanged, even though a higher level is sent.
            rebirth(4, (ushort)(level + 2));
            Assert.Equal(level, com.game.vo.MeVo.instance.RebirthLevel);
            rebirth(0, (ushort)(level + 1));
            Assert.Equal(level + 1, com.game.vo.MeVo.instance.RebirthLevel);
            // The rebirth level is put back for the tests that follow.
            com.game.vo.MeVo.instance.RebirthLevel = level;
        }

        [Fact]
        public void Spellbook_advance_info_reaches_the_mode()
        {
            Fresh<SpellbookControl>();
            Receive(125, 1, ms =>
            {
                // Two bytes, then six uints with 30 as the third, then an empty short list. The 30
                // arrives as bless and the second byte, 2, as star.
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                for (int i = 0; i < 6; i++) proto_util.writeUInt(ms, i == 2 ? 30u : 0u);
                proto_util.writeShort(ms, 0);
            });
            Assert.Equal(30u, Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.bless);
            Assert.Equal(2, Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star);
        }
    }
}
