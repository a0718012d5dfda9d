/*
 * Handles network traffic for the gift lucky roulette. It registers handlers for five server
 * commands and sends requests for activity info, single spins, ten spins and logs. Each handler
 * writes its decoded reply into the GiftLuckyRouletteMode singleton, then raises a
 * DataUpdateWithParam event for listeners. Update replies (29_35) only patch entries already in
 * infoList, so the info reply (29_34) has to be handled first. The ten-spin request opens a
 * waiting view, and its reply handler closes that view. GetLog reads currRouletteVO.id, so a
 * roulette must be selected before it is called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game.module.TurnPlate;
using Com.Game.Module.CommonNewItemsAlert;


namespace com.game.module.GiftLuckyRoulette
{   
    public class GiftLuckyRouletteControl : BaseControl<GiftLuckyRouletteControl>
    {
        /// <summary>
        /// Each command id equals 29 * 256 plus the handler's suffix, e.g. 7458 = 29 * 256 + 34 and
        /// 7469 = 29 * 256 + 45.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(7458u, Func_29_34);
            AppNet.main.addCMD(7459u, Func_29_35);
            AppNet.main.addCMD(7460u, Func_29_36);            
            AppNet.main.addCMD(7462u, Func_29_38);            
            AppNet.main.addCMD(7469u, Fun_29_45);
        }

        /// <summary>
        /// Replaces the mode's stored server log for the roulette id in the reply, through
        /// UpdateLog.
        /// </summary>
        void Fun_29_45(INetData receiveData)
        {
            Proto.GiftLuckyRouletteLogMsg_29_45 data = new Proto.GiftLuckyRouletteLogMsg_29_45();
            data.read(receiveData.GetMemoryStream());
            Singleton<GiftLuckyRouletteMode>.Instance.UpdateLog(data.id, data.log);
        }
        public void SendActivityInfo()
        {
            MemoryStream t = Proto.Module_29.write_29_34();
            AppNet.gameNet.send(t);
        }
        void Func_29_34(INetData receiveData)
        {
            Proto.GiftLuckyRouletteInfoMsg_29_34 data = new Proto.GiftLuckyRouletteInfoMsg_29_34();
            data.read(receiveData.GetMemoryStream());
            // The received list itself becomes infoList and is then sorted by ascending id.
            Singleton<GiftLuckyRouletteMode>.Instance.infoList = data.info;
            Singleton<GiftLuckyRouletteMode>.Instance.infoList.Sort(InfoListSort);
            // Every roulette id in the reply gets a reward log list, so the mode's rewardLogList
            // can index rewardLogDic for it. Lists already present keep their entries across
            // repeated info replies.
            Dictionary<uint, List<RouletteRewardLogVO>> dic = Singleton<GiftLuckyRouletteMode>.Instance.rewardLogDic;
            foreach (PCustomDataType.PLuckyRoulette item in data.info)
            {
                if (!dic.ContainsKey(item.id))
                {
                    dic.Add(item.id, new List<RouletteRewardLogVO>());
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_LIST_UPDATE, data.info);
        }

        /// <summary>
        /// The uint difference wraps and is then cast back to int, e.g. ids 3 and 5 give 3 - 5 =
        /// 4294967294, which becomes -2, so 3 sorts first.
        /// </summary>
        int InfoListSort(PCustomDataType.PLuckyRoulette p1, PCustomDataType.PLuckyRoulette p2)
        {
            return (int)(p1.id - p2.id);
        }

        void Func_29_35(INetData receiveData)
        {
            Proto.GiftLuckyRouletteUpdateMsg_29_35 data = new Proto.GiftLuckyRouletteUpdateMsg_29_35();
            data.read(receiveData.GetMemoryStream());
            var list = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            // Copies count, sum and free onto every infoList entry whose id matches an update
            // entry. Update ids with no matching entry are ignored.
            foreach (PCustomDataType.PLuckyRouletteUpdate item in data.info)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (item.id == list[i].id)
                    {
                        list[i].count = item.count;
                        list[i].sum = item.sum;
                        list[i].free = item.free;
                    }
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_UPDATE, null);
        }
        
        void Func_29_36(INetData receiveData)
        {
            Proto.GiftLuckyRouletteOpenMsg_29_36 data = new Proto.GiftLuckyRouletteOpenMsg_29_36();
            data.read(receiveData.GetMemoryStream());
            // A nonzero code shows the error and queues nothing.
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }
            // Queued results are taken oldest first by GetNextReward. ROULETTE_OPEN carries this
            // result, and UPDATE_REWARD_GET follows it.
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Add(data);
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.ROULETTE_OPEN, data);
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET, null);
        }
        public void SendOpenRoulette(uint actID)
        {
            MemoryStream t = Proto.Module_29.write_29_36(actID);
            AppNet.gameNet.send(t);
        }
        void Func_29_38(INetData receiveData)
        {
            Proto.GiftLuckyRouletteOpenTenMsg_29_38 data = new Proto.GiftLuckyRouletteOpenTenMsg_29_38();
            data.read(receiveData.GetMemoryStream());
            // The waiting view is closed before the code check, so the error path dismisses it
            // too.
            Singleton<WaitingView>.Instance.CloseView();
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }
            // With the jump-animation checkbox on, the goods go to the shared new-items alert.
            // Otherwise the roulette reward view lists them.
            if (Singleton<GiftLuckyRouletteView>.Instance.Ckb_jumpanima.value)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(data.goodsList);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
            else
            {
                Singleton<GiftLuckyRouletteRewardView>.Instance.OpenView(data.goodsList);
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET, null);
        }

        public void SendOpenTenRoulette(uint actID)
        {
            MemoryStream t = Proto.Module_29.write_29_38(actID);
            AppNet.gameNet.send(t);
            // The waiting view stays open until Func_29_38 handles the reply.
            Singleton<WaitingView>.Instance.OpenView(true);   
        }

        internal void GetLog()
        {
            MemoryStream t = Proto.Module_29.write_29_45(Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO.id);
            AppNet.gameNet.send(t);
        }

    }
}
