/*
 * A confirm dialog where the player picks how many badges to spend, either to attack or to repair
 * the guild flag. ShowView must run first: it reads flag health and badge count from SiegeMode,
 * sets the selection cap, chooses the mode from the clicked button's name, opens the view and
 * resets the slider. The buttons only move the slider. Every frame, Update turns the slider
 * position into the chosen count and shows the predicted flag health. The confirm button then
 * sends the count to the server through SiegeMode. Replies arriving through SiegeMode's update
 * codes refresh the cap and the health values.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.siege
{
    public class SiegeConfirmView : BaseView<SiegeConfirmView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            lab_subNum = this.FindInChild<UILabel>("subNum");
            this.icon = FindInChild<UISprite>("icon");
            this.icon.SetItemIcon(200015);
            this.tips = FindInChild<UILabel>("tip");
            this.tips.SetActive(false);
            this.btnLable = FindInChild<UILabel>("btn/label");
            this.title = FindInChild<UILabel>("title/label");
            // The prefab's own button and title texts are kept as the attack texts, because repair
            // mode overwrites both labels and a later attack opening has to put them back.
            this.attackBtnText = btnLable.text;
            this.attackTitleText = title.text;
            this.btn_add = FindInChild<Button>("add");
            this.btn_add.onClick = this.BtnAdd;
            this.btn_sub = FindInChild<Button>("sub");
            this.btn_sub.onClick = this.BtnSub;
            this.btn_ok = FindInChild<Button>("btn");
            this.btn_ok.onClick = this.BtnCommit;
            this.btn_close = FindInChild<Button>("btn_close");
            this.btn_close.onClick = o => CloseView();
            this.slider = FindInChild<UISlider>("zhi");

        }

        private UILabel tips;
        private UILabel btnLable;
        private UILabel title;
        private UILabel lab_subNum;
        private Button btn_add;
        private Button btn_sub;
        private Button btn_ok;
        private Button btn_close;
        private UISlider slider;
        private UISprite icon;

        /// <summary>
        /// Largest count the player may select this time; in repair mode it can be smaller than the
        /// badges held.
        /// </summary>
        uint badgeNum;

        uint flagHp;
        uint flagHpFull;
        /// <summary>
        /// True only while the dialog is in repair mode; BtnAdd and Update apply the flag health
        /// cap only when it is set.
        /// </summary>
        private bool isReair;
        private string attackBtnText;
        private string attackTitleText;

        public void ShowView(GameObject go)
        {
            flagHpFull = SiegeMode.Instance.flagHpFull;
            flagHp = SiegeMode.Instance.flagHp;
            // An attack may give every badge held. A repair is capped so each badge counts as 10%
            // of flag health: with 70% health left, missing share 0.3 allows up to 3 badges, so
            // holding 5 offers only 3.
            if (go.name == "btn_attack" || 1 - ((float)flagHp / flagHpFull) >= (float)SiegeMode.Instance.badgeNum / 10)
            {
                badgeNum = SiegeMode.Instance.badgeNum;
            }
            else
            {
                // Missing health share times ten, rounded up: at 65 of 100 health the share 0.35
                // gives 3.5, so 4 badges.
                float num = (1 - ((float)flagHp / flagHpFull)) * 10;
                badgeNum = num > (uint)num ? (uint)num + 1 : (uint)num;
            }
            // Cleared before the open and set again below only for repair, so an attack opening
            // never keeps the previous repair state.
            isReair = false; 
            OpenView();
            // One slider step per badge plus the zero position, so 3 badges gives steps 0, 1/3,
            // 2/3 and 1. Set after the open, whose first call runs Init and finds the slider.
            this.slider.numberOfSteps = (int)badgeNum +1;
            if (go.name != "btn_attack")
            {
                tips.SetActive(true);
                btnLable.text = LanguageManager.GetWord("SiegeConfirmView_100");
                title.text = LanguageManager.GetWord("SiegeConfirmView_200");
                // The confirm handler is swapped on each opening, because one button serves both
                // modes.
                btn_ok.onClick = this.BtnRepair;
                isReair = true;
            }
            else
            {
                tips.SetActive(false);
                btnLable.text = attackBtnText;
                title.text = attackTitleText;
                btn_ok.onClick = this.BtnCommit;
            }
            // Each opening starts from zero badges, whatever was chosen last time.
            slider.value = 0;
            SubBadgeNum = 0;
        }

        /// <summary>
        /// Chosen badge count. Only Update writes it, from the slider position, so the add and sub
        /// buttons affect it one frame late.
        /// </summary>
        uint SubBadgeNum;
        public void BtnAdd(GameObject go)
        {
            if (SubBadgeNum < badgeNum)
            {
                if (isReair && (float)flagHp / flagHpFull + (float)(SubBadgeNum / 10) > 1)
                {
                    return;
                }
                // Moves the slider one step of 1/badgeNum; with 4 badges each press adds 0.25.
                this.slider.value += (float)1 / badgeNum;
            }
        }

        public void BtnSub(GameObject go)
        {
            if (slider.value > 0)
            {
                this.slider.value -= (float)1 / badgeNum;
            }
        }
         
        public override void Update()
        {
            // In repair mode, when current health plus 10% per chosen badge goes past 110%, the
            // slider is pulled back one step per frame until it drops below that or reaches zero.
            if (isReair && (float)flagHp / flagHpFull + (float)SubBadgeNum / 10 > 1.1 && this.slider.value != 0)
            {
                this.slider.value = this.slider.value - (float)1 / badgeNum;
            }
            lab_subNum.text = SubBadgeNum + "/" + badgeNum;
            // Turns the slider position back into a count: with 3 badges a value of 0.667 gives 2.
            SubBadgeNum = (uint)Mathf.RoundToInt(slider.value * badgeNum);
            // Predicted health is current percent plus 10 per chosen badge, shown as 100% once it
            // reaches that: 65% with 2 badges shows 85%.
            if ((float)flagHp / flagHpFull * 100 + (float)(SubBadgeNum * 10) >= 100)
            {
                tips.text = "100%";
            }
            else
            {

                tips.text = ((float)flagHp / flagHpFull * 100 + (float)(SubBadgeNum * 10)) + "%";
            }
        }

        public void BtnRepair(GameObject go)
        {
            // Nothing is sent for zero badges. The dialog is not closed here; SiegeControl closes
            // it when a successful repair reply arrives.
            if (SubBadgeNum == 0)
            {
                return;
            }
            SiegeMode.Instance.Repair(SubBadgeNum);
            // After sending the repair, fresh badge and flag data are requested, and their replies
            // reach UpdateHandler.
            SiegeMode.Instance.RefreshBadgeNum();
            SiegeMode.Instance.RefreshSiegeGuild();
        }

        public void BtnCommit(GameObject go)
        {
            if (SubBadgeNum == 0)
            {
                return;
            }
            SiegeMode.Instance.Commit(SubBadgeNum);
            SiegeMode.Instance.RefreshBadgeNum();
            // The rank list is requested again five seconds after the commit rather than at once.
            vp_Timer.In(5, () =>
            {
                SiegeMode.Instance.RefreshRank();
            }, null);
        }

        public override void RegisterUpdateHandler()
        {
            SiegeMode.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            SiegeMode.Instance.dataUpdated -= UpdateHandler;
        }

        public void UpdateHandler(object sender, int code)
        {
            // Badge updates reset the cap to the full held count and rebuild the slider steps.
            // Guild updates replace the flag health used by the cap check and the percent label.
            // Other codes are ignored.
            switch (code)
            {
                case SiegeMode.UPDATE_BADGE_INFO:
                    badgeNum = SiegeMode.Instance.badgeNum;
                    this.slider.numberOfSteps = (int)badgeNum + 1;
                    break;
                case SiegeMode.UPDATE_SIEGE_GUILD:
                    flagHpFull = SiegeMode.Instance.flagHpFull;
                    flagHp = SiegeMode.Instance.flagHp;
                    break;
                default:
                    break;
            }
        }
    }
}
