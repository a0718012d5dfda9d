/*
 * Puts another player on the map through a hand-built 4_4 and checks the head the game builds over
 * him. The static constructor loads the data folder once and also points Resources there. The test
 * waits frame by frame until the player's controller and its GoName exist. It then checks the name
 * and guild labels, checks that the head follows the player's name point, and removes the player
 * at the end.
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
    /// The head over another player (HudView's Hud/playerHead item, his controller's GoName) as 4_4 through Main's dispatch
    /// puts him on the map, with the data folder's tables, language text and placeholders.
    /// </summary>
    [Collection("Main")]
    public class HeadsTests
    {
        static HeadsTests()
        {
            string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data"));
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            // With Resources.folder pointing at the data folder's Resources, loads by path resolve
            // to that folder rather than to nothing.
            Resources.folder = Path.Combine(data, "Resources");
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            Singleton<MapControl>.Instance.ToString();
        }

        [Fact]
        public void AnotherPlayerOf4_4HasHisNameAndGuildOverHisHead()
        {
            AppNet.gameNet = new SentPackets();
            MeVo.instance.mapId = 10001;
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(4);
            ms.WriteByte(4);
            // The body of 4_4 is a signed 16-bit count, here 1, followed by each PMapRole in turn.
            proto_util.writeShort(ms, 1);
            new PMapRole { id = 2003, name = "Mira", job = 1, level = 30, x = 24, y = 22, hp = 1000, hpFull = 1000, vip = 3, guildId = 7, guildName = "Moonlit", guildPosition = 2 }.write(ms);
            NetData data = new NetData((int) ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
            PlayerDisplay mira = AppMap.Instance.GetPlayer("2003");
            Stopwatch clock = Stopwatch.StartNew();
            // The controller comes on a later frame and its GoName after that. The loop gives up
            // at three seconds, and a head that is still missing then fails on the next line.
            while ((mira.Controller == null || mira.Controller.GoName == null) && clock.ElapsedMilliseconds < 3000)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
            GameObject head = mira.Controller.GoName;
            UILabel guild = NGUITools.FindInChild<UILabel>(head, "obj/guildName");
            // The guild label joins the guild name with the position text for guildPosition 2 in
            // brackets. It must be active because the player has a guild.
            Assert.Equal(new object[] { "Mira", "Moonlit [副首领]", true }, new object[] { NGUITools.FindInChild<UILabel>(head, "obj/Panel/label").text, guild.text, guild.gameObject.activeSelf });
            // The head's UIFollowTarget targets the "name" child of the player's GoBase, so the
            // head moves with him.
            Assert.Same(NGUITools.FindChild(mira.GoBase, "name").transform, head.GetComponent<UIFollowTarget>().target);
            // Removes player 2003 so that other tests on the shared map do not see him.
            PlayerMgr.instance.removePlayer(2003, false, true);
        }
    }
}
