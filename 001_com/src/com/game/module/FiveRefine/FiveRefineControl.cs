/*
 * Registers handlers for four server commands and turns each reply into FiveRefineMode data or
 * view changes. Energy and trial-list replies overwrite the mode's data. A settlement reply
 * patches the matching entry in refineList and holds the reward message until the map change
 * finishes. A reward-claim reply only shows an error when its code is not zero.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.map;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineControl : BaseControl<FiveRefineControl>
    {
        /// <summary>
        /// Filled by Fun_8_42 and kept until OnMapChangeOver opens the reward view with it and sets
        /// it back to null.
        /// </summary>
        public DungeonTrialRewardMsg_8_42 resultMessage;

        #region 外部接口

        protected override void NetListener()
        {
            // Each command id is bound to the handler below it.
            AppNet.main.addCMD(0x828, Fun_8_40);
            AppNet.main.addCMD(0x829, Fun_8_41);
            AppNet.main.addCMD(0x82A, Fun_8_42);
            AppNet.main.addCMD(0x82B, Fun_8_43);
        }

        //仙灵池数据
        private void Fun_8_40(INetData data)
        {
            DungeonEnergyInfoMsg_8_40 Messge = new DungeonEnergyInfoMsg_8_40();
            Messge.read(data.GetMemoryStream());

            Singleton<FiveRefineMode>.Instance.CurEnergy = Messge.energy;
        }

        //试练数据
        private void Fun_8_41(INetData data)
        {
            DungeonTrialInfoMsg_8_41 Messge = new DungeonTrialInfoMsg_8_41();
            Messge.read(data.GetMemoryStream());
            // Closes the waiting view opened by the sweep request before updating the list.
            Singleton<Waiting.WaitingView>.Instance.CloseView();
            //更新试练数据
            Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(Messge.info);
        }

        //试练结算
        private void Fun_8_42(INetData data)
        {
            Singleton<MapControl>.Instance.PickDropItems();
            resultMessage = new DungeonTrialRewardMsg_8_42();
            resultMessage.read(data.GetMemoryStream());
            // Removing before adding keeps repeated settlements from subscribing the handler
            // twice.
            Singleton<MapMode>.Instance.dataUpdated -= OnMapChangeOver;
            Singleton<MapMode>.Instance.dataUpdated += OnMapChangeOver;
            // The entry is matched by mapid and only the first match is replaced. If nothing
            // matches, the list is unchanged but is still pushed to UpdateRefineInfo.
            if (resultMessage.info != null && Singleton<FiveRefineMode>.Instance.refineList != null)
            {
                for (int i = 0; i < Singleton<FiveRefineMode>.Instance.refineList.Count; i++)
                {
                    if (Singleton<FiveRefineMode>.Instance.refineList[i].mapid == resultMessage.info.mapid)
                    {
                        Singleton<FiveRefineMode>.Instance.refineList[i] = resultMessage.info;
                        break;
                    }
                }
                Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(Singleton<FiveRefineMode>.Instance.refineList);
            }
        }

        //地图切换结束
        private void OnMapChangeOver(object sender, int code)
        {
            // Only code 40010 ends the wait; any other code leaves the handler subscribed for the
            // next update.
            if (code == 40010)
            {
                Singleton<MapMode>.Instance.dataUpdated -= OnMapChangeOver;
                // The null check skips opening the view again if no new settlement has been
                // stored.
                if (resultMessage != null)
                {
                    Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
                    resultMessage = null;
                }
            }
        }

        //领取奖励
        private void Fun_8_43(INetData data)
        {
            DungeonGetTrialRewardMsg_8_43 Messge = new DungeonGetTrialRewardMsg_8_43();
            Messge.read(data.GetMemoryStream());
            // A zero code returns with nothing done here.
            if (Messge.code != 0)
            {
                ErrorCodeManager.ShowError(Messge.code);
                return;
            }
        }

        #endregion
    }
}
