using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using com.net;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.FightMaps
{
    /// <summary>
    /// The fight HUD (BattleView) that the scene entry opens on a fight map, and the target the hero's hit writes into
    /// BattleMode, through Main's dispatch with the data folder's tables, map file and placeholders.
    /// </summary>
    [Collection("Main")]
    public class FightMapsTests : IDisposable
    {
        static readonly SentPackets net = new SentPackets();
        static readonly System.Reflection.FieldInfo DebugField = typeof(com.game.start.AppStart).GetField("debug", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        readonly object shippedDebug = DebugField.GetValue(null);

        static FightMapsTests()
        {
            string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data"));
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            Resources.folder = Path.Combine(data, "Resources");
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = net;
            Singleton<MapControl>.Instance.ToString();
            Singleton<Com.Game.Module.Role.RoleControl>.Instance.ToString();
            Singleton<Com.Game.Module.Role.SkillControl>.Instance.ToString();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            Singleton<Com.Game.Module.Activity.ActivityControl>.Instance.ToString();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
        }

        // The code's debug path, as the player's --debug 0 gives it, and the player's role (3_1), in the world already
        // (what the first scene starts, AppFacde.InitAfterIntoScene, is the world's tests').
        public FightMapsTests()
        {
            DebugField.SetValue(null, 0);
            Singleton<MapMode>.Instance.IsFirstInToScene = false;
            AppNet.gameNet = net;
            Receive(3, 1, ms => new PRoleAttr { id = 1001, name = "Tester", level = 12, job = 1, attr = new PBaseAttr { hpCur = 1000, hpFull = 1000 } }.write(ms));
            // What the HUD reads as it opens, as the world's script sends it before the first map: no login activity
            // (29_43), the login days (29_0), the tasks (6_1), no team (50_3: an earlier test may have left one).
            Receive(29, 43, ms => Fields(ms, (short) 0));
            Receive(29, 0, ms => Fields(ms, (byte) 3, (short) 1, (byte) 1));
            Receive(6, 1, ms => Fields(ms, (ushort) 0, 10002u, (short) 1, 10001u, (byte) 1, (byte) 0, 0u, (short) 0, (short) 0, (short) 0));
            Receive(50, 3, ms => Fields(ms, (byte) 0));
        }

        // A message's fields as the server writes them (a short: a list's count).
        static void Fields(MemoryStream ms, params object[] fields)
        {
            foreach (object field in fields)
            {
                if (field is byte b) proto_util.writeUByte(ms, b);
                else if (field is uint u) proto_util.writeUInt(ms, u);
                else if (field is ushort us) proto_util.writeUShort(ms, us);
                else proto_util.writeShort(ms, (short) field);
            }
        }

        // The HUD the scene entries opened goes, as the next tests find none open.
        public void Dispose()
        {
            ViewManager.CloseAllView(true);
            DebugField.SetValue(null, shippedDebug);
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

        // Frames on the real clock until done, at most five seconds.
        static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        static bool BattleViewShown
        {
            get { return Singleton<BattleView>.Instance.IsOpened && Singleton<BattleView>.Instance.gameObject != null && Singleton<BattleView>.Instance.gameObject.activeSelf; }
        }

        // The server's 4_1 to mapId, then the scene's load until the client tells the server (4_3) and the hero (4_4)
        // stands on it.
        static void Enter(uint mapId)
        {
            AppNet.gameNet = net;
            net.sent.Clear();
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, mapId); proto_util.writeString(ms, "map"); });
            Frames(() => net.sent.Exists(p => p[0] == 4 && p[1] == 3));
            Assert.Contains(net.sent, p => p[0] == 4 && p[1] == 3);
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PMapRole { id = MeVo.instance.Id, name = "Tester", level = 12, job = 1, x = 20, y = 20, hp = 1000, hpFull = 1000 }.write(ms); });
            Frames(() => AppMap.Instance.me != null && AppMap.Instance.me.Controller != null);
        }

        [Fact]
        public void TheFightMapsOpenTheFightHudAndTheTownClosesIt()
        {
            Enter(20001);
            Frames(() => BattleViewShown);
            Assert.True(BattleViewShown);
            // The main copy's own part of the HUD.
            Assert.True(Singleton<BattleView>.Instance.FindChild("MainCopy").activeSelf);
            Enter(40001);
            Assert.True(BattleViewShown);
            Assert.True(Singleton<Com.Game.Module.Boss.BossTipsView>.Instance.IsOpened);
            Enter(10001);
            Assert.False(Singleton<BattleView>.Instance.IsOpened);
            Assert.False(Singleton<BattleView>.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void DecliningToLeaveTheWorldBossResumesTheCopyThatTheExitPaused()
        {
            Enter(40001);
            Frames(() => BattleViewShown);
            Singleton<Com.Game.Module.Copy.AwardControl>.Instance.CanInterrupt = true;   // an earlier copy's award may hold it
            Button exit = Singleton<MainTopRightView>.Instance.btnExit;
            exit.onClick(exit.gameObject);
            Assert.Contains(net.sent, p => p[0] == 8 && p[1] == 6);
            Frames(() => ConfirmMgr.Instance.CurrentConfirmView != null && ConfirmMgr.Instance.CurrentConfirmView.labTips != null && ConfirmMgr.Instance.CurrentConfirmView.labTips.text == LanguageManager.GetWord("BossTipsView_200"));
            Button cancel = NGUITools.FindInChild<Button>(ConfirmMgr.Instance.CurrentConfirmView.gameObject, "tanchuang1/btn_quxiao");
            cancel.onClick(cancel.gameObject);
            Assert.Contains(net.sent, p => p[0] == 8 && p[1] == 7);
            Enter(10001);
        }

        [Fact]
        public void AGuideScriptRestartedWhileAButtonStepWaitsGoesOnFromItsFirstStep()
        {
            EngineLoop.Frame();   // Main's start, where no test ran it yet, puts its own view tree in place
            Button first = new GameObject("guideFirst").AddComponent<Button>();
            Button second = new GameObject("guideSecond").AddComponent<Button>();
            first.transform.SetParent(com.game.module.ViewTree.go.transform, false);
            second.transform.SetParent(com.game.module.ViewTree.go.transform, false);
            // Its second step waits 0.3 s before it points at its button.
            var script = new com.game.module.Guide.GuideScriptEntry();
            script.ParseNode((XMLNode) XMLParser.Parse("<guide><script name=\"1\"><action type=\"BTN\" path=\"guideFirst\"/>"
                + "<action type=\"BTN\" path=\"guideSecond\" delay=\"300\"/></script></guide>").GetNodeList("guide>0>script")[0]);
            com.game.module.Guide.GuideScriptManager guides = com.game.module.Guide.GuideScriptManager.Instance;
            script.Run();
            Frames(() => guides.CurrentGuideButton == first);
            UICamera.Notify(first.gameObject, "OnClick", null);
            // Restarted while the second step waits: it points at its first step's button, and only that moves it on.
            script.Stop();
            script.Run();
            float waited = Time.time + 0.6f;
            Frames(() => Time.time >= waited);
            Assert.Same(first, guides.CurrentGuideButton);
            UICamera.Notify(first.gameObject, "OnClick", null);
            Frames(() => guides.CurrentGuideButton == second);
            Assert.Same(second, guides.CurrentGuideButton);
            script.Stop();
            UnityEngine.Object.Destroy(first.gameObject);
            UnityEngine.Object.Destroy(second.gameObject);
        }

        [Fact]
        public void AtLevelFourTheSkillButtonsCheckStartsTheAutoFightGuideAfterItsWait()
        {
            com.game.module.Guide.GuideScriptManager guides = com.game.module.Guide.GuideScriptManager.Instance;
            guides.SetGuideFlag(com.game.module.Guide.GuideType.GuideAutoFight, false);
            MeVo.instance.Level = 4;
            // The fight HUD's skill buttons check each frame; the guide starts on the first check 3 s after the first.
            Frames(() =>
            {
                Singleton<com.game.module.Guide.GuideSkillOpen>.Instance.CheckShowGuide();
                return guides.GetGuideFlag(com.game.module.Guide.GuideType.GuideAutoFight);
            });
            Assert.True(guides.GetGuideFlag(com.game.module.Guide.GuideType.GuideAutoFight));
        }

        // The hero's normal attack (13_4: Slash) on the monster of monId beside him.
        static MonsterVo Hit(uint monId, ulong hp, ulong hpFull)
        {
            Receive(13, 4, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1001); proto_util.writeUInt(ms, 0); });
            Receive(4, 7, ms =>
            {
                proto_util.writeShort(ms, 1);
                new PMapMon { id = 811, monid = monId, lvl = 9, x = 21, y = 21, hp = hp, hpFull = hpFull }.write(ms);
            });
            MonsterVo monster = Singleton<MonsterMgr>.Instance.GetMonster("811");
            // Its model in, its controllers added one a frame; the last step links its vo to them.
            Frames(() => monster.Controller != null);
            Attack();
            return monster;
        }

        // Once his attack is ready and he stands idle, the hero attacks and it hits.
        static void Attack()
        {
            com.u3d.bases.controller.SkillController skills = AppMap.Instance.me.Controller.SkillController;
            ActionMgr actions = AppMap.Instance.me.Controller.ACTControler;
            Frames(() => skills.IsSkillCdReady(0) && actions != null && actions.State == ActionState.IDLE);
            Assert.Equal(1001, skills.RequestUseSkill(0));
            skills.CheckDamage(1);
        }

        [Fact]
        public void TheHerosHitMakesTheMonsterTheTargetAndABossShowsItsBars()
        {
            BattleMode battle = Singleton<BattleMode>.Instance;
            List<int> codes = new List<int>();
            DataUpateHandler told = (sender, code) => codes.Add(code);
            battle.dataUpdated += told;
            try
            {
                // An elite in the copy: its portrait (the map's row displays it) with its name, level and hp.
                Enter(20001);
                MonsterVo chief = Hit(40012, 600, 600);
                Assert.True(chief.CurHp < 600);
                Assert.Same(chief, battle.curMonster);
                Assert.Equal(new object[] { 2, "Slime Chief", 9, chief.CurHp + "/600", 1, chief.CurHp / 600f }, new object[] { battle.MonsterType, battle.MonsterName, battle.MonsterLvl, battle.HpString, battle.LeftCount, battle.CurrentHpRate });
                Assert.Contains(2, codes);
                MainTopLeftView head = Singleton<MainTopLeftView>.Instance;
                Assert.True(head.btn_othershead.gameObject.activeSelf);
                Assert.Equal("Slime Chief", head.FindInChild<UILabel>("btn_Otherhead/nameBg/name").text);
                // Its shield (4_51) is the target's; another monster's changes nothing.
                Receive(4, 51, ms => { proto_util.writeShort(ms, 2); new PMonShield { id = 811, shield = 40, shieldFull = 100 }.write(ms); new PMonShield { id = 999, shield = 5, shieldFull = 5 }.write(ms); });
                Assert.Equal(new[] { 40, 100 }, new[] { battle.CurShielDef, battle.MaxShielDef });
                Assert.Contains(7, codes);

                // The world boss on its map: four bars of 500, the hit takes it into the fourth; its bar shows, no portrait.
                Enter(40001);
                MonsterVo boss = Hit(40011, 1600, 2000);
                Assert.Equal(new object[] { 3, 4, (boss.CurHp - 1500) / 500f, 0.2f }, new object[] { battle.MonsterType, battle.LeftCount, battle.CurrentHpRate, battle.PreviousHpRate });
                GameObject bar = Singleton<BattleView>.Instance.FindChild("fuben/bossnamebg");
                Assert.True(bar.activeSelf);
                Frames(() => bar.transform.Find("name").GetComponent<UILabel>().text == "Stone Colossus");
                Assert.Equal("x4", bar.transform.Find("count").GetComponent<UILabel>().text);
                Assert.False(head.btn_othershead.gameObject.activeSelf);

                // A hit that takes the last of its hp: its death takes the bar away.
                boss.CurHp = 1;
                codes.Clear();
                Attack();
                Assert.Equal(new[] { 4 }, codes.FindAll(c => c == 2 || c == 4));
                Assert.False(bar.activeSelf);
            }
            finally
            {
                battle.dataUpdated -= told;
                Enter(10001);
            }
        }
    }
}
