/*
 * Handles the request and reply for the recharge gift tiers. GetInfo sends the tier info request,
 * and the reply on command 7509 is decoded into RechangeAddMode.UpdateAllInfo. GetReward sends a
 * claim for one tier, and the reply on command 7510 goes to UpdateInfoInALL unless it carries an
 * error code.
 */
using UnityEngine;
using System.IO;
using Proto;
using com.game;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.vo;

namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddControl : BaseControl<RechangeAddControl>
    {
        protected override void NetListener()
        {

            AppNet.main.addCMD(7509u, this.Fun_29_85);

            AppNet.main.addCMD(7510u, Fun_29_86);

        }
        private void Fun_29_85(com.net.interfaces.INetData data)
        {
            GiftRechargeInfoMsg_29_85 msg = new GiftRechargeInfoMsg_29_85();
            msg.read(data.GetMemoryStream());
            Singleton<RechangeAddMode>.Instance.UpdateAllInfo(msg);
        }
        private void Fun_29_86(com.net.interfaces.INetData data)
        {
            GiftRechargeRewardMsg_29_86 msg = new GiftRechargeRewardMsg_29_86();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves the mode's state unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RechangeAddMode>.Instance.UpdateInfoInALL(msg);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_29.write_29_85();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// When the reply arrives, the mode marks tiers by the id carried in the reply, not by this
        /// argument.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream stream = Module_29.write_29_86(id);
            AppNet.gameNet.send(stream);
        }
    }
}
