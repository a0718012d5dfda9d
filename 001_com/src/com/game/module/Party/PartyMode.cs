/*
 * Holds the latest party state and fireworks info and broadcasts each change through
 * DataUpdateWithParam, using the code constants below that the party views switch on.
 */
using com.game.module.Experience;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyMode : BaseMode<PartyMode>
    {
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_FIREWORKSINFO = 2;
        public const byte UPDATE_CHANGETIME = 3;

        public Proto.BallStateMsg_94_1 State;
        /// <summary>
        /// Realtime moment the current phase ends, derived from the message's relative countdown.
        /// </summary>
        private float endTime;
        Proto.BallFireworksInfoMsg_94_3 _marryFireworksInfoMsg;
        public Proto.BallFireworksInfoMsg_94_3 MarryFireworksInfoMsg
        {
            get { return _marryFireworksInfoMsg; }
            private set { _marryFireworksInfoMsg = value; }
        }

        public float Countdown
        {
            get
            {
                // Example: a countdown of 60 arriving at realtime 100 gives endTime 160; at 130
                // this returns 30, and after 160 it stays at 0.
                float coun = endTime - Time.realtimeSinceStartup;
                if (coun < 0)
                    return 0;
                else
                    return coun;
            }
        }

        public bool IsStart
        {
            get
            {
                if (State == null)
                    return false;
                return State.state > 0;
            }
        }

        public void UpdateState(Proto.BallStateMsg_94_1 msg)
        {
            // State is assigned before the event fires, so listeners that read
            // PartyMode.Instance.State see this message.
            State = msg;
            endTime = (float)msg.countdown + Time.realtimeSinceStartup;
            ExperienceMode.Instance.UpdateActBtn(230, IsStart);
            DataUpdateWithParam(UPDATE_STATE, msg);
        }

        public void UpdateFireworksInfo(Proto.BallFireworksInfoMsg_94_3 msg)
        {
            MarryFireworksInfoMsg = msg;
            DataUpdateWithParam(UPDATE_FIREWORKSINFO, msg);
        }

        public void UpdateChangeTime(int time)
        {
            // The time is not stored; it only travels as the event parameter, boxed as an int.
            DataUpdateWithParam(UPDATE_CHANGETIME, time);
        }
    }
}
