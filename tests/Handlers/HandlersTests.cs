/*
 * Feeds hand-built server messages into the game's real dispatch and checks what lands in the
 * modes, managers and views. The static constructor loads the data folder once and brings each
 * control into being. Each test then builds a message with Receive, which Main dispatches at once,
 * so plain asserts can follow directly. For anything placed or drawn on later frames, Frames
 * drives the engine loop until it appears. Tests share Main, MeVo and the singletons, so a test
 * that puts something on the map takes it off again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Com.Game.Module.ZeroGift;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Handlers
{
    /// <summary>
    /// The server messages that waiting code reads (HANDLERS): each through Main's dispatch to the control that
    /// registers it, into the data its view reads, with the data folder's tables, text and placeholders.
    /// </summary>
    [Collection("Main")]
    public class HandlersTests
    {
        static HandlersTests()
        {
            // The data folder sits four directories above the test binaries, and every path below
            // is built from this one.
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // ToString only forces each singleton into existence, so that its control registers
            // the commands it handles before any test dispatches to it.
            Singleton<RoleControl>.Instance.ToString();
            Singleton<MapControl>.Instance.ToString();
            Singleton<TaskControl>.Instance.ToString();
            Singleton<ZeroGiftController>.Instance.ToString();
            Singleton<ExperienceControl>.Instance.ToString();
        }

        public HandlersTests()
        {
            // xUnit builds a new instance for every test, so each test starts with an empty
            // SentPackets as the game's socket.
            AppNet.gameNet = new SentPackets();
        }

        static void Receive(byte module, byte command, Action<MemoryStream> body)
        {
            // A message is the module byte, then the command byte, then the body as that command's
            // reader expects it; for example 42, 3 and then one u32.
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            // The NetData buffer is sized to the whole stream, and the bytes are copied in from
            // offset 0 before Main reads them.
            NetData data = new NetData((int) ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        // Frames on the real clock until done, at most three seconds.
        static void Frames(Func<bool> done)
        {
            // Reaching the time limit is not itself a failure; the assert after the call is what
            // fails a test that timed out.
            DateTime end = DateTime.UtcNow.AddSeconds(3);
            while (!done() && DateTime.UtcNow < end)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void TheWorldLevelAndTheDiamondsSpentReachTheModesTheirViewsRead()
        {
            // Level 45 is under the world level of 60 sent next. With WorldLvExpAddPercent at
            // 5000, the assert shows an amount of 100 becoming 150.
            MeVo.instance.Level = 45;
            Receive(3, 52, ms => { proto_util.writeUShort(ms, 60); proto_util.writeUInt(ms, 5000); });
            Assert.Equal(new uint[] { 60, 5000 }, new[] { RoleMode.Instance.WorldLv, RoleMode.Instance.WorldLvExpAddPercent });
            Assert.Equal(150u, RoleMode.Instance.GetWorldExpAdd(100));
            Receive(42, 3, ms => proto_util.writeUInt(ms, 1200));
            Assert.Equal(1200u, MeVo.instance.consumeDiam);
        }

        static PMapFairy Fairy(ulong owner, ushort x)
        {
            return new PMapFairy { roleId = owner, name = "Rival", fairyId = 2, x = x, y = 22, robbedTimes = 1, hp = 800, hpFull = 1000 };
        }

        [Fact]
        public void EscortFairiesComeFromTheFrameLoopWalkTheirPathAndLeave()
        {
            // Both fairies have owner 3402, and displays are looked up by owner id with type 702;
            // the asserted x of 24 shows the first entry is the one displayed.
            Receive(4, 43, ms => PMapFairy.writeLoop(ms, new List<PMapFairy> { Fairy(3402, 24), Fairy(3402, 10) }));
            Frames(() => AppMap.Instance.GetDisplay("3402", 702) != null);
            BaseDisplay fairy = AppMap.Instance.GetDisplay("3402", 702);
            ElfVo vo = fairy.GetMeVoByType<ElfVo>();
            Assert.Equal(new object[] { "Rival", 2u, 800UL, 1000UL, 24 * 0.62225395f }, new object[] { vo.Name, vo.ElfId, vo.CurHp, vo.Hp, vo.X });
            // The path move of 4_46 needs the display's controller, which is only made on a later
            // frame.
            Frames(() => fairy.Controller != null);
            float x = fairy.GoBase.transform.position.x;
            // 4_46 names the owner and then the points to walk; the test passes once x has grown
            // by more than 0.5 world units.
            Receive(4, 46, ms => { proto_util.writeULong(ms, 3402); PPath.writeLoop(ms, new List<PPath> { new PPath { x = 1700, y = 1400 } }); });
            Frames(() => fairy.GoBase.transform.position.x > x + 0.5f);
            Assert.True(fairy.GoBase.transform.position.x > x + 0.5f);
            // 9999 owns no fairy, and listing it next to 3402 must not stop the real one being
            // removed.
            Receive(4, 44, ms => proto_util.writeLoopULong(ms, new List<ulong> { 3402, 9999 }));
            Assert.Null(AppMap.Instance.GetDisplay("3402", 702));
            Assert.Null(Singleton<ElfMgr>.Instance.GetElfVo(3402));
        }

        [Fact]
        public void A4_38TellsTheServerNpcAndItsOpenViewHowManyEnteredButNamesNoOtherOne()
        {
            // The server NPC is placed only on the current map, so the map id is set before NpcMgr
            // starts.
            MeVo.instance.mapId = 10001;
            Singleton<NpcMgr>.Instance.start();
            Receive(4, 36, ms => PMapNpc.writeLoop(ms, new List<PMapNpc> { new PMapNpc { id = 3403, npcId = 100135, x = 21, y = 21, enterNum = 2 } }));
            Frames(() => AppMap.Instance.GetServerNpc("3403") != null);
            List<uint[]> told = new List<uint[]>();
            // Only updates with code 1213 are collected; their parameter is the npc id and its new
            // enter count.
            com.game.module.test.DataUpateHandlerWithParam listen = (sender, code, param) => { if (code == 1213) told.Add((uint[]) param); };
            Singleton<MapMode>.Instance.dataUpdatedWithParam += listen;
            // 3499 is no NPC on the map, so its 4_38 must change nothing and tell the view
            // nothing.
            Receive(4, 38, ms => { proto_util.writeUInt(ms, 3499); proto_util.writeUByte(ms, 5); });
            Receive(4, 38, ms => { proto_util.writeUInt(ms, 3403); proto_util.writeUByte(ms, 4); });
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= listen;
            Assert.Equal(4u, AppMap.Instance.GetServerNpc("3403").GetMeVoByType<NpcVo>().currEnterNum);
            Assert.Equal(new[] { new uint[] { 3403, 4 } }, told);
            // Takes the NPC off so that later tests on this shared map find none.
            Receive(4, 37, ms => proto_util.writeLoopUInt(ms, new List<uint> { 3403 }));
        }

        [Fact]
        public void A6_12SetsTheRingTasksTakenOrGivenUpRunsOfItsTypeAlone()
        {
            // 6_9 gives the starting counts for ring type 6: 2 accepted out of 10.
            Receive(6, 9, ms => PTaskCount.writeLoop(ms, new List<PTaskCount> { new PTaskCount { type = 6, accept = 2, total = 10 } }));
            // 6_12 carries a kind byte, a task type byte and a u16 count. Kind 1 sets accept to 3
            // and kind 2 sets giveup to 1.
            Receive(6, 12, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 6); proto_util.writeUShort(ms, 3); });
            Receive(6, 12, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 6); proto_util.writeUShort(ms, 1); });
            // Type 7 has no row from 6_9, and the last assert shows that 6_12 creates none for it.
            Receive(6, 12, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 7); proto_util.writeUShort(ms, 4); });
            // The total stays at the 10 that 6_9 gave, whatever 6_12 sends.
            PTaskCount ring = Singleton<TaskModel>.Instance.TaskLoopInfo.Find(i => i.type == 6);
            Assert.Equal(new[] { 3, 1, 10 }, new[] { (int) ring.accept, ring.giveup, ring.total });
            Assert.Null(Singleton<TaskModel>.Instance.TaskLoopInfo.Find(i => i.type == 7));
        }

        [Fact]
        public void TheRechargeGiftsGoodsShowInTheNewGoodsPopup()
        {
            // Each key-value pair is a goods id and its count, and the names shown come from the
            // data folder's tables.
            Receive(29, 110, ms => PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 100001, val = 5 }, new PKeyValue { key = 900003, val = 2000 } }));
            // The popup builds its grid on later frames, so the wait is for the second cell and
            // not just for the view.
            Frames(() => CommonNewItemsAlertView.Instance.gameObject != null && CommonNewItemsAlertView.Instance.FindChild("grid/2") != null);
            Assert.Equal("Health Potion", CommonNewItemsAlertView.Instance.FindInChild<UILabel>("grid/1/item_name_1").text);
            Assert.Equal("2000", CommonNewItemsAlertView.Instance.FindInChild<UILabel>("grid/2/num").text);
            // Closing the view leaves the shared popup free for other tests.
            CommonNewItemsAlertView.Instance.CloseView();
        }

        [Fact]
        public void TheSummonedBossesNextTimesReachTheExperienceMode()
        {
            // Boss type 1 fills the weapon boss time and boss type 2 fills the fashion boss time.
            Receive(47, 9, ms => PSummonNextTime.writeLoop(ms, new List<PSummonNextTime> { new PSummonNextTime { bossType = 1, hour = 20, min = 30 }, new PSummonNextTime { bossType = 2, hour = 21, min = 5 } }));
            // Minutes are padded to two digits, so hour 21 and min 5 read as 21:05.
            Assert.Equal("20:30开启", ExperienceMode.Instance.NextOpenTime_Weapon_BOSS);
            Assert.Equal("21:05开启", ExperienceMode.Instance.NextOpenTime_Fashion_BOSS);
        }
    }
}
