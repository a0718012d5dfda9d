/*
 * Connects the experience screens to the game server. NetListener registers a handler for each
 * reply command number on AppNet.main, and each handler reads its message class from the data's
 * memory stream. Most handlers check a result code and either show the error through
 * ErrorCodeManager or pass the decoded data to ExperienceMode, which holds the state the views
 * read. The public methods build request streams with Module_53 or Module_118 writers and send
 * them on AppNet.gameNet; replies arrive later at the handler that reads the matching message
 * class.
 */
using Proto;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.Experience
{
    /// <summary>
    /// Routes the liveness (module 53), the summoned bosses' next time (47_9) and missed-reward recovery (module 118) server messages to
    /// ExperienceMode, and sends the matching requests.
    /// </summary>
    class ExperienceControl : BaseControl<ExperienceControl>
    {
        /// <summary>
        /// Registration happens here, so a reply only reaches its handler once this has run. Each
        /// command number is paired with the handler that reads its message class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(13569u, LivenessInfo);
            AppNet.main.addCMD(13570u, UpdateLivenessInfo);
            AppNet.main.addCMD(13571u, RewardCallback);
            AppNet.main.addCMD(13572u, GodStoneInfo);
            AppNet.main.addCMD(13573u, UpgradeCallBack);
            AppNet.main.addCMD(13574u, Fun_53_6);
            AppNet.main.addCMD(12041u, SummonBossNextTime);

            AppNet.main.addCMD(30209u, RewardFindAllInfoMsgs);
            AppNet.main.addCMD(30210u, RewardFindOneInfoMsgs);
            AppNet.main.addCMD(30211u, RewardFindOneKeyAllPriceInfoMsgs);
            AppNet.main.addCMD(30212u, RewardFindOneKeyAllInfoMsgs);
        }

        /// <summary>
        /// On an error the code is always shown; code 5301 also makes ExperienceMode run
        /// UpdateError. A zero code refreshes the daily reward state.
        /// </summary>
        private void Fun_53_6(INetData data)
        {
            LivenessDailyRewardMsg_53_6 responseMsg = new LivenessDailyRewardMsg_53_6();
            responseMsg.read(data.GetMemoryStream());
            if (responseMsg.code != 0)
            {
                ErrorCodeManager.ShowError(responseMsg.code);
                if (responseMsg.code == 5301)
                {
                    ExperienceMode.Instance.UpdateError();
                }
            }
            else
            {
                ExperienceMode.Instance.UpdateDailyRewardMsgs();
            }
        }

        /// <summary>
        /// A successful upgrade changes no state here. It asks for the god stone data again with
        /// GetGodStoneInfo, and that reply reaches GodStoneInfo, which hands it to UpdateStoneInfo.
        /// </summary>
        private void UpgradeCallBack(INetData data)
        {
            LivenessGodStoneUpgradeMsg_53_5 responseMsg = new LivenessGodStoneUpgradeMsg_53_5();
            responseMsg.read(data.GetMemoryStream());
            if (responseMsg.code != 0)
            {
                ErrorCodeManager.ShowError(responseMsg.code);
            }
            else
            {
                GetGodStoneInfo();
            }
        }

        /// <summary>
        /// No result code is checked; the whole decoded message goes to ExperienceMode.
        /// </summary>
        private void GodStoneInfo(INetData data)
        {
            LivenessGodStoneMsg_53_4 responseMsg = new LivenessGodStoneMsg_53_4();
            responseMsg.read(data.GetMemoryStream());
            ExperienceMode.Instance.UpdateStoneInfo(responseMsg);
        }

        /// <summary>
        /// When the summoned bosses come next (47_9): their texts in ExperienceMode.
        /// </summary>
        private void SummonBossNextTime(INetData data)
        {
            SummonBossNextTimeMsg_47_9 responseMsg = new SummonBossNextTimeMsg_47_9();
            responseMsg.read(data.GetMemoryStream());
            // Only the list of next times is passed on; the mode turns it into the texts that
            // ExperienceItem shows for activity 74.
            ExperienceMode.Instance.SummonBossNextTime(responseMsg.list);
        }

        private void LivenessInfo(INetData data)
        {
            LivenessInfoMsg_53_1 responseMsg = new LivenessInfoMsg_53_1();
            responseMsg.read(data.GetMemoryStream());
            // The full liveness data is handed over whole; UpdateLivenessInfo below handles the
            // later partial updates, which arrive as a separate message.
            ExperienceMode.Instance.LivenessInfo(responseMsg);
        }

        private void UpdateLivenessInfo(INetData data)
        {
            LivenessInfoUpdateMsg_53_2 responseMsg = new LivenessInfoUpdateMsg_53_2();
            responseMsg.read(data.GetMemoryStream());
            ExperienceMode.Instance.UpdateLivenessInfo(responseMsg);
        }

        private void RewardCallback(INetData data)
        {
            LivenessGetRewardMsg_53_3 responseMsg = new LivenessGetRewardMsg_53_3();
            responseMsg.read(data.GetMemoryStream());
            // On success only the rewarded id is passed on, so the mode marks that one reward as
            // taken.
            if (responseMsg.code == 0)
                ExperienceMode.Instance.RewardCallback(responseMsg.id);
            else
            {
                ErrorCodeManager.ShowError(responseMsg.code);
            }
        }

        public void GetInfo()
        {
            // Asks for the full liveness data, which comes back through LivenessInfo.
            MemoryStream stream = Module_53.write_53_1();
            AppNet.gameNet.send(stream);
        }

        public void GetReward(ushort id)
        {
            // The reply reaches RewardCallback, which reports success with the same kind of id.
            MemoryStream stream = Module_53.write_53_3(id);
            AppNet.gameNet.send(stream);
        }

        public void RewardFindInfoMsgs()
        {
            // Asks for the list of rewards that can be recovered; RewardFindAllInfoMsgs hands that
            // list to the mode when the code is 0.
            MemoryStream stream = Module_118.write_118_1();
            AppNet.gameNet.send(stream);
        }

        void RewardFindAllInfoMsgs(INetData data)
        {
            RewardFindInfoMsg_118_1 responseMsg = new RewardFindInfoMsg_118_1();
            responseMsg.read(data.GetMemoryStream());
            if (responseMsg.code == 0)
            {
                ExperienceMode.Instance.RewardFindAllInfoMsgsMode(responseMsg.list);
            }
            else
            {
                ErrorCodeManager.ShowError(responseMsg.code);
            }
        }

        public void RewardFindSingle(byte id, byte moneyType)
        {
            // Recovers one reward by id and currency type; RewardFindOneInfoMsgs passes the whole
            // reply to the mode on success.
            MemoryStream stream = Module_118.write_118_2(id, moneyType);
            AppNet.gameNet.send(stream);
        }

        void RewardFindOneInfoMsgs(INetData data)
        {
            RewardFindSingleFindMsg_118_2 responseMsg = new RewardFindSingleFindMsg_118_2();
            responseMsg.read(data.GetMemoryStream());
            if (responseMsg.code == 0)
            {
                ExperienceMode.Instance.RewardFindOneInfoMsgsMode(responseMsg);
            }
            else
            {
                ErrorCodeManager.ShowError(responseMsg.code);
            }
        }

        public void RewardFindOneKeyInfoMsgs()
        {
            // Asks for the price of recovering all rewards at once. Its handler checks no code and
            // passes only costInfo on.
            MemoryStream stream = Module_118.write_118_3();
            AppNet.gameNet.send(stream);
        }

        void RewardFindOneKeyAllPriceInfoMsgs(INetData data)
        {
            RewardFindOneKeyInfoMsg_118_3 responseMsg = new RewardFindOneKeyInfoMsg_118_3();
            responseMsg.read(data.GetMemoryStream());
            ExperienceMode.Instance.RewardFindOneKeyAllPriceInfoMsgsMode(responseMsg.costInfo);
        }

        public void RewardFindOneKeyAll(byte moneyType)
        {
            // Recovers everything at once in the chosen currency; on success only the reward part
            // of the reply reaches the mode.
            MemoryStream stream = Module_118.write_118_4(moneyType);
            AppNet.gameNet.send(stream);
        }

        void RewardFindOneKeyAllInfoMsgs(INetData data)
        {
            RewardFindOneKeyFindMsg_118_4 responseMsg = new RewardFindOneKeyFindMsg_118_4();
            responseMsg.read(data.GetMemoryStream());
            if (responseMsg.code == 0)
            {
                ExperienceMode.Instance.RewardFindOneKeyAllInfoMsgs(responseMsg.reward);
            }
            else
            {
                ErrorCodeManager.ShowError(responseMsg.code);
            }
        }

        public void GetGodStoneInfo()
        {
            // Also sent by UpgradeCallBack after a successful upgrade, so the mode gets the stone
            // data after each upgrade.
            MemoryStream stream = Module_53.write_53_4();
            AppNet.gameNet.send(stream);
        }

        public void UpgradeStone()
        {
            // The reply is read by UpgradeCallBack, which re-requests the stone data on success.
            MemoryStream stream = Module_53.write_53_5();
            AppNet.gameNet.send(stream);
        }

        public void Send_53_6(uint id)
        {
            // The reply is read by Fun_53_6, which refreshes the daily rewards or reports the
            // error.
            MemoryStream stream = Proto.Module_53.write_53_6(id);
            AppNet.gameNet.send(stream);
        }
    }
}
