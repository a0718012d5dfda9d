/*
 * Feeds hand-built replies for pet quality and equipment, marks, renaming and wing and mount skill
 * upgrades into Main.Dispatch. It checks the modes' fields, their dataUpdated codes, and the
 * refusal texts that reach the Unity log as "[message] ..." lines. The constructor loads the
 * language text and tables, installs this class's Main and socket, and hooks the log. Dispose
 * unhooks the log and restores the previous Main and socket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game;
using com.game.module;
using com.game.module.ChangeName;
using com.game.module.test;
using com.net;
using Com.Game.Module.Trump;
using PCustomDataType;
using Proto;
using Tests.Gear;
using UnityEngine;
using Xunit;

namespace Tests.Handlers
{
    // The replies of module 38 (pet quality, equipment, marks, rename), the wing and mount
    // skill upgrades, through Main's dispatch into what their views read; VoUtils.GetFactor on its table.
    [Collection("gear-handlers")]
    public class GearHandlersTests : IDisposable
    {
        private readonly GearSent net = new GearSent();
        private readonly Main lastMain = AppNet.main;
        private readonly com.net.interfaces.ISocket lastNet = AppNet.gameNet;
        private readonly Main main;
        private readonly List<string> logged = new List<string>();

        public GearHandlersTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            // The data folder sits four levels above the build output's base directory.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            ViewTree.go = ViewTree.go ?? new GameObject("viewtree");
            Listen();
        }

        // The error texts go to the log (MessageManager); Main's start takes the log for itself.
        private void Listen()
        {
            // Registering replaces whatever callback was set before, so only the newest
            // registration collects lines.
            Application.RegisterLogCallback((text, stack, type) => logged.Add(text));
        }

        public void Dispose()
        {
            // Passing null removes this class's callback, so later tests do not write into this
            // list.
            Application.RegisterLogCallback(null);
            AppNet.main = lastMain;
            AppNet.gameNet = lastNet;
        }

        // The control made afresh registers with this test's Main (another test may have made it already).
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

        // A reply of a code and an id (38_35, 38_36, 38_38; 38_4 and 38_37 add a byte).
        private void CodeAndId(byte sub, ushort code, uint id, bool withByte = false)
        {
            Receive(38, sub, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, id);
                // withByte appends a single byte 1 after the id.
                if (withByte) proto_util.writeUByte(ms, 1);
            });
        }

        [Fact]
        public void Marks_price_and_summoned_mark_reach_the_mark_mode_and_a_refusal_shows_its_text()
        {
            Fresh<TrumpMarkControl>();
            TrumpMarkMode mode = Fresh<TrumpMarkMode>();
            // The trump mode is given pet 30001, the id the 38_28 replies below carry.
            Singleton<TrumpMode>.Instance.SetTrumpList(new List<PTrump> { TrumpLogic.CreatePTrump(30001) }, false);
            List<int> codes = new List<int>();
            mode.dataUpdated += (sender, code) => codes.Add(code);

            // The first ushort, 120, lands in remainTime and the second, 20, in price.
            Receive(38, 27, ms => { proto_util.writeUShort(ms, 120); proto_util.writeUShort(ms, 20); });
            Assert.Equal((ushort)20, mode.price);
            Assert.Equal((ushort)120, mode.remainTime);
            Assert.False(mode.isMarkFree);
            Assert.Contains(mode.UPDATE_RED, codes);

            codes.Clear();
            // Code 0: the update codes must begin with ALL and then RED, in that order.
            Receive(38, 28, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 30001); proto_util.writeUShort(ms, 5); });
            Assert.Equal(new[] { mode.UPDATE_ALL, mode.UPDATE_RED }, codes.GetRange(0, 2));

            codes.Clear();
            // Code 3806 is a refusal: no update code is sent, and only the log line appears.
            Receive(38, 28, ms => { proto_util.writeUShort(ms, 3806); proto_util.writeUInt(ms, 30001); proto_util.writeUShort(ms, 0); });
            Assert.Empty(codes);
            Assert.Contains("[message] Not enough marks to summon", logged);
        }

        // Each handler shows its refusal's text; a quality or equipment reply done shows none.
        [Fact]
        public void Pet_quality_and_equipment_replies_show_their_refusals()
        {
            Fresh<TrumpControl>();
            CodeAndId(35, 0, 30001);
            CodeAndId(37, 0, 30001, true);
            // Checked before any refusal is sent, because logged collects every line from the
            // constructor on.
            Assert.DoesNotContain(logged, line => line.StartsWith("[message]"));
            CodeAndId(4, 3801, 30001, true);
            CodeAndId(35, 3802, 30001);
            CodeAndId(36, 3803, 30001);
            CodeAndId(37, 3804, 30001, true);
            CodeAndId(38, 3805, 30001);
            // One text for each code from 3801 to 3805, in the order they were sent.
            foreach (string text in new[] { "The pet's quality is at its cap", "No free equipment place on the pet", "The pet wears nothing there", "No pet equipment in the bag", "The pet equipment is at its last level" })
            {
                Assert.Contains("[message] " + text, logged);
            }
        }

        [Fact]
        public void A_pet_rename_done_closes_the_rename_view_and_a_refusal_keeps_it()
        {
            Fresh<ChangeNameControl>().OpenChangeMeNameView();
            ChangeNameView view = Singleton<ChangeNameView>.Instance;
            // Opening is asynchronous: up to 500 frames of 10 ms each until the view's object
            // exists.
            for (int i = 0; i < 500 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(10); // the bundle is read in the background
            }
            Assert.True(view.IsOpened);
            // Registered again after the frames, in case Main took the log for itself while they
            // ran.
            Listen();
            Action<ushort> rename = code => Receive(38, 25, ms => { proto_util.writeUShort(ms, code); proto_util.writeUInt(ms, 30001); proto_util.writeString(ms, "Foxy"); });
            // Code 7 is refused, so the view stays open and the log shows its text.
            rename(7);
            Assert.True(view.IsOpened);
            Assert.Contains("[message] Role name already exists", logged);
            // Code 0 closes the view.
            rename(0);
            Assert.False(view.IsOpened);
        }

        // A skill upgrade done tells the advance view (code 5); a refused one shows its text alone.
        [Fact]
        public void Wing_and_mount_skill_upgrades_tell_their_modes_or_show_the_refusal()
        {
            Fresh<WingControl>();
            Fresh<MountAdvanceControl>();
            List<int> wing = new List<int>(), mount = new List<int>();
            Fresh<WingNewMode>().dataUpdated += (sender, code) => wing.Add(code);
            Fresh<MountAdvanceMode>().dataUpdated += (sender, code) => mount.Add(code);

            // Each refusal only logs its text and raises no update code in either mode.
            Receive(51, 5, ms => proto_util.writeUShort(ms, 3));
            Receive(68, 5, ms => proto_util.writeUShort(ms, 2));
            Assert.Empty(wing);
            Assert.Empty(mount);
            Assert.Contains("[message] Not enough diamonds", logged);
            Assert.Contains("[message] Not enough gold", logged);

            Receive(51, 5, ms => proto_util.writeUShort(ms, 0));
            Receive(68, 5, ms => proto_util.writeUShort(ms, 0));
            Assert.Contains(Singleton<WingNewMode>.Instance.UPDATE_CODE_5, wing);
            Assert.Contains(Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_5, mount);
        }

        // The table's rows: hp 5, def_p 2, att_max 3; mp (2) has no row and gives one point a point.
        [Fact]
        public void GetFactor_is_the_factor_of_the_attributes_SysMountFactorVo_row()
        {
            // GetFactor reads only the table loaded in the constructor, so this test needs no
            // reply.
            Assert.Equal(5f, VoUtils.GetFactor(1));
            Assert.Equal(2f, VoUtils.GetFactor(8));
            Assert.Equal(3f, VoUtils.GetFactor(33));
            Assert.Equal(1f, VoUtils.GetFactor(2));
        }
    }
}
