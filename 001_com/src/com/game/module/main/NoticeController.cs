/*
 * Shows queued notices in a top-layer bar, one at a time. When NoticeMode raises UPDATE_NOTICE,
 * UpdateNotice takes the next notice. If the background is down it first slides up
 * (ShowNoticeView, then ShowLblNoticeMove); otherwise the label slides in directly. The label
 * rests at y = 0 for 3 seconds, then jumps back below. Then either the next notice plays or, if
 * the queue stays empty one more second, the background slides down. isPlaying stops a second
 * notice starting mid-animation, and isBGMoveUp records whether the background is raised.
 */
using System.Collections.Generic;
using System.Linq;

using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.module.Chat;
using com.game.module.map;

namespace com.game.module.main
{
    public class NoticeController:BaseView<NoticeController>
    {
        public NoticeController():base()
        {

        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        public override bool waiting
        {
            get { return false; }
        }

        public override string url
        {
            get { return "UI/Main/NoticeView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// True while the background or label is animating or a notice is on display; UpdateNotice
        /// ignores new notices while it is set.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// Set once the background has slid up, and cleared only after the reverse slide finishes.
        /// </summary>
        private bool isBGMoveUp = false;
        private GameObject background;
        private UILabel labNotice;
        /// <summary>
        /// Distance the background rises when shown; the label's hidden y of -18 matches it.
        /// </summary>
        const float NoticeHeight = 18;
        CoroutineTask MoneNoticeLabelTask  = null;
        CoroutineTask MoveNoticeViewDownTask = null;
        TweenPosition tp = null;
        protected override void Init()
        {
            background = FindChild("anchor/content");
            labNotice = FindInChild<UILabel>("anchor/content/label");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<NoticeMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<NoticeMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (code == NoticeMode.Instance.UPDATE_NOTICE)
            {
                UpdateNotice();
            }
        }

        private void UpdateNotice()
        {
            // GetNotice is not reached here, so the notice stays with NoticeMode; MoveNoticeLabel
            // and MoveNoticeViewDown call UpdateNotice again when the current notice ends.
            if (isPlaying || labNotice == null)
            {
                return;
            }
            NoticeItemVO NoticeItem = Singleton<NoticeMode>.Instance.GetNotice();
            if (NoticeItem == null)
            {
                isPlaying = false;
                return;
            }

            labNotice.text = NoticeItem.content;
            // Cancels a pending MoveNoticeViewDown, so a notice arriving during its one-second
            // wait is not hidden by the bar sliding down.
            StopTask();
            if (!isBGMoveUp)
            {
                ShowNoticeView(true);
            }
            else
            {
                ShowLblNoticeMove();
            }
        }
        private void StopTask()
        {
            if (MoveNoticeViewDownTask != null)
            {
                CoroutineManager.StopCoroutine(MoveNoticeViewDownTask);
                MoveNoticeViewDownTask = null;
            }
            if (MoneNoticeLabelTask != null)
            {
                CoroutineManager.StopCoroutine(MoneNoticeLabelTask);
                MoneNoticeLabelTask = null;
            }
        }

        private void ShowLblNoticeMove()
        {
            isPlaying = true;
            isBGMoveUp = true;

            // The slide takes 1 second by default. On the three listed map kinds it shortens by
            // 0.2 s per queued rumor: 3 rumors give 0.4 s, and 5 or more clamp to 0.2 s.
            float time = 1f;
            if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals || MapParser.Instance.IsGuildPreBattleMap)
            {
                time = 1f;
                time -= Singleton<NoticeMode>.Instance.rumorList.Count * 0.2f;
                if (time < 0.2f)
                {
                    time = 0.2f;
                }
            }
            Vector3 from = labNotice.transform.localPosition;
            Vector3 to = from;
            to.y = 0;
            // Any earlier label tween is destroyed and a new one built, so each slide starts from
            // the label's current position.
            TweenPosition tp = labNotice.GetComponent<TweenPosition>();
            if (tp != null)
            {
                GameObject.Destroy(tp);
            }
            tp = labNotice.gameObject.AddComponent<TweenPosition>();
            tp.style = UITweener.Style.Once;
            tp.method = UITweener.Method.Linear;
            tp.from = from;
            tp.to = to;
            tp.duration = time;
            tp.AddOnFinished(new EventDelegate(MoveLbNoticeFinished), true);
        }

        private void MoveLbNoticeFinished()
        {
            MoneNoticeLabelTask = CoroutineManager.StartCoroutine(MoveNoticeLabel(), true);
        }

        System.Collections.IEnumerator MoveNoticeLabel()
        {
            yield return new WaitForSeconds(3);
            Vector3 vec = labNotice.transform.localPosition;
            // Resetting to -18 puts the label back below view, ready for the next slide up to y =
            // 0.
            vec.y = -18;
            labNotice.transform.localPosition = vec;
            isPlaying = false;
            // AllSize of zero means nothing is waiting, so lowering the bar is scheduled.
            // Otherwise the next notice plays at once with the background still up.
            if (Singleton<NoticeMode>.Instance.AllSize == 0)
            {
                MoveNoticeViewDownTask = CoroutineManager.StartCoroutine(MoveNoticeViewDown(), true);
            }
            else
            {
                UpdateNotice();
            }
            yield break;
        }

        System.Collections.IEnumerator MoveNoticeViewDown()
        {
            yield return new WaitForSeconds(1);
            if (Singleton<NoticeMode>.Instance.AllSize == 0)
            {
                ShowNoticeView(false);
            }
            else
            {
                UpdateNotice();
            }
            yield break;
        }

        private void ShowNoticeView(bool IsShow)
        {
            // The background tween is built on first use, from the current position to
            // NoticeHeight above it, and then reused: PlayForward raises the bar and PlayReverse
            // lowers it.
            tp = background.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = background.gameObject.AddComponent<TweenPosition>();
                tp.from = background.transform.localPosition;
                tp.to = tp.from;
                tp.to.y += NoticeHeight;
                tp.style = UITweener.Style.Once;
                tp.method = UITweener.Method.Linear;
                tp.duration = 0.5f;
            }

            isPlaying = true;
            if (IsShow)
            {
                background.SetActive(true);
                tp.AddOnFinished(new EventDelegate(ShowLblNoticeMove), true);
                tp.PlayForward();
            }
            else
            {
                // Once the bar is down, the flags reset and UpdateNotice runs, so a notice queued
                // during the slide starts a fresh raise.
                tp.AddOnFinished(new EventDelegate(() =>
                {
                    isPlaying = false;
                    isBGMoveUp = false;
                    background.SetActive(false);
                    UpdateNotice();
                }), true);
                tp.PlayReverse();
            }
        }
    }
}
