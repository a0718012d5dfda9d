/*
 * Keeps the client-side state of a timed quiz activity: prepare, start and answer messages move it
 * through ready, started and ended, and the quiz view opens only on one map. Progress is tracked
 * in the right, wrong, index and gold counters. The server can overwrite these from an info or
 * result message, and the wrong count is then derived from the index. Every change to the ready or
 * started flag pushes the activity button state for activity 49 to ExperienceMode. Each handler
 * then raises one of the UPDATE_* ids through DataUpdate so that views can refresh.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.Experience;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.Quiz
{
    internal class QuizMode : BaseMode<QuizMode>
    {
        /// <summary>
        /// Notification ids passed to DataUpdate, one per kind of change below.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_ACITIVITY_TIME = 2;
        public const int READY_QUIZ = 3;
        public const int UPDATE_ANSWER = 4;
        public const int UPDATE_RESULT = 5;
        public const int UPDATE_RANK = 6;
        public const int UPDATE_FOLLOW = 7;

        public int bingoNum;
        public int wrongNum;

        public const int TOTAL = 30;
        public byte curQuizIndex;

        public uint myRank;
        public int totalGold;
        public List<PQuizRank> rankList = new List<PQuizRank>();

        private bool _isStart;
        public byte followState;
        private bool _isReady;

        /// <summary>
        /// Each assignment, even one to the same value, re-sends the activity button state.
        /// </summary>
        public bool IsStart
        {
            get { return _isStart; }
            set
            {
                _isStart = value;
                UpdateActBtnState();
            }
        }

        /// <summary>
        /// Called once per local answer, so curQuizIndex advances by one for each answered
        /// question.
        /// </summary>
        public void UpdateRightNumAndGold(bool isRight, uint gold)
        {
            if (isRight)
                bingoNum++;
            else
                wrongNum++;
            totalGold += (int)gold;
            curQuizIndex++;
        }

        public bool IsQuizState()
        {
            return IsReady || IsStart;
        }

        public bool IsReady
        {
            get { return _isReady; }
            set
            {
                _isReady = value;
                UpdateActBtnState();
            }
        }

        public float StartTime { get; private set; }
        public float ShowTime { get; private set; }
        public float EndTime { get; private set; }
        public bool Result { get; private set; }
        public uint Gold { get; private set; }

        public QuizQuizInfoMsg_46_1 QuizData { get; set; }

        /// <summary>
        /// The wrong count is recomputed from the server index, with questions before the current
        /// one that were not right counted as wrong. For example, index 5 with bingoNum 3 gives 5 -
        /// 1 - 3 = 1 wrong. The arithmetic is done in int, so it does not wrap at the byte limit.
        /// </summary>
        public void UpdateQuizInfo(QuizQuizInfoMsg_46_1 mapSwitchMsg)
        {
            QuizData = mapSwitchMsg;
            // remainTime is turned into an absolute Time.time deadline, so views can count down
            // without keeping the message.
            ShowTime = mapSwitchMsg.remainTime + Time.time;
            curQuizIndex = mapSwitchMsg.index;
            wrongNum = curQuizIndex - 1 - bingoNum;
            DataUpdate(UPDATE_INFO);
        }

        public void ReadyQuiz(QuizQuizPrepareMsg_46_10 msg)
        {
            // The start moment is kept as an absolute Time.time value, like ShowTime.
            StartTime = msg.remainTime + Time.time;
            IsReady = true;

            DataUpdate(READY_QUIZ);
            TryOpenQuizView();
            // The counters are cleared after the READY_QUIZ notification and the view open, so
            // those see the previous values.
            Reset();

            if (IsStart || IsReady)
                Singleton<ExperienceMode>.Instance.OpenActivityOpenHintView(49);
        }

        private void TryOpenQuizView()
        {
            var isStart = IsQuizState();
            // The view opens only when the quiz is ready or started and the current map is 40003.
            if (isStart && MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.id == 40003L)
            {
                Singleton<QuizFightView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// A time of zero means the activity has ended: the view closes and the counters keep their
        /// values. A positive time starts the quiz with fresh counters.
        /// </summary>
        public void SetIsStart(ushort time)
        {
            IsReady = false;
            IsStart = time > 0;
            EndTime = time + Time.time;
            DataUpdate(UPDATE_ACITIVITY_TIME);
            
            if (!IsStart)
            {
                Singleton<QuizFightView>.Instance.CloseView();
            }
            else
            {
                TryOpenQuizView();
                Reset();
            }
        }

        void Reset()
        {
            wrongNum = 0;
            bingoNum = 0;
            curQuizIndex = 0;
            totalGold = 0;
        }

        public void Answer(bool result, uint gold)
        {
            Result = result;
            Gold = gold;
            UpdateRightNumAndGold(result, gold);
            DataUpdate(UPDATE_ANSWER);
        }

        /// <summary>
        /// The server's right count replaces the local one, but the wrong count still comes from
        /// the local curQuizIndex.
        /// </summary>
        public void QuizResult(QuizQuizResultMsg_46_3 msg)
        {
            bingoNum = msg.bingoNum;
            wrongNum = curQuizIndex - 1 - bingoNum;
            totalGold = (int)msg.gold;
            Singleton<GoddessLightView>.Instance.OpenView();
            DataUpdate(UPDATE_RESULT);
        }

        public void UpdateRank(QuizRankMsg_46_4 msg)
        {
            // The list reference from the message is taken over as it is, not copied.
            rankList = msg.list;
            myRank = msg.pos;
            DataUpdate(UPDATE_RANK);
        }

        public override bool ShowTips
        {
            get
            {
                // The tip shows only while the quiz is ready or running and the level gate for
                // activity 49 is open.
                return (IsReady || IsStart) && OpenLevelLimitManager.CheckOpenState(49, false);
            }
        }

        private void UpdateActBtnState()
        {
            Singleton<ExperienceMode>.Instance
                .DataUpdateWithParam(1,
                    new ExperienceActBtnUpdateEvent(49, ShowTips));
        }
        
        /// <summary>
        /// Both setters fire, so the button state is pushed twice, the last time with ShowTips
        /// false.
        /// </summary>
        public void OnReConnect()
        {
            IsReady = false;
            IsStart = false;
        }

        public void UpdateFollowState(QuizFollowMsg_46_5 msg)
        {
            followState = msg.state;
            DataUpdate(UPDATE_FOLLOW);
        }
    }
}
