using System;
using System.IO;
using Assets.Scripts.com.game.module.Alchemy.Compose;
using Assets.Scripts.com.game.module.MagicLoop;
using Com.Game.Module.Closet;
using Com.Game.Module.Halidom;
using Com.Game.Module.Role;
using com.game;
using com.game.module.FightAwake;
using com.game.module.SoulStar;
using com.game.module.Spellbook;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using game.module.Alchemy.Reborn;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Gear
{
    // The growth windows' jobs (compose, transfer, relics, wardrobe, battle spirit, spellbook, magic loops,
    // star souls, the mount's stars) through Main's dispatch and their own controllers and modes.
    [Collection("gear")]
    public class GrowthWindowsTests : IDisposable
    {
        private readonly GearSent net = new GearSent();
        private readonly Main lastMain = AppNet.main;
        private readonly ISocket lastNet = AppNet.gameNet;
        private readonly Main main;

        public GrowthWindowsTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
        }

        private static string Here([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return path; }

        public void Dispose()
        {
            AppNet.main = lastMain;
            AppNet.gameNet = lastNet;
        }

        private static T Fresh<T>() where T : Singleton<T>, new()
        {
            Singleton<T>.Instance.Clear();
            return Singleton<T>.Instance;
        }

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

        private byte[] Last(byte module, byte sub)
        {
            return net.sent.FindLast(b => b[0] == module && b[1] == sub);
        }

        // Three pieces go to the compose command; a done reply names the new piece, a refusal leaves it.
        [Fact]
        public void Compose_sends_the_pieces_and_a_refusal_keeps_the_last_piece()
        {
            net.sent.Clear();
            Fresh<ComposeMode>();
            PKeyValue piece = new PKeyValue { key = 6, val = 911 };
            Fresh<ComposeControl>().RequestCompose(new System.Collections.Generic.List<PKeyValue> { piece, piece, piece }, 0);
            Assert.Equal(3, Last(14, 47)[3]);
            Receive(14, 47, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 915); });
            Assert.Equal(915u, Singleton<ComposeMode>.Instance.m_NewEquipID);
            Receive(14, 47, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 0); });
            Assert.Equal(915u, Singleton<ComposeMode>.Instance.m_NewEquipID);
        }

        // The transfer names both pieces and the side kept; a done reply tells the view the piece.
        [Fact]
        public void Transfer_sends_both_pieces_and_its_reply_reaches_the_view()
        {
            net.sent.Clear();
            object told = null;
            Fresh<RebornMode>().dataUpdatedWithParam += (sender, code, param) => told = param;
            Fresh<RebornControl>().Reborn(821, 822, 1);
            Assert.Equal(new byte[] { 14, 19, 0, 0, 3, 0x35, 0, 0, 3, 0x36, 1 }, Last(14, 19));
            Receive(14, 19, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); });
            Assert.Null(told);
            Receive(14, 19, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 821); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 0); });
            Assert.Equal(821u, told);
        }

        // The relics list fills the mode; a cast reply raises the level and asks for the list again.
        [Fact]
        public void Relics_list_and_a_cast_raise_the_level()
        {
            net.sent.Clear();
            Fresh<HalidomMode>();
            Fresh<HalidomControl>().GetInfo();
            Assert.NotNull(Last(121, 1));
            Receive(121, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUShort(ms, 101); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 1); });
            Assert.Equal(101, Singleton<HalidomMode>.Instance.holylist[0].id);
            Assert.Equal(550u, Singleton<HalidomMode>.Instance.GetAttrs(101, 1)[0].val);
            Receive(121, 6, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 101); proto_util.writeUShort(ms, 2); });
            Assert.Equal(2, Singleton<HalidomMode>.Instance.lvl);
        }

        // The whole wardrobe (72_1, all) files each piece by kind; strengthening updates its level.
        [Fact]
        public void Wardrobe_files_the_pieces_by_kind_and_strengthening_updates_one()
        {
            net.sent.Clear();
            Fresh<ClosetControl>().request1(ClosetDataType.all);
            Assert.Equal(new byte[] { 72, 1, 0 }, Last(72, 1));
            Receive(72, 1, ms =>
            {
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 50001); proto_util.writeUByte(ms, 2); proto_util.writeBool(ms, true);
                proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 5);
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0);
            });
            PWardrobe robe = Singleton<ClosetMode>.Instance.closetInfo[ClosetDataType.fashion][0];
            Assert.Equal(50001u, robe.id);
            Assert.Equal(110u, Singleton<ClosetMode>.Instance.GetClosetBaseAttr(50001));
            Receive(72, 5, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 50001); proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 0);
            });
            Assert.Equal(2, Singleton<ClosetMode>.Instance.getMyWardrobe(50001).strenLvl);
        }

        // The battle spirit's info asks the imprints of the level it carries (it asked level 0 before).
        [Fact]
        public void Battle_spirit_info_asks_the_imprints_of_its_level()
        {
            net.sent.Clear();
            Fresh<FightAwakeControl>();
            Receive(108, 1, ms =>
            {
                proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 20); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 1);
            });
            Assert.Equal(new byte[] { 130, 10, 3 }, Last(130, 10));
            Assert.Equal(3, FightAwakeMode.Instance.m_CurFightSpiritInfo.lvl);
        }

        // The spellbook info fills the mode with its level, star, blessing and skills.
        [Fact]
        public void Spellbook_info_reaches_the_mode()
        {
            net.sent.Clear();
            Fresh<SpellbookControl>().AdvanceInfo();
            Assert.NotNull(Last(125, 1));
            Receive(125, 1, ms =>
            {
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 4);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 60);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 1002);
                proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 1001);
            });
            SpellbookAdvanceInfoMsg_125_1 info = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo;
            Assert.Equal(2, info.lvl);
            Assert.Equal(60u, info.bless);
            Assert.Equal(1001u, info.normalSkills[0].val);
        }

        // The loops' info fills the points; an upgrade replaces the point it names.
        [Fact]
        public void Magic_loop_info_and_an_upgrade_set_the_points()
        {
            net.sent.Clear();
            Fresh<MagicLoopMode>();
            Fresh<MagicLoopControl>().requestMagicLoopInfo();
            Assert.NotNull(Last(106, 1));
            Receive(106, 1, ms =>
            {
                proto_util.writeShort(ms, 1); proto_util.writeUShort(ms, 1);
                proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 3); proto_util.writeBool(ms, false);
            });
            Assert.Equal(3, Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 1).lvl);
            Receive(106, 2, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 1);
                proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 4); proto_util.writeBool(ms, false);
            });
            Assert.Equal(4, Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 1).lvl);
        }

        // The star souls come in the bag kind 20 and list for the board; putting one on names its place.
        [Fact]
        public void Star_souls_list_from_their_store_and_one_goes_on_a_place()
        {
            net.sent.Clear();
            Fresh<SoulStarMode>();
            Fresh<GoodsControl>();
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 20);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 951); proto_util.writeUInt(ms, 110001); proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 1);
                for (int i = 0; i < 3; i++) proto_util.writeUByte(ms, 0);
                for (int i = 0; i < 3; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 1); proto_util.writeBool(ms, false); proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUByte(ms, 1);
            });
            Assert.Equal(951u, Singleton<SoulStarMode>.Instance.getSoulListByPage(1)[0].id);
            Fresh<SoulStarControl>().requestPutOn(true, 1, 951);
            Assert.Equal(new byte[] { 14, 52, 1, 1, 0, 0, 3, 0xB7 }, Last(14, 52));
        }

        // At mount level 3, star 2 the advance page reads that star's values from the level's row.
        [Fact]
        public void Mount_rows_hold_a_value_for_each_star_the_info_names()
        {
            Fresh<MountAdvanceControl>();
            Receive(68, 1, ms =>
            {
                proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 2);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 60);
                for (int i = 0; i < 2; i++) proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            MountAdvanceMode mode = Singleton<MountAdvanceMode>.Instance;
            Assert.Equal(320u, mode.GetWingGrowAttrs(mode.m_CurMountInfo.lvl)[mode.m_CurMountInfo.star - 1][0].val);
        }

        // The hero's role entering the map names his guard in use, which the guard page reads; the
        // guard's info (63_1) fills the mode the page draws from.
        [Fact]
        public void The_heros_guard_comes_with_his_role_and_its_info_fills_the_mode()
        {
            com.game.module.map.MapControl.Instance.ToString();
            Fresh<com.game.module.GuardSprite.GuardSpriteControl>();
            com.game.vo.MeVo.instance.Id = 1001;
            com.game.vo.MeVo.instance.job = 1;
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PMapRole { id = 1001, name = "Tester", guard = 2 }.write(ms); });
            Assert.Equal(2, com.game.vo.MeVo.instance.guardVO.guardID);
            Receive(63, 1, ms =>
            {
                proto_util.writeUByte(ms, 2);
                for (int i = 0; i < 5; i++) proto_util.writeUInt(ms, i == 2 ? 40u : 0u);
                proto_util.writeShort(ms, 0);
            });
            com.game.module.GuardSprite.GuardSpriteMode mode = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance;
            Assert.Equal(2, mode.guardinfo.lvl);
            Assert.Equal(3, mode.GuardAdvancedIdList.Count);
        }

        private void ReceiveGoods(byte repos, params PGoods[] goods)
        {
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, repos);
                proto_util.writeShort(ms, (short)goods.Length);
                foreach (PGoods g in goods) g.write(ms);
            });
        }

        // The bag's piece is compared with the worn one of its place; the bag's equipment is what the
        // forge window lists and smelts (14_5), and a refusal leaves the window as it was.
        [Fact]
        public void Bag_equipment_finds_the_worn_piece_and_smelting_sends_the_chosen_pieces()
        {
            net.sent.Clear();
            Fresh<GoodsControl>();
            Fresh<GoodsMode>();
            Fresh<RoleMode>();
            ReceiveGoods(2, new PGoods { id = 821, goodsId = 20011, pos = 1, count = 1, durability = 100 });
            ReceiveGoods(6, new PGoods { id = 822, goodsId = 20011, pos = 1, count = 1, durability = 100 });
            Assert.Equal(821u, Singleton<RoleMode>.Instance.getEquipByPos(1, com.game.vo.MeVo.instance.EquipSet).id);
            Assert.Contains(Singleton<GoodsMode>.Instance.GetEquipListInBag(), g => g.id == 822);
            Com.Game.Module.Equip.Equip1Control control = Fresh<Com.Game.Module.Equip.Equip1Control>();
            control.EquipDestroy(new System.Collections.Generic.List<PKeyValue> { new PKeyValue { key = 822, val = 1 } });
            Assert.Equal(new byte[] { 14, 5, 0, 1, 0, 0, 3, 0x36, 0, 0, 0, 1 }, Last(14, 5));
            int updates = 0;
            Singleton<Com.Game.Module.Equip.Equip1Mode>.Instance.dataUpdated += (o, code) => updates++;
            Receive(14, 5, ms => { proto_util.writeUShort(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.Equal(0, updates);
        }

        // A piece's tip sends its repairing (5_30), unbinding (14_50) and, for the wings, putting on
        // (51_10); a done 51_10 refreshes the wings' equipment.
        [Fact]
        public void Piece_tips_send_repair_unbinding_and_wing_equipment()
        {
            net.sent.Clear();
            Fresh<GoodsControl>().FixEquipNew(841, 6, 1);
            Assert.Equal(new byte[] { 5, 30, 0, 0, 3, 0x49, 6, 1 }, Last(5, 30));
            Fresh<Assets.Scripts.com.game.module.Equip.SmeltUnbindControl>().Send_14_50(6, 841);
            Assert.Equal(new byte[] { 14, 50, 6, 0, 0, 3, 0x49 }, Last(14, 50));
            Fresh<Assets.Scripts.com.game.module.Alchemy.Wing.WingControl>().request10(831);
            Assert.Equal(new byte[] { 51, 10, 0, 0, 3, 0x3F }, Last(51, 10));
            int updates = 0;
            Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingNewMode>.Instance.dataUpdated += (o, code) => updates++;
            Receive(51, 10, ms => proto_util.writeUShort(ms, 2));
            Assert.Equal(0, updates);
            Receive(51, 10, ms => proto_util.writeUShort(ms, 0));
            Assert.NotEqual(0, updates);
        }

        // The constellation's worn pieces come as store 9, its extra places with 5_24; the places
        // open at the hero's level add up with the extra ones.
        [Fact]
        public void Constellation_pieces_and_extra_places_fill_the_mode()
        {
            Fresh<com.game.module.Constellation.ConstellationControl>();
            com.game.module.Constellation.ConstellationMode mode = Singleton<com.game.module.Constellation.ConstellationMode>.Instance;
            mode.equipList.Clear();
            com.game.vo.MeVo.instance.Level = 12;
            ReceiveGoods(9, new PGoods { id = 851, goodsId = 20012, pos = 1, count = 1 });
            ReceiveGoods(6, new PGoods { id = 822, goodsId = 20011, pos = 1, count = 1 });
            Receive(5, 24, ms => proto_util.writeUByte(ms, 1));
            Assert.Equal(new uint[] { 851 }, mode.equipList.ConvertAll(g => g.id));
            Assert.Equal(4, mode.getConstellationOpenCount());
        }

        // The constellation window with its first free place (Taurus, place 2) chosen, swiped to its second page: the
        // bag's Dragon Blade chosen goes to that place (5_20 put on, place 2), not to the centred page's.
        [Fact]
        public void Constellation_piece_goes_to_the_chosen_place_whatever_page_is_centred()
        {
            net.sent.Clear();
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Fresh<com.game.module.Constellation.ConstellationControl>();
            Singleton<com.game.module.Constellation.ConstellationMode>.Instance.equipList.Clear();
            com.game.vo.MeVo.instance.Level = 12;
            ReceiveGoods(9, new PGoods { id = 851, goodsId = 20012, pos = 1, count = 1, durability = 100, equip = new System.Collections.Generic.List<PEquip> { new PEquip() } });
            Receive(5, 24, ms => proto_util.writeUByte(ms, 0));
            com.game.module.Constellation.ConstellationView view = Fresh<com.game.module.Constellation.ConstellationView>();
            view.gameObject = (GameObject)UnityEngine.Object.Instantiate(new WWW(Path.Combine(Application.streamingAssetsPath, "UI/Constellation/ConstellationView.assetbundle")).assetBundle.mainAsset);
            view.OpenView();
            // The grid springs to its second page, as a swipe leaves it.
            UICenterOnChild pages = view.gameObject.transform.Find("svGrid/grid").GetComponent<UICenterOnChild>();
            pages.centeredObject = pages.transform.Find("1").gameObject;
            pages.onCenterFinish();
            // The bag's pick (SimpleBagView hands the chosen goods to the window).
            typeof(com.game.module.Constellation.ConstellationView).GetMethod("BagSelectCallBack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(view, new object[] { new PGoods { id = 822, goodsId = 20011, pos = 1, count = 1 } });
            Assert.Equal(new byte[] { 5, 20, 1, 0, 0, 3, 0x36, 2 }, Last(5, 20));
            view.CloseView();
        }

        // The owned mounts (66_1) hold the rebirth level the train page reads; a rebirth (66_10) raises
        // it, a refusal leaves it.
        [Fact]
        public void Mount_rebirth_raises_the_owned_mounts_rebirth_level()
        {
            net.sent.Clear();
            MountControl control = Fresh<MountControl>();
            PMount horse = new PMount { id = 301, mountId = 301, grade = 1, lvl = 10, star = 1 };
            horse.talent.Add(new PKeyValue { key = 1, val = 200 });
            Receive(66, 1, ms => { proto_util.writeShort(ms, 1); horse.write(ms); });
            control.Reborn(301);
            Assert.Equal(new byte[] { 66, 10, 0, 0, 1, 0x2D }, Last(66, 10));
            Receive(66, 10, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 301); proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.Equal(0, Singleton<MountMode>.Instance.getPMount(301).transLvl);
            Receive(66, 10, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 301); proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 250);
            });
            Assert.Equal(1, Singleton<MountMode>.Instance.getPMount(301).transLvl);
        }

        // A reborn mount's training has room while a talent is below its own cap (SysMount 301's first
        // rebirth row: 250, 120, 120, 180) and none once each talent stands at its cap.
        [Fact]
        public void A_reborn_mounts_training_room_compares_each_talent_with_its_own_cap()
        {
            Fresh<MountControl>();
            PMount horse = new PMount { id = 301, mountId = 301, grade = 1, lvl = 10, star = 1, transLvl = 1 };
            horse.talent.Add(new PKeyValue { key = 1, val = 250 });
            horse.talent.Add(new PKeyValue { key = 8, val = 120 });
            horse.talent.Add(new PKeyValue { key = 9, val = 120 });
            horse.talent.Add(new PKeyValue { key = 33, val = 180 });
            Receive(66, 1, ms => { proto_util.writeShort(ms, 1); horse.write(ms); });
            Assert.False(Singleton<MountMode>.Instance.chaeckTrainIsMax(301));
            horse.talent[3].val = 170;
            Receive(66, 1, ms => { proto_util.writeShort(ms, 1); horse.write(ms); });
            Assert.True(Singleton<MountMode>.Instance.chaeckTrainIsMax(301));
        }

        // A manual training's result (66_5) waits on the trained mount until saved (66_6); another mount's
        // evolve (66_7) in between checks every mount's red dot, and the save still clears the trained one's.
        [Fact]
        public void Saving_a_mounts_training_clears_its_pending_result_after_the_red_dots_are_checked()
        {
            Fresh<MountControl>();
            PMount horse = new PMount { id = 301, mountId = 301, grade = 1, lvl = 10, star = 1 };
            PMount wolf = new PMount { id = 302, mountId = 302, lvl = 10, star = 1 };
            Receive(66, 1, ms => { proto_util.writeShort(ms, 2); horse.write(ms); wolf.write(ms); });
            Receive(66, 5, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 301); proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 112); proto_util.writeShort(ms, 0);
            });
            Receive(66, 7, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 302); proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 0); });
            Receive(66, 6, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 301); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 212); });
            Assert.Empty(Singleton<MountMode>.Instance.MountList.Find(m => m.mountId == 301).talentTmp);
        }

        // The owned trumps (38_1) hold the rebirth level the train page reads; a rebirth (38_7) raises
        // it, a refusal leaves it.
        [Fact]
        public void Trump_rebirth_raises_the_owned_trumps_rebirth_level()
        {
            net.sent.Clear();
            Com.Game.Module.Trump.TrumpControl control = Fresh<Com.Game.Module.Trump.TrumpControl>();
            PTrump dragon = new PTrump { trumpId = 30001, star = 1, grade = 1, talentSkill = 9001 };
            dragon.train.Add(new PKeyValue { key = 1, val = 400 });
            Receive(38, 1, ms => { proto_util.writeBool(ms, false); proto_util.writeShort(ms, 1); dragon.write(ms); });
            control.Send_38_7(30001);
            Assert.Equal(new byte[] { 38, 7, 0, 0, 0x75, 0x31 }, Last(38, 7));
            Com.Game.Module.Trump.TrumpMode mode = Singleton<Com.Game.Module.Trump.TrumpMode>.Instance;
            Receive(38, 7, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 30001); proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.Equal(0, mode.GetTrumpByTrumpId(30001).pTrump.transLvl);
            Receive(38, 7, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 30001); proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 500);
            });
            Assert.Equal(1, mode.GetTrumpByTrumpId(30001).pTrump.transLvl);
        }

        // A trump shared to chat (38_21) comes back as a chat line of the sharer that names the trump.
        [Fact]
        public void Trump_shared_to_chat_shows_its_name_in_the_chat_line()
        {
            Fresh<Com.Game.Module.Trump.TrumpControl>();
            Receive(38, 21, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 7); proto_util.writeString(ms, "sharer");
                proto_util.writeULong(ms, 700); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 30); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 1);
                proto_util.writeUInt(ms, 30002); proto_util.writeUByte(ms, 1); proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0);
            });
            Com.Game.Module.Chat.ChatVo line = Singleton<Com.Game.Module.Chat.ChatMode>.Instance.recMsgList.FindLast(v => v.senderId == 7);
            Assert.Contains("Fire Fox", line.content);
        }

        // The trump exp window opened with no pill in the bag chooses none; holding a pill still opens
        // its tips.
        [Fact]
        public void Trump_exp_window_holding_a_pill_with_none_chosen_opens_its_tips()
        {
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Com.Game.Module.Trump.TrumpExpView view = Singleton<Com.Game.Module.Trump.TrumpExpView>.Instance;
            Assets.Scripts.com.game.module.Tips.GoodsTipsView tips = Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance;
            // Both windows are read beforehand, so they open in place.
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(view.url, null, null, true, false);
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(tips.url, null, null, true, false);
            Fresh<GoodsMode>();
            view.Show(0, Com.Game.Module.Trump.TrumpExpViewOpenType.BY_TRUMPID);
            // What the pill's hold button calls once the press has been held.
            Com.Game.Module.Trump.SimpleRepeatButton hold = view.transform.Find("window/GoodsScrollView/Grid/0").GetComponent<Com.Game.Module.Trump.SimpleRepeatButton>();
            hold.onRepeatPress(hold.gameObject);
            Assert.True(tips.IsOpened);
            tips.CloseView();
            view.CloseView();
        }

        // Linking an elf to a soul slot sends 110_16 and asks for the store again; a done reply tells
        // the views (the upgrade window closes on it), a refusal does not.
        [Fact]
        public void Elf_soul_link_sends_the_slot_and_elf_and_its_reply_tells_the_views()
        {
            net.sent.Clear();
            Com.Game.Module.Elf.ElfControl control = Fresh<Com.Game.Module.Elf.ElfControl>();
            control.Send_110_16(1, new System.Collections.Generic.List<PKeyValue> { new PKeyValue { key = 0, val = 2 } });
            Assert.Equal(new byte[] { 110, 16, 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2 }, Last(110, 16));
            Assert.NotNull(Last(110, 2));
            int updates = 0;
            Singleton<Com.Game.Module.Elf.ElfMode>.Instance.dataUpdated += (o, code) => updates++;
            Receive(110, 16, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.Equal(0, updates);
            Receive(110, 16, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.NotEqual(0, updates);
        }

        // The recycling shop's offers (5_13) fill the mode; buying one (5_14) sells it out, a refusal
        // leaves it.
        [Fact]
        public void Recycling_offers_fill_the_mode_and_a_buy_sells_one_out()
        {
            net.sent.Clear();
            Fresh<Assets.Scripts.com.game.module.RecycleShop.RecycleShopControl>();
            Assets.Scripts.com.game.module.RecycleShop.RecycleShopModle mode = Singleton<Assets.Scripts.com.game.module.RecycleShop.RecycleShopModle>.Instance;
            Receive(5, 13, ms =>
            {
                proto_util.writeUInt(ms, 50); proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 100003); proto_util.writeUShort(ms, 3);
                proto_util.writeUInt(ms, 100004); proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 1);
            });
            Assert.Equal(100004u, mode.listRecycleItem[0].rewardGoods);
            mode.Request5_14(1, 100003);
            Assert.Equal(new byte[] { 5, 14, 1, 0, 1, 0x86, 0xA3 }, Last(5, 14));
            Receive(5, 14, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1); });
            Assert.Equal(1, mode.listRecycleItem[0].count);
            Receive(5, 14, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); });
            Assert.Equal(0, mode.listRecycleItem[0].count);
        }

        // The guard copy's window asks its entries (8_33), which fill the mode it shows.
        [Fact]
        public void Guard_copy_entries_fill_the_mode()
        {
            net.sent.Clear();
            Fresh<Com.Game.Module.GuardShengZong.GuardControl>();
            Com.Game.Module.GuardShengZong.GuardMode mode = Singleton<Com.Game.Module.GuardShengZong.GuardMode>.Instance;
            mode.ApplyGuradInfo();
            Assert.Equal(new byte[] { 8, 33 }, Last(8, 33));
            Receive(8, 33, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 5); });
            Assert.Equal(1, mode.useTime);
            Assert.Equal(5, mode.maxTime);
        }

        // The guard copy's boss models: the window's model callback finds the monster's controller, the
        // first step of its controllers, which the display starts with its scripts (the model is read
        // beforehand, so it loads in place).
        [Fact]
        public void Guard_copy_boss_model_comes_with_its_controller()
        {
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets"));
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.monsterModeUrl("7102", 0), null, null, true, false);
            com.game.manager.AssetManager.Instance.LoadAsset<UnityEngine.Object>(com.game.utils.UrlUtils.monsterMappingUrl("7102", 7102, 0), null, null, true, false);
            com.game.vo.MonsterVo vo = new com.game.vo.MonsterVo { Type = 400, monsterId = 710001, Name = "monster", NoAi = true, CurHp = 100000 };
            com.u3d.bases.display.controler.BaseControler seen = null;
            vo.ModelLoadCallBack = dp => seen = dp.Controller;
            com.u3d.bases.display.BaseDisplay display = com.u3d.bases.display.character.MonsterDisplay.CreateMonster(vo);
            Assert.IsType<com.u3d.bases.display.controler.ActionControler>(seen);
            Assert.Same(display.GoBase, seen.gameObject);
            UnityEngine.Object.DestroyImmediate(display.GoBase); // the other controllers' frames stop there
        }
    }
}
