using System;
using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Role;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.EffectsTips
{
    /// <summary>
    /// The HUD's tips button: the bottom bar (MainBottomView, its placeholder from the data folder) counts the tips under
    /// the bubble's grid while the bubble itself is hidden; the count is what the skill buttons (BattleSkillsView) read.
    /// </summary>
    [Collection("tips")]
    public class TipsTests
    {
        private static Main main;

        public TipsTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = new SentPackets();
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            PlayerPrefs.filePath = Path.GetTempFileName();
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            RoleControl.Instance.ToString();
            SkillControl.Instance.ToString();
            com.game.module.HpMpFlow.HpMpFlowControl.Instance.ToString();
            Com.Game.Module.Halidom.HalidomControl.Instance.ToString();
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData netData = new NetData(bytes.Length);
            Array.Copy(bytes, netData.GetBuffer(), bytes.Length);
            main.Dispatch(netData);
        }

        // A learned skill with a next level at level 20 turns its tip on under the hidden bubble: the count takes it.
        [Fact]
        public void ATipUnderTheHiddenBubbleIsCounted()
        {
            string path = Path.Combine(Application.streamingAssetsPath, "UI/Main/MainView.assetbundle");
            GameObject hud = (GameObject)UnityEngine.Object.Instantiate(new WWW(path).assetBundle.mainAsset);
            Singleton<MainView>.Instance.gameObject = hud;
            MainBottomView bottom = Singleton<MainBottomView>.Instance;
            bottom.gameObject = hud.transform.Find("bottom").gameObject;
            bottom.OpenView();

            // What the world sends on entering and the bar's tips read: the HP and MP bottles, the relics, the skills, the level.
            Receive(3, 62, ms =>
            {
                proto_util.writeShort(ms, 2);
                proto_util.writeUByte(ms, 1); proto_util.writeULong(ms, 1000); proto_util.writeULong(ms, 1000);
                proto_util.writeUByte(ms, 2); proto_util.writeULong(ms, 1000); proto_util.writeULong(ms, 1000);
            });
            Receive(121, 1, ms => proto_util.writeShort(ms, 0));
            Receive(13, 4, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1001); proto_util.writeUInt(ms, 0); });
            Receive(3, 11, ms => { proto_util.writeUShort(ms, 20); proto_util.writeULong(ms, 0); proto_util.writeULong(ms, 1000); });
            Assert.Equal(20, MeVo.instance.Level);
            // Main's update runs the bottom bar's, which checks the tips every two seconds of the frame clock.
            for (int i = 0; i < 90 && bottom.length == 1; i++)
            {
                EngineLoop.Frame();
            }

            GameObject bubble = bottom.FindChild("container/qipao");
            Assert.False(bubble.activeSelf);
            Assert.True(bottom.FindChild("container/qipao/scrollView/grid/SkillTips").activeSelf);
            // The grid and the tip at least (other tests' modes may have turned more tips on); the old search gave 1.
            Assert.True(bottom.length >= 2);
        }
    }
}
