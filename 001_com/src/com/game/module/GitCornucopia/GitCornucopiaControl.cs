/*
 * Sends and receives the module 29 cornucopia and recharge-gift messages. NetListener maps command
 * ids 7494, 7495, 7498 and 7499 to the Fun handlers. Each Send writes a request through Module_29
 * and sends it on AppNet.gameNet, and each handler reads the reply and passes it to
 * GitCornucopiaMode. Send_29_70, Send_29_71 and Send_29_75 open the waiting view, and every
 * handler closes it.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;

namespace com.game.module.GitCornucopia
{
    class GitCornucopiaControl : BaseControl<GitCornucopiaControl>
    {
        protected  override void NetListener()
        {
            AppNet.main.addCMD(7494u, Fun_29_70);
            AppNet.main.addCMD(7495u, Fun_29_71);
            AppNet.main.addCMD(7498u, Fun_29_74);
            AppNet.main.addCMD(7499u, Fun_29_75);
        }

        public void Send_29_70()
        {
            MemoryStream memoryStream = Module_29.write_29_70();

            AppNet.gameNet.send(memoryStream);
            // The waiting view opens after the send and stays open until Fun_29_70 closes it.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }

        private  void Fun_29_70(INetData receiveData)
        {
            GiftCornucopiaInfoMsg_29_70 msg = new GiftCornucopiaInfoMsg_29_70();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GitCornucopiaMode>.Instance.UpdateInfo(msg);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        /// <summary>
        /// A successful reply's id and index are recorded by UpdateReward in that entry's indexGet.
        /// </summary>
        public void Send_29_71(uint id, uint index)
        {
            MemoryStream memoryStream = Module_29.write_29_71(id, index);

            AppNet.gameNet.send(memoryStream);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }
        private  void Fun_29_71(INetData receiveData)
        {
            // Closing first clears the waiting view even when the reply carries an error code and
            // the method returns early.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GiftCornucopiaRewardMsg_29_71 msg = new GiftCornucopiaRewardMsg_29_71();
            msg.read(receiveData.GetMemoryStream());
            // A non-zero code shows the error and leaves the mode unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GitCornucopiaMode>.Instance.UpdateReward(msg);
        }

        public void Send_29_74()
        {
            MemoryStream memoryStream = Module_29.write_29_74();

            // No waiting view opens for this request, yet the reply handler still calls CloseView.
            AppNet.gameNet.send(memoryStream);
        }

        private  void Fun_29_74(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GiftRechargeGiftMsg_29_74 msg = new GiftRechargeGiftMsg_29_74();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GitCornucopiaMode>.Instance.UpdateRecharge(msg);
        }
        public void Send_29_75(uint id, byte type, uint index)
        {
            MemoryStream memoryStream = Module_29.write_29_75(id, type, index);

            AppNet.gameNet.send(memoryStream);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }
        private  void Fun_29_75(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GiftRechargeGiftRewardMsg_29_75 msg = new GiftRechargeGiftRewardMsg_29_75();
            msg.read(receiveData.GetMemoryStream());
            // Only a zero code reaches UpdateRechargeReward, which marks the gift in the stored
            // data.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GitCornucopiaMode>.Instance.UpdateRechargeReward(msg);
        }
    }
}
