/*
 * Shows the meditation panel with progress, accumulated exp and spirit, and buttons to start or
 * stop meditating and to claim rewards. On open it asks the server for info only when not
 * meditating, then draws whatever MeditationMode already holds. After that it redraws from the
 * mode's update events, which it receives only between RegisterUpdateHandler and
 * CancelUpdateHandler. Button clicks go to MeditationControl, and the replies come back here
 * through those same events. Every value is written to the labels of both the big and the small
 * panel.
 */
using System;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.module.test;
using Proto;
using UnityEngine;
using System.Timers;
using com.game.Public.Confirm;

namespace com.game.module.Meditation
{
    class MeditationView : BaseView<MeditationView>
    {
        public override string url
        {
            get
            {
                return "UI/Meditation/MeditationView.assetbundle";
            }
        }

        private GameObject objBig;
        private GameObject objSmall;

        private UISlider slider;
        private UILabel time1;
        private UILabel time2;
        private UILabel exp1;
        private UILabel exp2;
        private UILabel item1;
        private UILabel item2;
        private Button btnFree;
        private Button btnGold;
        private Button btnStop;

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.LowLayer; }
        }

        protected override void Init()
        {
            objBig = FindChild("big");
            objBig.SetActive(true);
            objSmall = FindChild("small");
            objSmall.SetActive(false);
            FindInChild<Button>("big/btnClose").onClick = OnClose;
            // The small panel's OK button switches back to the big panel, the same layout Init
            // starts with.
            FindInChild<Button>("small/btnOK").onClick = (obj) =>
            {
                objBig.SetActive(true);
                objSmall.SetActive(false);
            };

            slider = FindInChild<UISlider>("big/slider");
            time1 = FindInChild<UILabel>("big/slider/time");
            time2 = FindInChild<UILabel>("small/time");
            exp1 = FindInChild<UILabel>("big/exp");
            exp2 = FindInChild<UILabel>("small/exp");
            item1 = FindInChild<UILabel>("big/item");
            item2 = FindInChild<UILabel>("small/item");
            btnFree = FindInChild<Button>("big/btnFree");
            btnFree.onClick = OnFree;
            btnGold = FindInChild<Button>("big/btnGold");
            btnGold.onClick = OnGold;
            btnStop = FindInChild<Button>("big/btnStop");
            btnStop.onClick = OnStop;
        }
        protected override void HandleAfterOpenView()
        {
            // Draws from cached mode data; until an info reply arrives MeditationInfo is null,
            // SetInfo draws nothing, and the later UPDATE_INFO event fills the labels.
            SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
            SetInfo(Singleton<MeditationMode>.Instance.MeditationInfo);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MeditationMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MeditationMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == MeditationMode.UPDATE_STATE)
            {
                SetStopLab((bool)param);
            }
            else if (code == MeditationMode.UPDATE_INFO)
            {
                // An info update can change IsFull, so the stop button's enabled state is
                // refreshed along with the labels.
                SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
                SetInfo((MeditationInfoMsg_83_1)param);
            }
        }

        private void SetInfo(MeditationInfoMsg_83_1 info)
        {
            if (info == null) return;
            time2.text = time1.text = (TimeUtil.GetTimeHhmm2(info.time));
            // The float cast makes this a fractional division: a time of 21600 gives 21600 / 3600
            // / 12 = 0.5.
            slider.value = (float)info.time / 3600 / 12;
            exp2.text = exp1.text = (Singleton<RoleMode>.Instance.GetWorldExpAdd(info.exp).ToString());
            item2.text = item1.text = (info.spirit.ToString());

            // The gold cost is the time in whole minutes divided by ten, rounded up: 3700 gives 61
            // minutes and (61 + 9) / 10 = 7, and 0 gives 0. OnGold reads this label back as the
            // price.
            btnGold.label.text = (((info.time / 60) + 9) / 10).ToString();
        }

        private void SetStopLab(bool isOnMeditation)
        {
            btnStop.label.text = (isOnMeditation ? LanguageManager.GetWord("MeditationView_100") : LanguageManager.GetWord("MeditationView_200"));
            // The button is disabled once the time is full, whether or not meditation is running.
            btnStop.isEnabled = (!MeditationMode.IsFull);
        }

        private void OnClose(GameObject obj)
        {
            CloseView();
        }

        private void OnStop(GameObject obj)
        {
            // One button toggles: it stops when the mode says meditation is running and starts
            // otherwise, matching the label SetStopLab chose from the same flag.
            if (Singleton<MeditationMode>.Instance.IsOnMeditation)
            {
                Singleton<MeditationControl>.Instance.CallStopMeditation();
            }
            else
            {
                Singleton<MeditationControl>.Instance.CallStartMeditation();
            }
        }
        private void OnFree(GameObject obj)
        {
            Singleton<MeditationControl>.Instance.GetReward(1);
        }

        private void OnGold(GameObject obj)
        {
            // The confirm text inserts the cost shown on the gold button and a word wrapped in
            // NGUI color markup; the gold reward request (type 2) is sent only when OK is chosen.
            ConfirmMgr.Instance.ShowOkCancelAlert(
                    String.Format(LanguageManager.GetWord("MeditationView_300"),
                    btnGold.label.text, string.Format("[dc36ff]{0}[-]", LanguageManager.GetWord("MeditationView_400"))),
                "OK",
                () =>
                {
                    Singleton<MeditationControl>.Instance.GetReward(2);
                },
                NGUIText.Alignment.Automatic);
        }

        public override void OpenView()
        {
            // Info is requested only while not meditating; while meditating the view relies on the
            // info already cached in the mode.
            if (!Singleton<MeditationMode>.Instance.IsOnMeditation)
            {
                Singleton<MeditationControl>.Instance.GetMeditationInfo();
            }
            base.OpenView();
        }
    }
}
