/*
 * Builds module 4 messages by hand and dispatches them through Main to put monsters and server
 * NPCs on the map and take them off. Receive frames a message and dispatches it at once. Frames
 * runs engine frames until a condition holds, for whatever is placed or made later. Enter writes
 * 4_7 as a count followed by each monster. The static constructor loads the tables and map data
 * once and makes MapControl so its handlers are registered. Tests share Main and AppMap, so each
 * takes off what it added.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.LiveMap
{
    /// <summary>
    /// What the server puts on the map (module 4) through Main's dispatch to MapControl and the managers it hands to,
    /// with the models of the data folder's placeholders.
    /// </summary>
    [Collection("Main")]
    public class LiveMapTests
    {
        static LiveMapTests()
        {
            // The data folder is four directories above the test binaries.
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            // ToString forces MapControl into being so that module 4 commands have a handler.
            Singleton<MapControl>.Instance.ToString();
        }

        static void Receive(byte module, byte command, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int) ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        // Frames on the real clock until done, at most three seconds.
        static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 3000)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        static void Enter(params PMapMon[] mons)
        {
            Receive(4, 7, ms =>
            {
                // The count is a signed 16 bits, followed by each monster as PMapMon writes
                // itself.
                proto_util.writeShort(ms, (short) mons.Length);
                foreach (PMapMon mon in mons) mon.write(ms);
            });
        }

        [Fact]
        public void MonstersOf4_7StandOnTheMapWithTheirRowsLevelAndHp()
        {
            // Each test swaps in a fresh SentPackets so that nothing the game sends carries over
            // from another test.
            AppNet.gameNet = new SentPackets();
            Enter(new PMapMon { id = 701, monid = 20003, lvl = 2, x = 24, y = 20, hp = 120, hpFull = 120 },
                new PMapMon { id = 702, monid = 20001, lvl = 3, x = 20, y = 23, hp = 250, hpFull = 300 });
            MonsterVo bat = AppMap.Instance.GetMonster("701").Monster;
            MonsterVo slime = AppMap.Instance.GetMonster("702").Monster;
            // Name and level come from the table rows of monid 20003 and 20001. The x is the tile
            // x of 24 times the fixed factor 0.62225395.
            Assert.Equal(new object[] { "Cave Bat", 2, 120UL, 120UL, 24 * 0.62225395f }, new object[] { bat.MonsterVO.name, bat.Level, bat.CurHp, bat.Hp, bat.X });
            Assert.Equal(new object[] { "Field Slime", 250UL, 300UL }, new object[] { slime.MonsterVO.name, slime.CurHp, slime.Hp });
            // The display must also be in monsterList, not only findable by its id.
            Assert.Contains(AppMap.Instance.GetMonster("702"), AppMap.Instance.monsterList);
            // 4_8 takes off both monsters, so later tests start without them.
            Receive(4, 8, ms => proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint> { 701, 702 }));
            Assert.Null(AppMap.Instance.GetMonster("701"));
        }

        [Fact]
        public void A4_12DeathRemovesTheMonsterAndDropsItsGoodsButNamesNoOtherOne()
        {
            AppNet.gameNet = new SentPackets();
            // The copy's tiles as this table file gives them (MapParser keeps a map's until the map changes).
            MeVo.instance.mapId = 0;
            // Reading MapId while the map id is 0 makes MapParser see a change, so the 20001 set
            // next is read from the table file rather than kept from before.
            MapParser.Instance.MapId.ToString();
            MeVo.instance.mapId = 20001;
            Enter(new PMapMon { id = 711, monid = 20001, lvl = 3, x = 20, y = 23, hp = 300, hpFull = 300 });
            MonsterDisplay slime = AppMap.Instance.GetMonster("711");
            // The wait comes before any 4_12 because the controller and its AiController are made
            // only on later frames.
            Frames(() => slime.Controller != null && slime.Controller.AiController != null);
            // This is the display count before any death; each dropped goods entry adds one
            // display to it.
            int shown = AppMap.Instance.ObjectList.Count;
            Action<uint> dead = id => Receive(4, 12, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, id);
                proto_util.writeUInt(ms, 20001);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 20);
                proto_util.writeUShort(ms, 23);
                PGoodsSimple.writeLoop(ms, new System.Collections.Generic.List<PGoodsSimple> { new PGoodsSimple { id = 900002, count = 50 } });
            });
            // 999 is on no map, so nothing may die and no goods may be shown.
            dead(999);
            Assert.Equal(shown, AppMap.Instance.ObjectList.Count);
            dead(711);
            // Death sets CurHp to 0 at once, while the display itself goes away only on later
            // frames.
            Assert.Equal(0UL, slime.Monster.CurHp);
            Assert.Equal(shown + 1, AppMap.Instance.ObjectList.Count);
            Frames(() => AppMap.Instance.GetMonster("711") == null);
            Assert.Null(AppMap.Instance.GetMonster("711"));
            // The dropped goods' display is named after the goods id and count, here 900002 and
            // 50.
            Assert.Contains(AppMap.Instance.ObjectList, display => display.GoBase != null && display.GoBase.name == "700-900002-50");
        }

        [Fact]
        public void A4_36ServerNpcStandsOnTheCurrentMapUntil4_37()
        {
            AppNet.gameNet = new SentPackets();
            // Server NPCs are placed only on the current map, so the map id must be set before
            // NpcMgr starts.
            MeVo.instance.mapId = 10001;
            Singleton<NpcMgr>.Instance.start();
            Receive(4, 36, ms => PMapNpc.writeLoop(ms, new System.Collections.Generic.List<PMapNpc> { new PMapNpc { id = 7, npcId = 100135, x = 21, y = 21, enterNum = 2 } }));
            Frames(() => AppMap.Instance.GetServerNpc("7") != null);
            ServerNpcDisplay npc = AppMap.Instance.GetServerNpc("7");
            // enterNumMax of 5 comes from the table row of npc 100135, not from the message.
            Assert.Equal(new object[] { 100135u, 2u, 5u }, new object[] { npc.GetMeVoByType<NpcVo>().NpcId, npc.GetMeVoByType<NpcVo>().currEnterNum, npc.GetMeVoByType<NpcVo>().enterNumMax });
            Receive(4, 37, ms => proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint> { 7 }));
            Assert.Null(AppMap.Instance.GetServerNpc("7"));
        }

        [Fact]
        public void A4_37TakesAQueuedServerNpcOffBeforeItIsPlaced()
        {
            AppNet.gameNet = new SentPackets();
            MeVo.instance.mapId = 10001;
            Singleton<NpcMgr>.Instance.start();
            Receive(4, 36, ms => PMapNpc.writeLoop(ms, new System.Collections.Generic.List<PMapNpc> { new PMapNpc { id = 8, npcId = 100135, x = 21, y = 21 }, new PMapNpc { id = 9, npcId = 100135, x = 23, y = 21 } }));
            // This is sent before any frame runs, so 8 is still queued when it is taken off.
            Receive(4, 37, ms => proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint> { 8 }));
            // The queue is placed oldest first, so 8 would stand before 9 does.
            Frames(() => AppMap.Instance.GetServerNpc("9") != null);
            Assert.NotNull(AppMap.Instance.GetServerNpc("9"));
            Assert.Null(AppMap.Instance.GetServerNpc("8"));
            // Clears what may still stand: 9, and the 8 that was never placed.
            Receive(4, 37, ms => proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint> { 8, 9 }));
        }
    }
}
