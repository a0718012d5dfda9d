/*
 * Connects the achievement module to the server. NetListener registers one handler per module 37
 * reply. Each handler decodes its message from the packet stream and passes the result to the
 * AchievementMode singleton, which holds the state and drives the views. The public request
 * methods work the other way: they build a packet with Module_37's writers and send it through
 * gameNet, and the reply arrives later on a registered handler.
 */
#region using

using System.Collections.Generic;
using com.game;
using com.game.module.Achievement;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Proto;

#endregion

namespace com.game.module.Achievement
{
    /// <summary>   成就系统控制 </summary>
    class AchievementControl : BaseControl<AchievementControl>
    {
        #region implement

        /// <summary>
        /// Each reply is keyed by its Module_37 command value cast to int, so a new reply type
        /// needs both a handler method and a line here.
        /// </summary>
        protected override void NetListener()
        {
            main.addCMD((int) Module_37.STOC_37_1, Fun_37_1); // 返回成就信息
            main.addCMD((int) Module_37.STOC_37_2, Fun_37_2); // 领取成就返回
            main.addCMD((int) Module_37.STOC_37_3, Fun_37_3); // 成就数据更新通知
            main.addCMD((int) Module_37.STOC_37_4, Fun_37_4); // 领取战役类成就奖励返回
            main.addCMD((int)Module_37.STOC_37_10, Fun_37_10); // 成就点数
            main.addCMD((int)Module_37.STOC_37_11, Fun_37_11); // 进阶称号返回
            main.addCMD((int)Module_37.STOC_37_12, Fun_37_12); // 进阶称号通知
        }
        
        /// <summary>   领取战役类成就奖反馈 </summary>
        /// <param name="data">.</param>
        private void Fun_37_4(INetData data)
        {
            AchieveBatchGetRewardMsg_37_4 msg = new AchieveBatchGetRewardMsg_37_4();
            msg.read(data.GetMemoryStream());
            // The decoded list is passed whole to OnGetRewardAll; this answers the batch request
            // sent by GetRewardAll.
            AchievementMode.Instance.OnGetRewardAll(msg.list);
        }

        /// <summary>   称号通知 </summary>
        /// <param name="data">.</param>
        private void Fun_37_12(INetData data)
        {
            AchieveUpdateTitleMsg_37_12 msg = new AchieveUpdateTitleMsg_37_12();
            msg.read(data.GetMemoryStream());
            // The title change may belong to another role. For the local player the level goes
            // through AchievementMode. Otherwise it is written onto that player's record, which
            // getPlayer must be able to return, and that player's title display is refreshed.
            if (msg.roleId == MeVo.instance.Id)
            {
                AchievementMode.Instance.UpdateLvl(msg.lvl);
            }
            else
            {
                var vo = PlayerMgr.instance.getPlayer(msg.roleId);
                vo.AchieveLvl = msg.lvl;
                vo.UpdateTitleInfo();
            }
        }

        /// <summary>   称号进阶反馈 </summary>
        /// <param name="data">.</param>
        private void Fun_37_11(INetData data)
        {
            AchieveUpgradeTitleMsg_37_11 msg = new AchieveUpgradeTitleMsg_37_11();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the upgrade was refused, so the error is shown and no state
            // changes.
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success the point total is refreshed with no value from the message, unlike the
            // 37_10 handler, which passes msg.point.
            AchievementMode.Instance.UpdatePoint();
        }

        /// <summary>   成就点数 </summary>
        /// <param name="data">.</param>
        private void Fun_37_10(INetData data)
        {
            AchievePointMsg_37_10 msg = new AchievePointMsg_37_10();
            msg.read(data.GetMemoryStream());
            AchievementMode.Instance.UpdatePoint(msg.point);
        }

        /// <summary>   成就更新 </summary>
        /// <param name="data">.</param>
        private void Fun_37_3(INetData data)
        {
            AchieveUpdateMsg_37_3 msg = new AchieveUpdateMsg_37_3();
            msg.read(data.GetMemoryStream());
            // The stored data is updated first, and then the same message drives the popup
            // notification.
            AchievementMode.Instance.UpdateAchieve(msg);
            AchievementMode.Instance.OpenMessageView(msg);
        }

        /// <summary>   领取成就反馈 </summary>
        /// <param name="data">.</param>
        private void Fun_37_2(INetData data)
        {
            AchieveGetRewardMsg_37_2 msg = new AchieveGetRewardMsg_37_2();
            msg.read(data.GetMemoryStream());
            // As with the title upgrade, a nonzero code only shows the error; OnGetReward is
            // reached only on success, with the claimed id.
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            
            AchievementMode.Instance.OnGetReward(msg.id);
        }

        /// <summary>   返回成就数据 </summary>
        /// <param name="data">.</param>
        private void Fun_37_1(INetData data)
        {
            AchieveAchieveMsg_37_1 msg = new AchieveAchieveMsg_37_1();
            msg.read(data.GetMemoryStream());
            // The same message first updates the stored info and then feeds the message-side data,
            // in that order.
            AchievementMode.Instance.UpdateInfo(msg);
            AchievementMode.Instance.UpdateMessageAchieve(msg);
        }
        
        /// <summary>   获取成就数据 </summary>
        public void GetInfo()
        {
            // The reply comes back as 37_1 and is handled by Fun_37_1.
            var stream = Module_37.write_37_1();
            gameNet.send(stream);
        }
        
        /// <summary>   领取成就 </summary>
        /// <param name="id">成就id</param>
        public void GetReward(ushort id)
        {
            // The outcome arrives later in Fun_37_2, which checks the result code before marking
            // the reward.
            var stream = Module_37.write_37_2(id);
            gameNet.send(stream);
        }
        
        #endregion

        // 称号升阶
        public void CallLvlUp()
        {
            // The result arrives in Fun_37_11, where a nonzero code shows an error.
            var stream = Module_37.write_37_11();
            gameNet.send(stream);
        }

        // 全部领取
        public void GetRewardAll(List<ushort> list)
        {
            // The whole list goes out in one request, and the reply is handled by Fun_37_4.
            var stream = Module_37.write_37_4(list);
            gameNet.send(stream);
        }
    }
}
