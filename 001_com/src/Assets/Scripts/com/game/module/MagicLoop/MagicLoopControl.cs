/*
 * Binds four server command ids to handlers and sends the four matching requests for magic loop
 * info, upgrade, unlock and awakening. Every handler parses its message and closes the waiting
 * view first. The three action replies show an error for a nonzero code and otherwise pass the
 * result to MagicLoopMode.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopControl : BaseControl<MagicLoopControl>
    {
        protected override void NetListener()
        {
            // Each command id is paired with the handler for the reply of the same message number.
            AppNet.main.addCMD(27137, Fun_106_1); 
            AppNet.main.addCMD(27138, Fun_106_2);
            AppNet.main.addCMD(27139, Fun_106_3);
            AppNet.main.addCMD(27140, Fun_106_4);
        }

        void Fun_106_1(INetData data)
        {
            var msg = new MagicLoopInfoMsg_106_1();
            msg.read(data.GetMemoryStream());

            // The info reply carries no result code, so its list goes straight to MagicLoopMode.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<MagicLoopMode>.Instance.UpdateMagicLoopInfo(msg.list);
        }
        void Fun_106_2(INetData data)
        {
            var msg = new MagicLoopUpgradeMsg_106_2();
            msg.read(data.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();
            // A nonzero code means the upgrade failed; ErrorCodeManager shows the error and the
            // mode is left untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUpgrade(msg.id, msg.updatePointList);
            }
        }
        void Fun_106_3(INetData data)
        {
            var msg = new MagicLoopUnlockMsg_106_3();
            msg.read(data.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUnlock(msg.id);
            }
        }
        void Fun_106_4(INetData data)
        {
            var msg = new MagicLoopAwakeMsg_106_4();
            msg.read(data.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                // Code 10608 gets its own localized text; all other failures go through
                // ErrorCodeManager.
                if (msg.code == 10608)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MagicLoopControl_200"));
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
            }
            else
            {
                // A successful awakening is applied through the same upgrade update as 106_2,
                // using the id and changed points from the reply.
                Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUpgrade(msg.id, msg.updatePointList);
            }
        }

        //106_1 请求向魔法环信息
        public void requestMagicLoopInfo()
        {
            // Requests only build a stream through Module_106 and send it; the reply arrives later
            // through the handlers registered in NetListener.
            MemoryStream stream = Module_106.write_106_1();
            AppNet.gameNet.send(stream);
        }
        //106_2 请求向魔法环升级
        public void requestMagicLoopUpgrade(ushort loopId, byte pointId, List<uint> autoBuys)
        {
            MemoryStream stream = Module_106.write_106_2(loopId,pointId,autoBuys);
            AppNet.gameNet.send(stream);
        }
        //106_3 请求向魔法环解锁
        public void requestMagicLoopUnlock(ushort loopId)
        {
            MemoryStream stream = Module_106.write_106_3(loopId);
            AppNet.gameNet.send(stream);
        }
        //106_4 请求向魔法环觉醒
        public void requestAwaken(ushort id, byte pointId, bool autoBuy)
        {
            MemoryStream stream = Module_106.write_106_4(id, pointId, autoBuy);
            AppNet.gameNet.send(stream);
        }

    }
}
