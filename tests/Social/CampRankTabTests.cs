using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.vo;
using com.net;
using Com.Game.Module.Camp;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// The camp's rank tab, opened as the HUD's camp button opens the window, built from the data folder's
    /// placeholders and tables, filled by 115_4 through Main's dispatch.
    /// </summary>
    [Collection("camp-rank")]
    public class CampRankTabTests
    {
        private static Main main;
        private readonly SentPackets net = new SentPackets();

        public CampRankTabTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            PlayerPrefs.filePath = Path.GetTempFileName();
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            MeVo.instance.Id = 1001;
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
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

        // CampRankMsg_115_4: each role's rank (jobId), id, name, job, icon, credit.
        private static void Ranks(params (byte rank, string name)[] roles)
        {
            Receive(115, 4, ms =>
            {
                proto_util.writeShort(ms, (short)roles.Length);
                for (int i = 0; i < roles.Length; i++)
                {
                    proto_util.writeUByte(ms, roles[i].rank);
                    proto_util.writeULong(ms, (ulong)(2000 + i));
                    proto_util.writeString(ms, roles[i].name);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeString(ms, "");
                    proto_util.writeUInt(ms, (uint)(100 * (roles.Length - i)));
                }
            });
        }

        // The names shown in one rank's column, top to bottom.
        private static List<string> Column(GameObject camp, int rank)
        {
            List<string> names = new List<string>();
            foreach (Transform row in camp.transform.Find("rank/ScrollView/rank" + rank + "/grid"))
            {
                if (row.gameObject.activeSelf)
                {
                    names.Add(row.Find("lab_name").GetComponent<UILabel>().text);
                }
            }
            return names;
        }

        // Each role goes under its own rank's column in the order received, a role of no rank (jobId 5) nowhere;
        // the next answer reuses the rows and hides those left over.
        [Fact]
        public void TheCampRanksListEachRoleUnderItsRankInTheOrderReceived()
        {
            CampControl.Instance.ToString();
            CampView.Instance.OpenView();
            for (int i = 0; i < 200 && !CampInfoView.Instance.IsOpened; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            EngineLoop.Frame(); // the tabs' Start
            // The info tab asks 115_1: CampInfoMsg_115_1, credit, rank, job, next job, gift, gift exp, score, note, no leader.
            Receive(115, 1, ms =>
            {
                proto_util.writeUInt(ms, 320);
                proto_util.writeUShort(ms, 4);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 100001);
                proto_util.writeUInt(ms, 30);
                proto_util.writeUInt(ms, 100);
                proto_util.writeUInt(ms, 9000);
                proto_util.writeString(ms, "");
                proto_util.writeShort(ms, 0);
            });
            GameObject camp = CampView.Instance.gameObject;
            UICamera.Notify(camp.transform.Find("function/rank").gameObject, "OnClick", null);
            Assert.Equal(new byte[] { 115, 4 }, new[] { net.Last[0], net.Last[1] });

            Ranks((2, "Bram"), (1, "Aria"), (5, "Finn"), (2, "Tester"), (4, "Dara"));
            Assert.Equal(new List<string> { "Aria" }, Column(camp, 1));
            Assert.Equal(new List<string> { "Bram", "Tester" }, Column(camp, 2));
            Assert.Empty(Column(camp, 3));
            Assert.Equal(new List<string> { "Dara" }, Column(camp, 4));
            Assert.Equal("Elder", camp.transform.Find("rank/lab_job").GetComponent<UILabel>().text);

            Ranks((2, "Eska"));
            Assert.Empty(Column(camp, 1));
            Assert.Equal(new List<string> { "Eska" }, Column(camp, 2));
            CampView.Instance.CloseView();
        }
    }
}
