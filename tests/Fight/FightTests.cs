using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using Tests.World;
using Xunit;

namespace Tests.Fight
{
    /// <summary>The action table as ActionMgr plays it on the engine stand-in's animation, and the hit of SkillController.</summary>
    [Collection("Main")]
    public class FightTests
    {
        // The packets of one command among those the client sent (World's SentPackets keeps them).
        static List<byte[]> Of(SentPackets socket, int module, int sub)
        {
            return socket.sent.FindAll(p => p[0] == module && p[1] == sub);
        }

        // Counts the hits the attack's events ask for.
        public class Hits : MonoBehaviour
        {
            public readonly List<int> numbers = new List<int>();
            void CheckDamanage(int attNum) { numbers.Add(attNum); }
        }

        static string Here([CallerFilePath] string here = "") { return Path.GetDirectoryName(here); }

        static void Frames(Func<bool> until)
        {
            for (DateTime end = DateTime.UtcNow.AddSeconds(3); !until() && DateTime.UtcNow < end; )
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        [Fact]
        public void TheActionTableGivesEachModelItsStatesEventsAndChecks()
        {
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Here(), "actions.bytes")));
            GameObject model = new GameObject("10");
            ActionMgr actions = model.AddComponent<ActionMgr>();
            model.AddComponent<ActionEventController>();
            Hits hits = model.AddComponent<Hits>();
            Animation animation = model.AddComponent<Animation>();
            animation.clips = "idel:0.2:Loop,attack1:0.2";
            Assert.False(actions.InitAnimation("11"));
            Assert.True(actions.InitAnimation("10"));
            AnimationEvent[] events = animation.GetClip("attack1").events;
            Assert.Equal(new[] { "CheckDamanage", "CheckStateString" }, Array.ConvertAll(events, e => e.functionName));
            Assert.Equal(0.1f, events[0].time, 3);
            Assert.Equal(2, events[0].intParameter);
            Assert.Equal("Equals,0,idel", events[1].stringParameter);

