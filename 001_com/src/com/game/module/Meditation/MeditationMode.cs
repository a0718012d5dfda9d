/*
 * Holds the meditation data received from the server and announces each change.
 * UpDateMeditationInfo stores the latest info message and recomputes IsFull, and UpDateState
 * records whether meditation is running. Each raises DataUpdateWithParam with its own code, so
 * listeners can tell which payload type they are given.
 */
using System.Timers;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.Meditation
{
    internal class MeditationMode : BaseMode<MeditationMode>
    {
        public const byte UPDATE_INFO = 111;
        public const byte UPDATE_STATE = 112;
        /// <summary>
        /// Static, so IsFull and ShowTips reflect the last info stored by any instance.
        /// </summary>
        private static bool mIsFull;
        public static bool IsFull
        {
            get { return MeditationMode.mIsFull; }
            private set { MeditationMode.mIsFull = value; }
        }
        private bool mIsOnMeditation;
        public bool IsOnMeditation
        {
            get { return mIsOnMeditation; }
            private set { mIsOnMeditation = value; }
        }
        private MeditationInfoMsg_83_1 mMeditationInfo;
        public MeditationInfoMsg_83_1 MeditationInfo
        {
            get { return mMeditationInfo; }
            private set { mMeditationInfo = value; }
        }
        public override bool ShowTips
        {
            get
            {
                return IsFull;
            }
        }

        public void UpDateMeditationInfo(MeditationInfoMsg_83_1 msg)
        {
            MeditationInfo = msg;
            // 12 * 3600 = 43200; a time of 43200 or more marks the accumulation as full, which
            // also disables the view's stop button.
            IsFull = MeditationInfo.time >= 12 * 3600;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        public void UpDateState(bool isOn)
        {
            IsOnMeditation = isOn;
            DataUpdateWithParam(UPDATE_STATE, isOn);
        }

    }
}
