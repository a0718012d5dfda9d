/*
 * Drives the love window's copy and faith tabs and the personal zone view through the engine loop.
 * It feeds them server replies built with proto_util through Receive, then reads the UILabel texts
 * it finds by child path. Each test calls Setup, creates ViewTree.go if it is missing, and touches
 * the control singletons so they exist before any reply arrives. AppNet.main is turned off for the
 * test and turned back on at its end. Views load over several frames, so each test waits in Frames
 * before looking at one, and the asserts straight after a Receive rely on the reply being applied
 * without further frames.
 */
using System.IO;
using Assets.Scripts.com.game.module.Love;
using Com.Game.Module.Friend;
using com.game;
using com.game.module.marry;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Social
{
    /// <summary>The love copy tab of a married player and the zone tab, opened as the love window opens them, with the
    /// data folder's placeholders and tables: the wave's monster and the reward the score reaches, the faith tab, the zone's profile.</summary>
    [Collection("Engine")]
    public class LoveCopyTabTests
    {
        /// <summary>
        /// Runs at most 200 frames and stops early once done holds; if the view never loads, the
        /// loop gives up silently and the asserts that follow fail.
        /// </summary>
        static void Frames(System.Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundles are read in the background
            }
        }

        /// <summary>
        /// Builds one copy-info reply (77, 33) from a score and a wave; the other fields are fixed,
        /// so the two calls below differ only in what the tab must derive from score and wave.
        /// </summary>
        static void CopyInfo(uint score, ushort wave)
        {
            Receive(77, 33, ms => { proto_util.writeUShort(ms, 300); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, score); proto_util.writeUShort(ms, wave); proto_util.writeUShort(ms, 3); });
        }

        [Fact]
        public void TheCopyTabShowsTheNextWavesMonsterAndTheHighestRewardTheScoreReachesElseTheLast()
        {
            Setup();
            // The design tables must be loaded before the reply arrives, because the monster names
            // and reward numbers on the tab are looked up in them.
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // Reading Instance forces each control into being, so the replies received below have
            // something to reach.
            Singleton<MarryControl>.Instance.ToString();
            Singleton<FriendControl>.Instance.ToString();
            Singleton<LoveControl>.Instance.ToString();
            // The next two replies set the partner (role 3001, Alice) and a one-entry friend list
            // that carries the same role id with fightpoint 5000; the copy tab's fight label is
            // expected to show that 5000.
            AppNet.main.enabled = false;
            Receive(61, 21, ms => { proto_util.writeUByte(ms, 2); proto_util.writeULong(ms, 3001); proto_util.writeString(ms, "Alice"); proto_util.writeUByte(ms, 1); });
            Receive(7, 1, ms => { proto_util.writeShort(ms, 1); new PRelationInfo { roleId = 3001, name = "Alice", sex = 2, job = 1, lvl = 45, fightpoint = 5000, isOnline = 1 }.write(ms); proto_util.writeShort(ms, 0); });
            MarryLifeView window = MarryLifeView.Instance;
            window.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Copy);
            // The tab's children only exist once the window's bundle has loaded and LoveCopyView
            // reports itself open.
            Frames(() => window.gameObject != null && LoveCopyView.Instance.IsOpened);
            Transform copy = window.gameObject.transform.Find("right/copy");

            // Score 200 at wave 2 gives the boss of the next wave and a two-item reward row, 2 and
            // 5.
            CopyInfo(200, 2);
            Assert.Equal("Slime Chief", copy.Find("dogItem/name").GetComponent<UILabel>().text);
            Assert.Equal("5000", copy.Find("loveItem/fight/fight").GetComponent<UILabel>().text);
            Assert.Equal(new[] { "2", "5" }, new[] { copy.Find("rewardGrid/0/num").GetComponent<UILabel>().text, copy.Find("rewardGrid/1/num").GetComponent<UILabel>().text });

            // Score 20 at wave 0 gives the first wave's monster and a one-item row, 3, the
            // fallback case the test name describes.
            CopyInfo(20, 0);
            Assert.Equal("Field Slime", copy.Find("dogItem/name").GetComponent<UILabel>().text);
            Assert.Equal("3", copy.Find("rewardGrid/0/num").GetComponent<UILabel>().text);
            // AppNet.main is turned on again here because the tests in this collection share it.
            window.CloseView();
            AppNet.main.enabled = true;
            // The friend list's first arrival is another test's (ChatFriendArenaTests): this one's goes.
            Singleton<FriendMode>.Instance.IsFriendListInit = false;
        }

        [Fact]
        public void TheFaithTabShowsItsPanelAndAsksForTheFaith()
        {
            Setup();
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<LoveControl>.Instance.ToString();
            AppNet.main.enabled = false;
            MarryLifeView window = MarryLifeView.Instance;
            window.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Xinyang);
            // Nothing is asserted before the window object exists; the faith request is expected
            // only after that.
            Frames(() => window.gameObject != null);
            // Clearing after the load and running one more frame means the 77_30 found below was
            // sent after the faith tab was opened, not by earlier frames or tests.
            Socket.sent.Clear();
            EngineLoop.Frame();
            Assert.Equal("信仰", window.gameObject.transform.Find("title").GetComponent<UILabel>().text);
            Assert.True(window.gameObject.transform.Find("right/xinyang").gameObject.activeSelf);
            Assert.Contains("77_30", Socket.sent);
            window.CloseView();
            AppNet.main.enabled = true;
        }

        [Fact]
        public void TheZoneShowsTheProfileOfTheInfoReply()
        {
            Setup();
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<LoveControl>.Instance.ToString();
            AppNet.main.enabled = false;
            PersonalZoneView zone = PersonalZoneView.Instance;
            // The zone is opened under a fresh UIPanel for player 6101; the first reply below
            // carries that same id.
            zone.OpenView(new GameObject("LoveView").AddComponent<UIPanel>(), 6101);
            Frames(() => zone.gameObject != null);
            // ZoneInfoMsg_76_1: Hera, level 40, guild Dawn, popularity 7, flowers 3, note, gifts 5, the rest unset.
            Receive(76, 1, ms =>
            {
                proto_util.writeULong(ms, 6101); proto_util.writeString(ms, "Hera"); proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 2); proto_util.writeString(ms, "Dawn");
                proto_util.writeUInt(ms, 7); proto_util.writeUInt(ms, 3); proto_util.writeString(ms, "Hello");
                proto_util.writeUInt(ms, 5); proto_util.writeUByte(ms, 0); proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 1);
                proto_util.writeUByte(ms, 0); proto_util.writeULong(ms, 0); proto_util.writeString(ms, "");
            });
            Transform view = zone.gameObject.transform;
            // The wire puts 7 before 3, and the labels show popularity 7 and flowers 3, so the
            // field order in the reply matters.
            Assert.Equal(new[] { "Hera", "40", "Dawn", "3", "7", "5" }, System.Array.ConvertAll(new[] { "name", "lv", "faction", "flower", "popularity", "gift" }, n => view.Find(n).GetComponent<UILabel>().text));
            // With partner id 0 and an empty partner name, both title labels show the no-partner
            // texts.
            Assert.Equal(new[] { "单身", "暂无伴侣" }, new[] { view.Find("titleName").GetComponent<UILabel>().text, view.Find("title").GetComponent<UILabel>().text });

            // Ian's profile, his partner Jane (6103): the title names her and takes the player to her zone.
            Receive(76, 1, ms =>
            {
                proto_util.writeULong(ms, 6102); proto_util.writeString(ms, "Ian"); proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeString(ms, "Dawn");
                proto_util.writeUInt(ms, 7); proto_util.writeUInt(ms, 3); proto_util.writeString(ms, "Hello");
                proto_util.writeUInt(ms, 5); proto_util.writeUByte(ms, 0); proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 1);
                proto_util.writeUByte(ms, 0); proto_util.writeULong(ms, 6103); proto_util.writeString(ms, "Jane");
            });
            Assert.Equal(new[] { "恋人", "Jane" }, new[] { view.Find("titleName").GetComponent<UILabel>().text, view.Find("title").GetComponent<UILabel>().text });
            Singleton<LoveMode>.Instance.UpdateMsg(new System.Collections.Generic.List<PZoneMessage>()); // no message: the zone shows
            // Clicking the title with a partner set opens LoveView, which the next assert checks
            // and then closes.
            UICamera.Notify(view.Find("title").gameObject, "OnClick", null);
            Assert.True(com.game.module.Love.LoveView.Instance.IsOpened);
            com.game.module.Love.LoveView.Instance.CloseView();
            zone.CloseView();
            AppNet.main.enabled = true;
        }
    }
}