            // The requested state goes through idle's check to the attack, whose events fire as it plays.
            Frames(() => model.GetComponent<ActionMgr>() == null || Time.frameCount > 0 && actions.CurClipName == "idel");
            EngineLoop.Frame();
            Assert.True(actions.SetState(ActionState.ATTACK1));
            Assert.Equal(ActionState.ATTACK1, actions.State);
            Frames(() => hits.numbers.Count > 0);
            Assert.Equal(new[] { 2 }, hits.numbers);
            // At its end the attack stays while the attack is still asked for, and goes back to idle once it is not.
            Frames(() => !animation.IsPlaying("attack1"));
            Assert.Equal("attack1", actions.CurClipName);
            actions.SetState(ActionState.IDLE);
            animation.Play("attack1");
            Frames(() => actions.CurClipName == "idel");
            Assert.Equal(ActionState.IDLE, actions.State);
            UnityEngine.Object.Destroy(model);
        }

        // The shipped tables, map file and action table, and the camera the displays face.
        static void LoadShippedData()
        {
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(Here(), "../../data/StreamingAssets"));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            if (com.game.start.AppStart.MainCamera == null)
            {
                com.game.start.AppStart.MainCamera = new GameObject("camera").AddComponent<Camera>();
            }
        }

        // The hero (attack 100, normal attack 1001: 100% of it + 50, three units ahead) and two Field Slimes (model 6001 with
        // its role of the data's action table) made as the map makes them, one a unit ahead of him and one ten units ahead;
        // then the hero's normal attack and its hit.
        static void Fight(ulong nearHp, Action<SentPackets, MonsterVo, MonsterVo, SkillController> check)
        {
            LoadShippedData();
            SentPackets socket = new SentPackets();
            ISocket shippedNet = AppNet.gameNet;
            AppNet.gameNet = socket;
            uint shippedMap = MeVo.instance.mapId;
            // Starting Town: a map the server keeps in step.
            MeVo.instance.mapId = 10001;
            List<MonsterDisplay> monsters = new List<MonsterDisplay>();
            GameObject heroGo = new GameObject("hero");
            try
            {
                MeVo.instance.SetSkillList(new List<uint> { 1001 });
                MeVo.instance.AttPMin = MeVo.instance.AttPMax = MeVo.instance.AttMMin = MeVo.instance.AttMMax = 100;
                ActionControler hero = heroGo.AddComponent<ActionControler>();
                hero.Me = new BaseDisplay { Vo = MeVo.instance, GoBase = heroGo };
                SkillController skills = hero.SkillController = heroGo.AddComponent<SkillController>();
                skills.MeController = hero;
                skills.Init();
                MonsterVo[] vos = new MonsterVo[2];
                for (int i = 0; i < 2; i++)
                {
                    vos[i] = new MonsterVo { Id = 901u + (uint)i, Type = 400, MonsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>(20001), X = 0f, Y = i == 0 ? 1f : 10f };
                    vos[i].Hp = 1000;
                    vos[i].CurHp = i == 0 ? nearHp : 1000;
                    MonsterDisplay monster = MonsterDisplay.CreateMonster(vos[i]);
                    AppMap.Instance.monsterList.Add(monster);
                    monsters.Add(monster);
                }
                Frames(() => monsters.TrueForAll(m => m.Controller != null && m.Controller.AiController != null));
                EngineLoop.Frame();
                // A Main that starts in these frames makes its own socket.
                AppNet.gameNet = socket;
                Assert.Equal(1001, skills.RequestUseSkill(0));
                Assert.Single(Of(socket, 13, 11));
                skills.CheckDamage(1);
                check(socket, vos[0], vos[1], skills);
            }
            finally
            {
                foreach (MonsterDisplay m in monsters)
                {
                    AppMap.Instance.monsterList.Remove(m);
                    m.GoBase.SetActive(false);
                    UnityEngine.Object.Destroy(m.GoBase);
                }
                UnityEngine.Object.Destroy(heroGo);
                MeVo.instance.mapId = shippedMap;
                AppNet.gameNet = shippedNet;
            }
        }

        // A job 3 hero as the map makes him (his model 103 and its action role, MapControl's CreateMe) with Quick Shot and
        // Multi Shot, attack 100, and a Field Slime a unit ahead of him on Starting Town: Multi Shot's action (skill1) plays
        // and its event hits the slime for 150% of the attack plus 100.
        [Fact]
        public void AJob3HerosSkillHitsAMonsterThroughTheActionTable()
        {
            LoadShippedData();
            SentPackets socket = new SentPackets();
            ISocket shippedNet = AppNet.gameNet;
            AppNet.gameNet = socket;
            uint shippedMap = MeVo.instance.mapId;
            byte shippedJob = MeVo.instance.job;
            MeDisplay shippedMe = AppMap.Instance.me;
            MeVo.instance.mapId = 10001;
            // As the scene entry sets it from Starting Town's row (is_display 1).
            com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.isShowHead = 1;
            MonsterVo slime = new MonsterVo { Id = 903, Type = 400, MonsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>(20001), X = 0f, Y = 1f };
            slime.Hp = slime.CurHp = 1000;
            MonsterDisplay monster = MonsterDisplay.CreateMonster(slime);
            AppMap.Instance.monsterList.Add(monster);
            try
            {
                MeVo.instance.job = 3;
                MeVo.instance.X = MeVo.instance.Y = 0f;
                MeVo.instance.Hp = MeVo.instance.CurHp = 1000;
                MeVo.instance.SetSkillList(new List<uint> { 3001, 3002 });
                MeVo.instance.AttPMin = MeVo.instance.AttPMax = MeVo.instance.AttMMin = MeVo.instance.AttMMax = 100;
                AppMap.Instance.me = null;
                DisplayCreater.InitMeVoChange(MeVo.instance);
                DisplayCreater.CreateMe(MeVo.instance);
                MeDisplay me = AppMap.Instance.me;
                Frames(() => me.GoCloth != null && me.Controller.SkillController != null && monster.Controller != null && monster.Controller.AiController != null);
                Assert.Equal("103", me.GoCloth.name.Replace("(Clone)", ""));
                EngineLoop.Frame();
                AppNet.gameNet = socket;
                Assert.Equal(3002, me.Controller.SkillController.RequestUseSkill(4));
                // 13_11: the skill used, 3002 (after the hero's id and the kind 1).
                byte[] use = Assert.Single(Of(socket, 13, 11));
                Assert.Equal(new byte[] { 0, 0, 0x0B, 0xBA }, use[15..19]);
                Frames(() => slime.CurHp < 1000);
                Assert.Equal(750ul, slime.CurHp);
                // Starting Town syncs: the hit goes to the server (13_12).
                Assert.Single(Of(socket, 13, 12));
            }
            finally
            {
                AppMap.Instance.monsterList.Remove(monster);
                monster.GoBase.SetActive(false);
                UnityEngine.Object.Destroy(monster.GoBase);
                if (AppMap.Instance.me != shippedMe)
                {
                    GameObject hero = AppMap.Instance.me.GoBase;
                    AppMap.Instance.remove(AppMap.Instance.me, true);
                    hero.SetActive(false);
                    UnityEngine.Object.Destroy(hero);
                    AppMap.Instance.me = shippedMe;
                }
                MeVo.instance.job = shippedJob;
                MeVo.instance.mapId = shippedMap;
                AppNet.gameNet = shippedNet;
            }
        }

        // A Field Slime whose AI rolls its skills by weight (ai 2: 9001 at 30, 9002 at 70) keeps those weights when its AI
        // is turned off and on again: Start runs again from OnEnable.
        [Fact]
        public void AProbabilityMonstersSkillWeightsStayAsTheyWereWhenItsAiIsEnabledAgain()
        {
            LoadShippedData();
            uint shippedMap = MeVo.instance.mapId;
            MeVo.instance.mapId = 10001;
            SysMonsterVo row = (SysMonsterVo)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(BaseDataMgr.instance.GetDataById<SysMonsterVo>(20001), null);
            row.ai = (int)MonsterAiController.MonsterAi.AI_PROBABILITY;
            row.skill_ids = "[[9001,30],[9002,70]]";
            MonsterVo slime = new MonsterVo { Id = 904, Type = 400, MonsterVO = row, X = 0f, Y = 1f };
            slime.Hp = slime.CurHp = 1000;
            MonsterDisplay monster = MonsterDisplay.CreateMonster(slime);
            AppMap.Instance.monsterList.Add(monster);
            try
            {
                FieldInfo weights = typeof(MonsterAiController).GetField("_probability", BindingFlags.NonPublic | BindingFlags.Instance);
                Frames(() => monster.Controller != null && monster.Controller.AiController != null && weights.GetValue(monster.Controller.AiController) != null);
                MonsterAiController ai = (MonsterAiController)monster.Controller.AiController;
                Assert.Equal(new[] { 30, 100 }, (int[])weights.GetValue(ai));
                ai.enabled = false;
                ai.enabled = true;
                Assert.Equal(new[] { 30, 100 }, (int[])weights.GetValue(ai));
            }
            finally
            {
                AppMap.Instance.monsterList.Remove(monster);
                monster.GoBase.SetActive(false);
                UnityEngine.Object.Destroy(monster.GoBase);
                MeVo.instance.mapId = shippedMap;
            }
        }

        // Field Slimes made as the map makes them in copy 20001 (not synced), each from its own copy of the row that change
        // sets, at the given world x and z; check runs once their AI has started.
        static void Slimes(Action<SysMonsterVo, int> change, Vector2[] at, Action<MonsterDisplay[], MonsterAiController[]> check)
        {
            LoadShippedData();
            uint shippedMap = MeVo.instance.mapId;
            MeVo.instance.mapId = 20001;
            MonsterDisplay[] monsters = new MonsterDisplay[at.Length];
            try
            {
                for (int i = 0; i < at.Length; i++)
                {
                    SysMonsterVo row = (SysMonsterVo)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(BaseDataMgr.instance.GetDataById<SysMonsterVo>(20001), null);
                    change(row, i);
                    MonsterVo vo = new MonsterVo { Id = 905u + (uint)i, Type = 400, MonsterVO = row, X = at[i].x, Y = at[i].y };
                    vo.Hp = vo.CurHp = 1000;
                    monsters[i] = MonsterDisplay.CreateMonster(vo);
                    AppMap.Instance.monsterList.Add(monsters[i]);
                }
                Frames(() => Array.TrueForAll(monsters, m => m.Controller != null && m.Controller.AiController != null));
                EngineLoop.Frame();
                check(monsters, Array.ConvertAll(monsters, m => (MonsterAiController)m.Controller.AiController));
            }
            finally
            {
                foreach (MonsterDisplay m in monsters)
                {
                    if (m == null) continue;
                    AppMap.Instance.monsterList.Remove(m);
                    m.GoBase.SetActive(false);
                    UnityEngine.Object.Destroy(m.GoBase);
                }
                MeVo.instance.mapId = shippedMap;
            }
        }

        // A slime taken off (as MonsterMgr's cache does) during its one-second turn before a skill, and put back: the turn's
        // wait ended with it, and its AI runs again instead of waiting on it for ever.
        [Fact]
        public void AMonsterDisabledDuringItsTurnBeforeASkillRunsItsAiWhenEnabledAgain()
        {
            Slimes((row, i) => { }, new Vector2[1], (monsters, ais) =>
            {
                MethodInfo turn = typeof(MonsterAiController).GetMethod("TurningArroundRequestUseSkill", BindingFlags.NonPublic | BindingFlags.Instance);
                ais[0]._isTurningArround = true;
                ais[0].StartCoroutine((IEnumerator)turn.Invoke(ais[0], new object[] { monsters[0].Controller.SkillController, 0 }));
                monsters[0].GoBase.SetActive(false);
                EngineLoop.Frame();
                monsters[0].GoBase.SetActive(true);
                Assert.False(ais[0]._isTurningArround);
            });
        }

        // A slime's hurt drop group of no hp fraction ([[0,100012,1,10000]]): the hp it loses rolls nothing, and the check ends.
        [Fact]
        public void AHurtDropGroupOfNoHpFractionRollsNothing()
        {
            Slimes((row, i) => row.goods_normal = "[[0,100012,1,10000]]", new Vector2[1], (monsters, ais) =>
            {
                monsters[0].GetMeVoByType<MonsterVo>().CurHp = 900;
                Assert.True(Task.Run(ais[0].CheckHurtDrop).Wait(3000));
                Assert.Empty(ais[0].GetDropItems());
            });
        }

        // Two patrolling slimes (type 9), each at the centre of its own circle (boom "x,z,radius" in tiles): each walks its own.
        [Fact]
        public void EachPatrollingMonsterWalksItsOwnCircle()
        {
            string[] booms = { "10,10,5", "40,40,5" };
            const float tile = Assets.Scripts.com.game.utils.Tile.TileConstant.TILE_SIZE;
            Vector2[] centres = { new Vector2(10 * tile, 10 * tile), new Vector2(40 * tile, 40 * tile) };
            Slimes((row, i) => { row.type = 9; row.boom = booms[i]; }, centres, (monsters, ais) =>
            {
                BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                FieldInfo circle = typeof(MonsterAiController).GetField("listCirclePos", any);
                FieldInfo index = typeof(MonsterAiController).GetField("index", any);
                Frames(() => Array.TrueForAll(ais, ai => (int)index.GetValue(ai) != int.MaxValue));
                for (int i = 0; i < 2; i++)
                {
                    Vector3 next = ((List<Vector3>)circle.GetValue(ais[i]))[(int)index.GetValue(ais[i])];
                    Assert.InRange(Vector2.Distance(new Vector2(next.x, next.z), centres[i]), 5 * tile - 0.01f, 5 * tile + 0.01f);
                }
            });
        }

        [Fact]
        public void TheHitTakesItsDamageOffTheMonsterInItsCoverAndReportsIt()
        {
            Fight(1000, (socket, near, far, skills) =>
            {
                Assert.Equal(850ul, near.CurHp);
                Assert.Equal(1000ul, far.CurHp);
                // 13_12: one PHurt, on monster (type 1) 901, 150 hp.
                byte[] hits = Assert.Single(Of(socket, 13, 12));
                Assert.Equal(new byte[] { 0, 1, 0, 0, 0, 0, 0, 0, 3, 0x85, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 150 }, hits[2..25]);
                Assert.Empty(Of(socket, 4, 12));
            });
        }

        [Fact]
        public void AMonsterAtNoHpDiesAndTheServerIsTold()
        {
            Fight(100, (socket, near, far, skills) =>
            {
                Assert.Equal(0ul, near.CurHp);
                Frames(() => Of(socket, 4, 12).Count > 0);
                // 4_12: monster 901 died (kind 1).
                byte[] death = Assert.Single(Of(socket, 4, 12));
                Assert.Equal(new byte[] { 0, 0, 3, 0x85, 1 }, death[2..7]);
                Assert.Equal(1000ul, far.CurHp);
            });
        }

        [Fact]
        public void AMonsterTakenOffTheMapIsNoLongerTheHerosTarget()
        {
            Fight(1000, (socket, near, far, skills) =>
            {
                MonsterDisplay locked = AppMap.Instance.monsterList.Find(m => m.GetVo() == near);
                Assert.Same(locked, Assert.Single(skills.GetEnemyDisplay(null, true)));
                // The monster leaves the map as 4_8 takes it off (AppMap.remove: into MonsterMgr's cache) while the hero's skill is locked on it.
                AppMap.Instance.remove(locked);
                Assert.DoesNotContain(locked, skills.GetEnemyDisplay(null, true));
            });
        }
    }
}
