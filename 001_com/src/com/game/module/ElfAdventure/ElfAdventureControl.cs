/*
 * Handles the client side of the elf-adventure messages. NetListener binds eleven command codes to
 * handlers, and each handler reads one reply from the data stream. Most handlers then pass the
 * reply or its id to the ElfAdventureMode singleton. The public methods build the matching
 * requests through Module_110 and send them on the game connection. When a reply carries a nonzero
 * code, the handler shows it through ErrorCodeManager; some handlers stop there, while others
 * still pass the reply on. Only the level and task-list requests open the waiting view, and only
 * the task-list handler closes it.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using UnityEngine;
using com.game;
using Proto;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game.module.login;
namespace com.game.module.ElfAdventure
{
    class ElfAdventureControl : BaseControl<ElfAdventureControl>
    {
        protected override void NetListener()
        {
            // Each code equals 110 * 256 plus the handler's suffix: 28160 + 30 gives 28190 for
            // Fun_110_30, and 28160 + 40 gives 28200 for Fun_110_40.
            AppNet.main.addCMD(28190u, Fun_110_30);
            AppNet.main.addCMD(28191u, Fun_110_31);
            AppNet.main.addCMD(28192u, Fun_110_32);
            AppNet.main.addCMD(28193u, Fun_110_33);
            AppNet.main.addCMD(28194u, Fun_110_34);
            AppNet.main.addCMD(28195u, Fun_110_35);
            AppNet.main.addCMD(28196u, Fun_110_36);
            AppNet.main.addCMD(28197u, Fun_110_37);
            AppNet.main.addCMD(28198u, Fun_110_38);
            AppNet.main.addCMD(28199u, Fun_110_39);
            AppNet.main.addCMD(28200u, Fun_110_40);
        }

        /// <summary>
        /// Does not check a result code and passes the whole message to UpdateUsedElf; this is the
        /// reply to UsedElf.
        /// </summary>
        private void Fun_110_40(INetData data)
        {
            ElfAdventureRobElfMsg_110_40 msg = new ElfAdventureRobElfMsg_110_40();
            msg.read(data.GetMemoryStream());
            Singleton<ElfAdventureMode>.Instance.UpdateUsedElf(msg);
        }
        /// <summary>
        /// On success this calls GetAdventureTask, which opens the waiting view again until
        /// Fun_110_31 closes it. On failure it returns early, so the task list is not requested.
        /// </summary>
        private void Fun_110_39(INetData data)
        {
            ElfAdventureRewardMsg_110_39 msg = new ElfAdventureRewardMsg_110_39();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
           GetAdventureTask();
        }
        /// <summary>
        /// Only reports an error; a successful reply is read but nothing is passed on.
        /// </summary>
        private void Fun_110_38(INetData data)
        {
            ElfAdventureRobRefreshMsg_110_38 msg = new ElfAdventureRobRefreshMsg_110_38();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        private void Fun_110_37(INetData data)
        {
            ElfAdventureRobMsg_110_37 msg = new ElfAdventureRobMsg_110_37();
            msg.read(data.GetMemoryStream());
            // OnRob runs even after an error is shown, so ElfAdventureMode also receives failed
            // replies.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<ElfAdventureMode>.Instance.OnRob(msg);
        }
        private void Fun_110_36(INetData data)
        {
            // Does not check a result code before passing the message to OnRobTask.
            ElfAdventureRobTaskMsg_110_36 msg = new ElfAdventureRobTaskMsg_110_36();
            msg.read(data.GetMemoryStream());
            Singleton<ElfAdventureMode>.Instance.OnRobTask(msg);
        }
        private void Fun_110_35(INetData data)
        {
            ElfAdventureFinishMsg_110_35 msg = new ElfAdventureFinishMsg_110_35();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // OnFinish gets msg.id whether or not the code was nonzero.
            Singleton<ElfAdventureMode>.Instance.OnFinish(msg.id);
        }
        private void Fun_110_34(INetData data)
        {
            ElfAdventureCancelMsg_110_34 msg = new ElfAdventureCancelMsg_110_34();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
           // As with finishing, OnCancel runs even after an error is shown.
           Singleton<ElfAdventureMode>.Instance.OnCancel(msg.id);
        }
        private void Fun_110_33(INetData data)
        {
            // Like the rob refresh reply, this only reports an error and does not pass anything
            // on.
            ElfAdventureTaskRefreshMsg_110_33 msg = new ElfAdventureTaskRefreshMsg_110_33();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void Fun_110_32(INetData data)
        {
            ElfAdventureMsg_110_32 msg = new ElfAdventureMsg_110_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // OnExplore receives the message whatever its code, so it has to handle failed replies
            // itself.
            Singleton<ElfAdventureMode>.Instance.OnExplore(msg);

        }
        private void Fun_110_31(INetData data)
        {
            // Closes the waiting view opened by GetAdventureTask; it runs before parsing, so the
            // view closes even if reading the message fails.
            Singleton<WaitingView>.Instance.CloseView();
            ElfAdventureTaskMsg_110_31 msg = new ElfAdventureTaskMsg_110_31();
            msg.read(data.GetMemoryStream());
            Singleton<ElfAdventureMode>.Instance.OnTask(msg);
        }
        private void Fun_110_30(INetData data)
        {
            ElfAdventureLvlMsg_110_30 msg = new ElfAdventureLvlMsg_110_30();
            msg.read(data.GetMemoryStream());
            // Unlike the task-list handler, this does not close the waiting view opened by
            // GetAdventureLvl.
            Singleton<ElfAdventureMode>.Instance.OnAdventureLvl(msg);
        }

        public void GetAdventureLvl()
        {
            // Passing true to OpenView shows the waiting view; the level reply handler does not
            // close it.
            Singleton<WaitingView>.Instance.OpenView(true);
            MemoryStream mstream = Module_110.write_110_30();
            AppNet.gameNet.send(mstream);
        }
        public void GetAdventureTask()
        {
            Singleton<WaitingView>.Instance.OpenView(true);
            MemoryStream mstream = Module_110.write_110_31();
            AppNet.gameNet.send(mstream);
        }
        /// <summary>
        /// Sends the adventure id and the chosen elf ids; Fun_110_32 handles the reply.
        /// </summary>
        public void Explore(byte id, List<uint> elfList)
        {
            MemoryStream mstream = Module_110.write_110_32(id, elfList);
            AppNet.gameNet.send(mstream);
        }
        public void RefreshTask()
        {
            MemoryStream mstream = Module_110.write_110_33();
            AppNet.gameNet.send(mstream);
        }
        public void CancelExplore(byte id)
        {
            MemoryStream mstream = Module_110.write_110_34(id);
            AppNet.gameNet.send(mstream);
        }
        public void FinishExplore(byte id)
        {
            MemoryStream mstream = Module_110.write_110_35(id);
            AppNet.gameNet.send(mstream);
        }
        public void GetRobTask()
        {
            MemoryStream mstream = Module_110.write_110_36();
            AppNet.gameNet.send(mstream);
        }
        /// <summary>
        /// Sends the target role id, the adventure id and the elf ids; Fun_110_37 handles the
        /// reply.
        /// </summary>
        public void Rob(ulong roleId, byte id, List<uint> elfList)
        {
            MemoryStream mstream = Module_110.write_110_37(roleId, id, elfList);
            AppNet.gameNet.send(mstream);
        }
        public void RobRefresh()
        {
            MemoryStream mstream = Module_110.write_110_38();
            AppNet.gameNet.send(mstream);
        }
        /// <summary>
        /// A successful reply leads on to a fresh task-list request through Fun_110_39.
        /// </summary>
        public void Reward(byte id)
        {
            MemoryStream mstream = Module_110.write_110_39(id);
            AppNet.gameNet.send(mstream);
        }
        public void UsedElf( )
        {
            MemoryStream mstream = Module_110.write_110_40( );
            AppNet.gameNet.send(mstream);
        }
    }
}
