/*
 * Handles the client's network traffic for the star war activity. NetListener binds six command
 * ids, in order, to handlers Fun_112_1 to Fun_112_6. Each handler reads its message from the
 * packet stream and either passes the data to StarWarMode or shows an error code. GetTask opens a
 * waiting view before sending its request, and Fun_112_2 closes it again when the task list
 * arrives. TaskAccept and TaskCommit send a task id byte; their replies, 112_4 and 112_5, only
 * display a non-zero result code.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.net;
using Proto;
using System.IO;

/// <summary>
/// 星球大战活动
/// </summary>
namespace com.game.module.StarWar
{
    internal class StarWarControl : BaseControl<StarWarControl>
    {
        protected override void NetListener()
        {
            // The handlers are paired with the ids in order, so id and handler suffix must change
            // together.
            AppNet.main.addCMD(28673, Fun_112_1);
            AppNet.main.addCMD(28674, Fun_112_2);
            AppNet.main.addCMD(28675, Fun_112_3);
            AppNet.main.addCMD(28676, Fun_112_4);
            AppNet.main.addCMD(28677, Fun_112_5);
            AppNet.main.addCMD(28678, Fun_112_6);
        }

        void Fun_112_6(com.net.interfaces.INetData data)
        {
            StarWarBossBornMsg_112_6 msg = new StarWarBossBornMsg_112_6();
            msg.read(data.GetMemoryStream());

            // The message is read from the stream, and StarWarMode is then notified with null as
            // its argument.
            Singleton<StarWarMode>.Instance.OnShowMessage(null);
        }

        void Fun_112_5(com.net.interfaces.INetData data)
        {
            StarWarTaskCommitMsg_112_5 msg = new StarWarTaskCommitMsg_112_5();
            msg.read(data.GetMemoryStream());

            // A code of zero means success, and on success nothing further happens in this
            // handler.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        void Fun_112_4(com.net.interfaces.INetData data)
        {
            StarWarTaskAcceptMsg_112_4 msg = new StarWarTaskAcceptMsg_112_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        void Fun_112_3(com.net.interfaces.INetData data)
        {
            StarWarTaskUpdateMsg_112_3 msg = new StarWarTaskUpdateMsg_112_3();
            msg.read(data.GetMemoryStream());
            Singleton<StarWarMode>.Instance.UpdateTask(msg.list);
        }

        void Fun_112_2(com.net.interfaces.INetData data)
        {
            // The waiting view is closed before parsing, so it is dismissed even if
            // StarWarMode.OnTask throws.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            StarWarTaskMsg_112_2 msg = new StarWarTaskMsg_112_2();
            msg.read(data.GetMemoryStream());
            Singleton<StarWarMode>.Instance.OnTask(msg.list);
        }

        void Fun_112_1(com.net.interfaces.INetData data)
        {
            StarWarStateMsg_112_1 msg = new StarWarStateMsg_112_1();
            msg.read(data.GetMemoryStream());
            Singleton<StarWarMode>.Instance.OnState(msg.time);
        }

        public void GetTask()
        {
            // The waiting view stays open until the 112_2 reply reaches Fun_112_2.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_112.write_112_2();
            AppNet.gameNet.send(stream);
        }

        public void TaskAccept(byte taskId)
        {
            // Module_112 serializes the task id into the outgoing stream, and the stream is sent
            // on gameNet.
            MemoryStream stream = Module_112.write_112_4(taskId);
            AppNet.gameNet.send(stream);
        }

        public void TaskCommit(byte taskId)
        {
            MemoryStream stream = Module_112.write_112_5(taskId);
            AppNet.gameNet.send(stream);
        }
    }
}
