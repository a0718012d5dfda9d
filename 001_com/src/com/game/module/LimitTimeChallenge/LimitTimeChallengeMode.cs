/*
 * Holds the client state of the limit-time challenge, fed by each 8_64 reply through
 * UpdateDungeonUnlimitChallengeMsg. That method stores the message and turns its relative time
 * into an absolute end timestamp. It then sets the auto-show delay and the first-activation flag
 * before raising update code 1 for listeners.
 */
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.SystemData;

namespace Com.Game.Module.LimitTimeChallenge
{
    class LimitTimeChallengeMode : BaseMode<LimitTimeChallengeMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public bool isShowTips = true;
        public bool isactivity;
        public int time;

        /// <summary>
        /// 自动出现延迟时间
        /// </summary>
        public uint delayTime;

        private bool IsFirstInToScene = true;
        public bool IsFirstActive;

        public Proto.DungeonUnlimitChallengeMsg_8_64 DungeonUnlimitChallengeMsg = new DungeonUnlimitChallengeMsg_8_64();

        public bool ShowLimitTimeChallenge
        {
            get
            {
                // Visible only when the panel's open-level check passes, the activity group is
                // non-zero and the message id is non-zero.
                return OpenLevelLimitManager.CheckOpenState(Singleton<LimitTimeChallengeView>.Instance.panelID, false) && isactivity && DungeonUnlimitChallengeMsg.id != 0;
            }
        }

        public void UpdateDungeonUnlimitChallengeMsg(Proto.DungeonUnlimitChallengeMsg_8_64 msg)
        {
            isactivity = msg.group != 0;
            DungeonUnlimitChallengeMsg = msg;
            // Converts remaining seconds to an end timestamp, e.g. timestamp 1000 plus 1800 gives
            // 2800.
            time = (int)msg.time + ServerTime.Instance.Timestamp;

            // Only on the first update after entering: with 1800 seconds left (under 3600 and
            // above zero), the delay becomes 15, otherwise 0.
            if (IsFirstInToScene && (time - ServerTime.Instance.Timestamp) < 3600 && msg.time > 0)
                delayTime = 15;
            else
                delayTime = 0;

            // The per-player PlayerPrefs flag makes IsFirstActive become true at most once per
            // player on this device.
            if (ShowLimitTimeChallenge && PlayerPrefs.GetInt(MeVo.instance.Id + "LimitTimeFirstActive", 0) == 0)
            {
                IsFirstActive = true;
                PlayerPrefs.SetInt(MeVo.instance.Id + "LimitTimeFirstActive", 1);
                PlayerPrefs.Save();
            }
            IsFirstInToScene = false;
            // Listeners are notified only after every field has been updated.
            DataUpdate(UPDATE_CODE_1);
        }
    }
}
