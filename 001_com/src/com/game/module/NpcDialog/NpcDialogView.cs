using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using NewTaskOrNpc;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    /// <summary>
    /// The dialog of the NPC the player clicked (NpcDialogModel.CurrentNpcId): the task that leads
    /// to that NPC, or else the NPC's functions, shown in NewTaskView inside it.
    /// </summary>
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        /// <summary>The server-side NPC (a guild robber) the dialog was opened for.</summary>
        public uint ServerNpcId;

        /// <summary>Where the dialog holds the NPC on screen; zero while no NPC is held.</summary>
        public Vector3 npcDisPlay = Vector3.zero;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        protected override void HandleAfterOpenView()
        {
            uint npcId = Singleton<NpcDialogModel>.Instance.CurrentNpcId;
            TaskVo task = Singleton<TaskModel>.Instance.TaskList.Values.FirstOrDefault(t => t.SysTaskVo != null && (uint)t.TargetNpcId == npcId);
            Singleton<NpcDialogModel>.Instance.CurrentTaskVo = task;
            if (task != null)
            {
                Singleton<NewTaskView>.Instance.OpenView(task);
                return;
            }
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(npcId);
            if (npc != null)
            {
                Singleton<NewTaskView>.Instance.OpenView(npc);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            if (Singleton<NewTaskView>.Instance.IsOpened)
            {
                Singleton<NewTaskView>.Instance.CloseView();
            }
            ServerNpcId = 0;
        }
    }
}
