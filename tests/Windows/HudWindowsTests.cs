/*
 * Checks the windows reached from the HUD by dispatching hand-built server messages through one
 * shared Main, then reading the modes and views they open. The constructor runs before every test:
 * it reuses or creates Main, replaces the outgoing network with a SentPackets recorder, points
 * streaming assets at the data folder, loads the language and design data, creates the view tree
 * root once and sets the player's id to 1001. The helpers write each message's fields in wire
 * order. The tests compare the player's id with the ids in those messages and, for the shop, check
 * what the client sent back.
 */
using System;
using System.IO;
using com.game;
using com.game.module.Baby;
using com.game.module.marry;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.GoodsLimitsShop;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Windows
{
    /// <summary>
    /// The rules of the windows reached from the HUD: a server message through Main's dispatch to the
    /// controller and mode, and the view the code then opens, built from the data folder's placeholders.
    /// </summary>
    [Collection("windows-hud")]
    public class HudWindowsTests
    {
        /// <summary>
        /// Static, so a single Main, stored in AppNet.main, serves every test instance.
        /// </summary>
        private static Main main;
        /// <summary>
        /// Each test instance gets a new recorder, so net.sent starts empty for every test.
        /// </summary>
        private readonly SentPackets net = new SentPackets();

        public HudWindowsTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            // Each test gets a new temporary file for PlayerPrefs.
            PlayerPrefs.filePath = Path.GetTempFileName();
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // 1001 is the player's own id. Wedding and Tasks decide what opens by whether 1001 is
            // among the ids they send.
            MeVo.instance.Id = 1001;
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            // The module and sub bytes come first, then the body. The bytes are copied into a
            // NetData of exactly their length before Main dispatches it.
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // MarryWeddingStateMsg_61_29: state, room, the couple (id, job, level, name, icon each), countdown, invited, number, type.
        private static void Wedding(byte state, ulong a, ulong b)
        {
            Receive(61, 29, ms =>
            {
                proto_util.writeUByte(ms, state);
                proto_util.writeUShort(ms, 3);
                // Both partners get the same job and level. Each name is "R" followed by the id.
                foreach (ulong id in new[] { a, b })
                {
                    proto_util.writeULong(ms, id);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUShort(ms, 30);
                    proto_util.writeString(ms, "R" + id);
                    proto_util.writeString(ms, "");
                }
                proto_util.writeUInt(ms, 600);
                proto_util.writeBool(ms, false);
                proto_util.writeUInt(ms, 7);
                proto_util.writeUByte(ms, 1);
            });
        }

        /// <summary>
        /// A couple that includes 1001 opens the invitations, and a couple without 1001 opens the
        /// blessing. With state 4, the same button opens neither.
        /// </summary>
        [Fact]
        public void TheWeddingButtonOpensTheInvitationsForTheCoupleAndTheBlessingForAGuest()
        {
            // Calling ToString only makes sure the control's singleton exists before the wedding
            // messages arrive.
            MarryControl.Instance.ToString();
            Func<bool> invite = () => MarryInviteView.Instance.IsOpened;
            Func<bool> pray = () => MarryPrayView.Instance.IsOpened;

            Wedding(1, 3001, 1001);
            // The guide id stays 115 every time and only the preceding wedding message changes, so
            // the window that opens depends on that message alone.
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(115);
            Assert.True(invite());
            Assert.False(pray());
            // Each view is closed before the next round so that IsOpened reflects only the next
            // click.
            MarryInviteView.Instance.CloseView();

            Wedding(1, 3005, 3007);
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(115);
            Assert.True(pray());
            Assert.False(invite());
            MarryPrayView.Instance.CloseView();

            Wedding(4, 1001, 3001);
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(115);
            Assert.False(invite());
            Assert.False(pray());
        }

        // GoodsLimitShopMsg_5_40: one shop, an hour left, one good per count given.
        private static void LimitShop(params uint[] counts)
        {
            Receive(5, 40, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 3600);
                // A count, then for each good: a 1-based index, the item id, its count left and
                // three fixed fields.
                proto_util.writeShort(ms, (short)counts.Length);
                for (int i = 0; i < counts.Length; i++)
                {
                    proto_util.writeUByte(ms, (byte)(i + 1));
                    proto_util.writeUInt(ms, 100001);
                    proto_util.writeUInt(ms, counts[i]);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUInt(ms, 50);
                    proto_util.writeUInt(ms, 20);
                }
            });
        }

        [Fact]
        public void TheLimitedShopIsOpenOnlyWhileAGoodIsLeftAndARefusedBuyAsksNothing()
        {
            GoodsLimitsShopControl.Instance.ToString();
            MeVo.instance.mapId = 10001;
            // One good left (5 and 0) is enough to open the shop. With 0 and 0 it closes.
            LimitShop(5, 0);
            Assert.True(GoodsLimitsShopMode.Instance.IsOpen);
            LimitShop(0, 0);
            Assert.False(GoodsLimitsShopMode.Instance.IsOpen);
            LimitShop(2);
            // Clearing the list leaves only the packets that the buy replies cause.
            net.sent.Clear();
            // Result code 3 sends nothing. Code 0 makes the last packet sent start with 5, 40,
            // which is the shop list's own message id.
            Receive(5, 41, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUByte(ms, 1); });
            Assert.Empty(net.sent);
            Receive(5, 41, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); });
            Assert.Equal(new byte[] { 5, 40 }, new[] { net.Last[0], net.Last[1] });
        }

        // LoveLoveTaskMsg_77_11: the whole list, each task with the roles that finished it.
        private static void Tasks(params ulong[][] finishers)
        {
            Receive(77, 11, ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, (short)finishers.Length);
                for (int i = 0; i < finishers.Length; i++)
                {
                    proto_util.writeUByte(ms, (byte)(i + 1));
                    proto_util.writeLoopULong(ms, new System.Collections.Generic.List<ulong>(finishers[i]));
                }
            });
        }

        [Fact]
        public void TheCouplesMilestoneIsOfferedForTasksBothFinishedUntilItIsTaken()
        {
            LoveMissionControl.Instance.ToString();
            LoveMissionMode mode = LoveMissionMode.Instance;
            // The mode is a singleton, so the reward list is reset here to keep earlier tests from
            // affecting it.
            mode.propressRewardIds = new System.Collections.Generic.List<byte>();
            // Task 1 is finished only by 1001 and task 2 only by 3011, so no task is finished by
            // both and the tip stays off. In the next call, task 1 lists both ids and the tip
            // turns on.
            Tasks(new ulong[] { 1001 }, new ulong[] { 3011 }, new ulong[] { });
            Assert.False(mode.ShowTips);
            Tasks(new ulong[] { 1001, 3011 }, new ulong[] { 3011 }, new ulong[] { });
            Assert.True(mode.ShowTips);
            // Message 77/21 with code 1 for milestone 1 leaves the reward list empty and the tip
            // on. Only 77/20, which lists 1 as taken, turns the tip off.
            Receive(77, 21, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1); });
            Assert.Empty(mode.propressRewardIds);
            Assert.True(mode.ShowTips);
            Receive(77, 20, ms => proto_util.writeLoopUByte(ms, new System.Collections.Generic.List<byte> { 1 }));
            Assert.False(mode.ShowTips);
        }

        [Fact]
        public void TheCouplesTaskWindowBuildsBeforeAnyTaskListArrives()
        {
            LoveMissionControl.Instance.ToString();
            LoveMissionMode.Instance.LoveTasks = null;   // the window asks for the list as it opens
            LoveMissionView view = LoveMissionView.Instance;
            main.enabled = false;   // the frames run the view, not Main's start
            view.OpenView(new GameObject("love").AddComponent<UIPanel>());
            // Waits until the view has been built, for at most 200 frames.
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundle is read in the background
            }
            main.enabled = true;
            // With LoveTasks null, the count label still builds and shows 0.
            Assert.Equal("共同完成任务：0", view.gameObject.transform.Find("lab_finishNum").GetComponent<UILabel>().text);
            view.CloseView();
        }

        [Fact]
        public void TheIntimacyRewardsClaimMarksItTakenAndGivesItsIdToTheRewardView()
        {
            Assets.Scripts.com.game.module.Love.LoveControl.Instance.ToString();
            Assets.Scripts.com.game.module.Love.LoveMode mode = Assets.Scripts.com.game.module.Love.LoveMode.Instance;
            Receive(77, 12, ms => proto_util.writeLoopUByte(ms, new System.Collections.Generic.List<byte> { 1 }));
            object claimed = null;
            // The handler is attached after 77/12, so only the event for code 13 is captured.
            mode.dataUpdatedWithParam += (sender, code, param) => { if (code == 13) claimed = param; };
            // LoveGetLoveIntimateMsg_77_13: code u32, the reward's id u8; LoveIntimateRewardView reads the id as a byte.
            Receive(77, 13, ms => { proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 2); });
            // Casting an object to byte unboxes it, which only works if the handler received a
            // boxed byte. A boxed int would make this cast throw.
            Assert.Equal((byte)2, (byte)claimed);
            var reward = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysLoveRewardVo>(2);
            // After the claim, reward 2's status at 720 reads as taken.
            Assert.Equal(Assets.Scripts.com.game.module.Love.LoveMode.GetStatus.geted, mode.getRewardGetStatus(reward, 720));
        }
    }
}
