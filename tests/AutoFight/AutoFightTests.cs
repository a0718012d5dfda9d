using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Proto;
using Com.Game.Module.Trump;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.AutoFight
{
    /// <summary>
    /// The automatic play of a player's fighter (JianShiAiController) on the Slime Cave (20001, not synced) with the
    /// data folder's models and tables, and the pets' messages through Main's dispatch.
    /// </summary>
    [Collection("Main")]
    public class AutoFightTests
    {
        static AutoFightTests()
        {
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            Singleton<LingBaoGroupControl>.Instance.ToString();
            if (com.game.start.AppStart.MainCamera == null)
            {
                com.game.start.AppStart.MainCamera = new GameObject("camera").AddComponent<Camera>();
            }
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

        // Frames on the real clock until done, at most the given time; each frame is also told to watch.
        static void Frames(Func<bool> done, Action watch = null, int ms = 5000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms)
            {
                EngineLoop.Frame();
                if (watch != null) watch();
                Thread.Sleep(10);
            }
        }

        // A player (job 1, the Warrior: model 101, his job's Slash as his normal attack, reach 2.5) of a fight camp
        // at x, z, and Cave Bats (20003, monsters without AI) at the given places with their hp, on the Slime Cave;
        // the fighter's display ready, then the check; all taken off the map after.
        static void Play(float[][] bats, Action<PlayerDisplay, List<MonsterVo>> check, byte camp = 0)
        {
            SentPackets socket = new SentPackets();
            ISocket shippedNet = AppNet.gameNet;
            AppNet.gameNet = socket;
            uint shippedMap = MeVo.instance.mapId;
            MeVo.instance.mapId = 20001;
            // As entering the map does: its A* grid and its is_display.
            AutoRoad.intance.InitAStar();
            Singleton<com.game.module.map.MapMode>.Instance.isShowHead = 1;
            List<MonsterDisplay> monsters = new List<MonsterDisplay>();
            List<MonsterVo> vos = new List<MonsterVo>();
            PlayerVo fighterVo = new PlayerVo { Id = 7001, Name = "Fighter", job = 1, X = 12f, Y = 6f, fightCamp = camp };
            fighterVo.Hp = fighterVo.CurHp = 1000;
            PlayerDisplay fighter = DisplayCreater.CreatePlayer(fighterVo);
            try
            {
                foreach (float[] bat in bats)
                {
                    MonsterVo vo = new MonsterVo { Id = 951u + (uint) vos.Count, Type = 400, monsterId = 20003, X = bat[0], Y = bat[1] };
                    vo.Hp = 120;
                    vo.CurHp = (ulong) bat[2];
                    vos.Add(vo);
                    MonsterDisplay monster = MonsterDisplay.CreateMonster(vo);
                    AppMap.Instance.monsterList.Add(monster);
                    monsters.Add(monster);
                }
                Frames(() => fighter.Controller != null && fighter.Controller.AiController != null && monsters.TrueForAll(m => m.Controller != null));
                EngineLoop.Frame();
                AppNet.gameNet = socket;
                check(fighter, vos);
            }
            finally
            {
                foreach (MonsterDisplay m in monsters)
                {
                    AppMap.Instance.monsterList.Remove(m);
                    m.GoBase.SetActive(false);
                    UnityEngine.Object.Destroy(m.GoBase);
                }
                AppMap.Instance.playerList.Remove(fighter);
                UnityEngine.Object.Destroy(fighter.GoBase);
                MeVo.instance.mapId = shippedMap;
                AppNet.gameNet = shippedNet;
            }
        }

        static float Distance(PlayerDisplay fighter, float x, float z)
        {
            Vector3 at = fighter.GoBase.transform.position;
            return Vector2.Distance(new Vector2(at.x, at.z), new Vector2(x, z));
        }

        [Fact]
        public void ThePlayWalksToTheNearestLiveEnemyAndAttacksItInReach()
        {
            // A dead bat a unit away, a live one six units away and another nine units away.
            Play(new[] { new[] { 13f, 6f, 0f }, new[] { 12f, 12f, 120f }, new[] { 12f, 15f, 120f } }, (fighter, bats) =>
            {
                JianShiAiController ai = (JianShiAiController) fighter.Controller.AiController;
                bool walked = false;
                // Not playing: he stands.
                Frames(() => false, () => walked |= ((ActionControler) fighter.Controller).IsWalking, 1000);
                Assert.False(walked);
                ai.SetAi(true);
                Frames(() => bats[1].CurHp < 120, () => walked |= ((ActionControler) fighter.Controller).IsWalking);
                Assert.True(walked);
                Assert.True(bats[1].CurHp < 120);
                Assert.True(Distance(fighter, 12f, 12f) <= 2.5f);
                Assert.Equal(120ul, bats[2].CurHp);
                Assert.Equal(0ul, bats[0].CurHp);
            });
        }

        [Fact]
        public void ATaskMonsterComesFirstAndItsPlaceIsWalkedToWhenNoEnemyIsLeft()
        {
            // A Cave Bat beside him; the task names a Field Slime (20001), which is not on the map.
            Play(new[] { new[] { 13f, 6f, 120f } }, (fighter, bats) =>
            {
                JianShiAiController ai = (JianShiAiController) fighter.Controller.AiController;
                ai.SetTaskMonster(new TaskMonsterVo(31001, 20001, new Vector3(12f, 0f, 12f)));
                ai.SetHalfAi(true);
                // No slime: the nearest live enemy, the bat, is fought.
                Frames(() => bats[0].CurHp == 0);
                Assert.Equal(0ul, bats[0].CurHp);
                // None is left: he walks back to the task's place.
                Frames(() => Distance(fighter, 12f, 12f) < 1f);
                Assert.True(Distance(fighter, 12f, 12f) < 1f);
            });
            // The task's kind is fought before a nearer other kind (the bat a unit behind him, the slime five ahead).
            Play(new[] { new[] { 12f, 5f, 120f } }, (fighter, bats) =>
            {
                MonsterVo slime = new MonsterVo { Id = 961u, Type = 400, monsterId = 20001, X = 12f, Y = 11f };
                slime.Hp = slime.CurHp = 300;
                MonsterDisplay slimeDisplay = MonsterDisplay.CreateMonster(slime);
                AppMap.Instance.monsterList.Add(slimeDisplay);
                try
                {
                    Frames(() => slimeDisplay.Controller != null);
                    JianShiAiController ai = (JianShiAiController) fighter.Controller.AiController;
                    ai.SetTaskMonster(new TaskMonsterVo(31001, 20001, new Vector3(12f, 0f, 11f)));
                    ai.SetHalfAi(true);
                    Frames(() => slime.CurHp < 300);
                    Assert.True(slime.CurHp < 300);
                    Assert.Equal(120ul, bats[0].CurHp);
                }
                finally
                {
                    AppMap.Instance.monsterList.Remove(slimeDisplay);
                    UnityEngine.Object.Destroy(slimeDisplay.GoBase);
                }
            });
        }

        [Fact]
        public void ARobotOfAnotherFightCampWalksToAPlayerAndHitsHimAndHalfAutoWithNoEnemyDoesNothing()
        {
            Play(new float[0][], (fighter, bats) =>
            {
                JianShiAiController ai = (JianShiAiController) fighter.Controller.AiController;
                // No enemy on the map: half-auto does nothing.
                ai.SetHalfAi(true);
                bool walked = false;
                Frames(() => false, () => walked |= ((ActionControler) fighter.Controller).IsWalking, 1000);
                Assert.False(walked);
                ai.SetHalfAi(false);
                // A player of his camp is spared, one of another camp (as a duel's robot is put) is fought.
                PlayerVo friendVo = new PlayerVo { Id = 7002, Name = "Friend", job = 1, X = 12f, Y = 16f, fightCamp = 1 };
                PlayerVo rivalVo = new PlayerVo { Id = 7003, Name = "Rival", job = 1, X = 12f, Y = 19f, fightCamp = 0 };
                friendVo.Hp = friendVo.CurHp = rivalVo.Hp = rivalVo.CurHp = 1000;
                PlayerDisplay friend = DisplayCreater.CreatePlayer(friendVo);
                PlayerDisplay rival = DisplayCreater.CreatePlayer(rivalVo);
                try
                {
                    Frames(() => friend.Controller != null && rival.Controller != null);
                    ai.SetAi(true);
                    Frames(() => rivalVo.CurHp < 1000, () => walked |= ((ActionControler) fighter.Controller).IsWalking);
                    Assert.True(walked);
                    Assert.True(rivalVo.CurHp < 1000);
                    Assert.Equal(1000ul, friendVo.CurHp);
                }
                finally
                {
                    AppMap.Instance.playerList.Remove(friend);
                    AppMap.Instance.playerList.Remove(rival);
                    UnityEngine.Object.Destroy(friend.GoBase);
                    UnityEngine.Object.Destroy(rival.GoBase);
                }
            }, 1);
        }

        // PTrumpActive: the Little Dragon (30001), Bite, 500 hp (PBaseAttr: hp, full hp, mp, full mp, attack type, 96 values, fight point, 2 values).
        static void LittleDragon(MemoryStream ms)
        {
            proto_util.writeUInt(ms, 30001);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUByte(ms, 0);
            proto_util.writeULong(ms, 100);
            proto_util.writeShort(ms, 0);
            proto_util.writeShort(ms, 1);
            proto_util.writeUInt(ms, 9001);
            proto_util.writeULong(ms, 500);
            proto_util.writeULong(ms, 500);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUByte(ms, 1);
            for (int i = 0; i < 96; i++) proto_util.writeUInt(ms, 0);
            proto_util.writeULong(ms, 100);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
        }

        [Fact]
        public void TheActivePetsAreTheHerosWithTheirSkills()
        {
            // 38_9: code 0, one active trump.
            Receive(38, 9, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 1); LittleDragon(ms); });
            TrumpVo pet = Assert.Single(MeVo.instance.lingBaoList);
            Assert.Same(MeVo.instance, pet.MasterVo);
            Assert.Equal(30001ul, pet.Id);
            // Its learned list as its display's skills read it: its normal skill, its talent (none) last.
            GameObject go = new GameObject("pet");
            SkillController skills = go.AddComponent<SkillController>();
            skills.MeController = go.AddComponent<ActionControler>();
            skills.MeController.Me = new com.u3d.bases.display.BaseDisplay { Vo = pet, GoBase = go };
            skills.Init();
            Assert.Equal(new List<uint> { 9001, 0 }, skills.LearnedSkillList);
            UnityEngine.Object.Destroy(go);
            Receive(38, 9, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 0); });
            Assert.Empty(MeVo.instance.lingBaoList);
        }

        // 38_14: code, group type, its sets (none), the pets' kept hp (trump id, ten-thousandths).
        static void GroupHp(ushort code, byte type, uint trumpId, uint hp)
        {
            Receive(38, 14, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, type);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, trumpId);
                proto_util.writeUInt(ms, hp);
            });
        }

        [Fact]
        public void APetsHpIsKeptByGroupTypeAndAnErrorKeepsNothing()
        {
            LingBaoGroupMode mode = Singleton<LingBaoGroupMode>.Instance;
            GroupHp(0, (byte) TRUMP_GROUP_TYPE.FENG_YUN_BANG, 30002, 2500);
            Assert.Equal(2500u, mode.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, 30002));
            Assert.Equal(LingBaoGroupMode.FULL_HP, mode.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, 30001));
            Assert.Equal(LingBaoGroupMode.FULL_HP, mode.getPetHp(TRUMP_GROUP_TYPE.DianFengDuiJue, 30002));
            GroupHp(3801, (byte) TRUMP_GROUP_TYPE.DianFengDuiJue, 30002, 0);
            Assert.Equal(LingBaoGroupMode.FULL_HP, mode.getPetHp(TRUMP_GROUP_TYPE.DianFengDuiJue, 30002));
        }
    }
}
