using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.Task;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Dungeon
{
    /// <summary>The task window's can-take tab: its rows ordered by their types' open levels
    /// (TaskModel.GetTaskTypeOpenLv: SysGuideLimitVo 141 for the silk road, 10000 + type for the others), as the HUD's
    /// task button opens the window, with the data folder's placeholder and tables.</summary>
    [Collection("Engine")]
    public class TaskCanTakeTabTests
    {
        [Fact]
        public void TheCanTakeTabListsTheTypesByTheirOpenLevelAndShowsTheLevel()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<TaskControl>.Instance.ToString();
            // TaskInfoMsg_6_1: the main task 10001 under way; the exp ring 34001 and the side task 30001 to take.
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 10002);
                PTaskDoing.writeLoop(ms, new List<PTaskDoing> { new PTaskDoing { taskId = 10001, state = 1 } });
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 34001);
                proto_util.writeUInt(ms, 30001);
            });
            TaskModel model = Singleton<TaskModel>.Instance;
            Assert.Equal(12, model.GetTaskTypeOpenLv(TaskType.SilkRoad));
            Assert.Equal(10, model.GetTaskTypeOpenLv(TaskType.Exp));
            Assert.Equal(5, model.GetTaskTypeOpenLv(TaskType.ZhiXian));

            // The frames below run only the views: Main's own start (the game's start) is not this test's.
            AppNet.main.enabled = false;
            TaskView window = Singleton<TaskView>.Instance;
            window.OpenView(TaskView.TaskTogView.taken);
            for (int i = 0; i < 200 && window.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            EngineLoop.Frame(); // the tabs start
            Transform go = window.gameObject.transform;
            UICamera.Notify(go.Find("window/function/cantake").gameObject, "OnClick", null);

            Transform grid = go.Find("window/left/body/ScrollView/Grid");
            // The side task (level 5), the exp ring (10), the silk road (12): not the order the tasks came in.
            Assert.Equal("9", grid.GetChild(0).name);
            Assert.Equal("6", grid.GetChild(1).name);
            Assert.Equal("8", grid.GetChild(2).name);
            UICamera.Notify(grid.GetChild(2).gameObject, "OnClick", null);
            Assert.Contains("等级达到", go.Find("window/right/txt2").GetComponent<UILabel>().text);
            Assert.Contains("12[-]级", go.Find("window/right/txt2").GetComponent<UILabel>().text);
            Assert.Equal("[5b3818]Caravan Master[-]", go.Find("window/right/txt1").GetComponent<UILabel>().text);
            window.CloseView();
            EngineLoop.Frame();
            AppNet.main.enabled = true;
        }
    }
}
