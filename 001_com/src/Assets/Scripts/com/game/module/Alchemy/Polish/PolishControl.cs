/*
 * Sends the three polish requests and handles their replies. NetListener binds each reply handler
 * to a command id on AppNet.main. Each Request method builds its stream with Proto.Module_14 and
 * sends it on AppNet.gameNet. Each handler reads its message from the stream, closes the waiting
 * view, shows the error for a non-zero code, and otherwise passes the result to PolishMode.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	class PolishControl : BaseControl<PolishControl>
	{
        /// <summary>
        /// Without these bindings the handlers below are never called, and a waiting view opened by
        /// a request stays open.
        /// </summary>
        protected override void NetListener()
		{
			AppNet.main.addCMD(3594u, Fun_14_10);
			AppNet.main.addCMD(3595u, Fun_14_11);
			AppNet.main.addCMD(3596u, Fun_14_12);
		}


        public void Fun_14_10(INetData receiveData)
		{
            Debug.Log("Fun14-10");
			Proto.SmeltPolishUpgradeMsg_14_10 msg = new Proto.SmeltPolishUpgradeMsg_14_10();
			msg.read(receiveData.GetMemoryStream());
            // Closing before the code check removes the waiting overlay on both the error path and
            // the success path.
            Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // Reached only when code is 0; PolishMode raises UPDATE_CODE_6 for its listeners.
            Singleton<PolishMode>.Instance.UpdateSmeltPolishUpgrade();          
		}

		/// <summary>
		/// 请求洗炼升级
		/// </summary>
		/// <param name="pos">装备槽位</param>
		/// <param name="slot">洗炼位</param>
		public void Request14_10(byte pos, byte slot)
		{
            // Fun_14_10 closes this view when the reply arrives, whatever its code.
            Singleton<WaitingView>.Instance.OpenView(true, null);
			var stream = Proto.Module_14.write_14_10(pos, slot);
			AppNet.gameNet.send(stream);
		}

        /// <summary>
        /// 请求洗炼属性
        /// </summary>
        /// <param name="pos">装备槽位</param>
        /// <param name="slot">洗炼位</param>
        public void Request14_11(byte pos, byte slot , bool isautobuy ,List<uint> locks)
        {
            // The locks list goes to the writer unchanged. Unlike Request14_10 and Request14_12,
            // no waiting view is opened here.
            var stream = Proto.Module_14.write_14_11(pos, slot, isautobuy,locks);
            AppNet.gameNet.send(stream);
        }

        public void Fun_14_11(INetData receiveData)
        {
            Proto.SmeltPolishMsg_14_11 msg = new Proto.SmeltPolishMsg_14_11();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // Listeners are still notified on failure: true raises UPDATE_CODE_5, while
                // success below raises UPDATE_CODE_4.
                Singleton<PolishMode>.Instance.UpdatePolish(true);
                return;
            }
            Singleton<PolishMode>.Instance.UpdatePolish(false);
        }

        public void Request14_12(byte pos, byte slot)
        {
            Singleton<WaitingView>.Instance.OpenView(true, null);
            var stream = Proto.Module_14.write_14_12(pos, slot);
            AppNet.gameNet.send(stream);
        }

        public void Fun_14_12(INetData receiveData)
        {
            Proto.SmeltPolishSaveMsg_14_12 msg = new Proto.SmeltPolishSaveMsg_14_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Saving raises no data update; it only forces the next ShowTips read to recompute the
            // red dot.
            Singleton<PolishMode>.Instance.NeedCheckShowTips = true;
        }
    }
}
