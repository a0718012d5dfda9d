/*
 * Runs a spinning-arrow draw panel that shows per-slot rates, price tiers, remaining draws, a
 * countdown and a draw log, all read from the FortunecatMode singleton. OpenView asks
 * FortunecatControl for the panel data. The model's dataUpdated event then reaches DataUpdated,
 * whose code picks one of three paths: refresh the panel, spin to the won slot, or refresh the
 * log. A draw starts in OnYesClick, which picks a price, shows a confirm dialog and sends the draw
 * request. The result comes back as the spin code, and OnRotationEnd shows the won goods and
 * clears isPlaying, which holds back log refreshes while the five-second spin runs.
 */
namespace com.game.module.Fortunecat
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.SystemData;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.utils;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Manager;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class FortunecatDiamView : BaseView<FortunecatDiamView>
    {
        private UIScrollView scrollview;
        private UITable table;
        private Button btnchoice;
        private Button btntipsclose;
        private Button btnyes;
        private Button btnrule;
        private UILabel tabledescitem;
        private UILabel timetext;
        private UILabel texturedesc;
        private UILabel times;
        private UISprite arrow;
        /// <summary>
        /// Holds only the rate labels of active slot children, in child order, so
        /// UpdateTimeAndReward's rewardList index i maps to the i-th active slot.
        /// </summary>
        private List<UILabel> ratelist;
        private GameObject ratelistparent;
        /// <summary>
        /// Borrowed from the Fortunecatview singleton in Init, so this panel shows and hides an
        /// object that the other view also holds.
        /// </summary>
        private GameObject tips;
        private GameObject conditions1;
        private GameObject conditions2;
        private UILabel hint;
        private UITexture texture1;
        private UITexture texture2;
        private UILabel choicedesc1;
        private UILabel choicedesc2;
        private Button btn_one;
        private Button btn_two;
        private Button btn_three;
        private UIToggle skipanim;
        /// <summary>
        /// Starts at -1 so the first Update passes the one-second throttle at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1f;
        /// <summary>
        /// Zero-padding prefixes that GetDownCountStr resets and fills on each call.
        /// </summary>
        private string str1;
        private string str2;
        private string str3;
        /// <summary>
        /// Set when a draw is confirmed-for and cleared when the spin ends or the view opens; while
        /// true, log refreshes are delayed.
        /// </summary>
        private bool isPlaying;
        private const int ITEM_NUM = 8;
        /// <summary>
        /// 3240 degrees is nine full turns, added before the slot offset so the arrow spins several
        /// times before stopping.
        /// </summary>
        private const int TURN_ROTATION = 3240;
        /// <summary>
        /// Current 1-based price tier, set by the tier toggles or the clicked button's name; the
        /// default 1 selects priceList[0].
        /// </summary>
        private byte type = 1;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // The same id is passed to RulesView in OnRuleClick.
                return 0x184;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            this.choicedesc1 = this.FindInChild<UILabel>("choujiang/btn_choice/desc1");
            this.choicedesc2 = this.FindInChild<UILabel>("choujiang/btn_choice/desc2");
            this.ratelist = new List<UILabel>();
            this.scrollview = this.FindInChild<UIScrollView>("record/ScrollView");
            this.table = this.FindInChild<UITable>("record/ScrollView/Table");
            // Chains the scroll view's ResetPosition after each table reposition, so every
            // UpdateLog call also resets the log's scroll position.
            this.table.onReposition = (UITable.OnReposition) Delegate.Combine(this.table.onReposition, new UITable.OnReposition(this.scrollview.ResetPosition));
            // The template row is itself named "0", so UpdateLog finds it for log entry 0 and
            // reuses it, and clones it only for later entries.
            this.tabledescitem = this.FindInChild<UILabel>("record/ScrollView/Table/0");
            this.tabledescitem.text = string.Empty;
            this.texture1 = this.FindInChild<UITexture>("bg/Texture1");
            this.texture2 = this.FindInChild<UITexture>("bg/Texture2");
            this.texturedesc = this.FindInChild<UILabel>("bg/Label");
            this.btnchoice = this.FindInChild<Button>("choujiang/btn_choice");
            this.skipanim = this.FindInChild<UIToggle>("choujiang/skipanim");
            this.btn_one = this.FindInChild<Button>("choujiang/1");
            this.btn_two = this.FindInChild<Button>("choujiang/2");
            this.btn_three = this.FindInChild<Button>("choujiang/3");
            // One handler serves all three price buttons; OnYesClick tells them apart by the
            // clicked object's name.
            UIWidgetContainer.VoidDelegate onYesClick = new UIWidgetContainer.VoidDelegate(this.OnYesClick);
            this.btn_three.onClick = onYesClick;
            this.btn_two.onClick = onYesClick;
            this.btn_one.onClick = onYesClick;
            this.arrow = this.FindInChild<UISprite>("choujiang/bg/bgTexture/arrow");
            this.timetext = this.FindInChild<UILabel>("choujiang/time");
            this.times = this.FindInChild<UILabel>("choujiang/times");
            this.ratelistparent = base.FindChild("choujiang/items");
            this.tips = Singleton<Fortunecatview>.Instance.tips;
            this.tips.SetActive(false);
            this.conditions1 = NGUITools.FindChild(this.tips, "conditions1");
            this.conditions2 = NGUITools.FindChild(this.tips, "conditions2");
            this.hint = NGUITools.FindInChild<UILabel>(this.tips, "hint");
            this.btntipsclose = NGUITools.FindInChild<Button>(this.tips, "btn_close");
            this.btntipsclose.onClick = new UIWidgetContainer.VoidDelegate(this.OnTipsCloseClick);
            this.btnyes = NGUITools.FindInChild<Button>(this.tips, "btn_yes");
            this.btnyes.onClick = new UIWidgetContainer.VoidDelegate(this.OnYesClick);
            this.btnrule = this.FindInChild<Button>("showDescViewBtn");
            this.btnrule.onClick = new UIWidgetContainer.VoidDelegate(FortunecatDiamView.OnRuleClick);
            // Every tier toggle in both condition groups writes into the same type field through
            // OnTypeChange.
            for (int i = 0; i < this.conditions1.transform.childCount; i++)
            {
                this.conditions1.transform.GetChild(i).GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.OnTypeChange);
            }
            for (int j = 0; j < this.conditions2.transform.childCount; j++)
            {
                this.conditions2.transform.GetChild(j).GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.OnTypeChange);
            }
            // Inactive slot children are skipped, so they get no rate label and take no place in
            // ratelist.
            for (int k = 0; k < this.ratelistparent.transform.childCount; k++)
            {
                UILabel item = NGUITools.FindInChild<UILabel>(this.ratelistparent.transform.GetChild(k).gameObject, "desc");
                if (this.ratelistparent.transform.GetChild(k).gameObject.activeSelf)
                {
                    UISprite sprite = NGUITools.FindInChild<UISprite>(this.ratelistparent.transform.GetChild(k).gameObject, "background");
                    sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    // Adjacent slots share a background sprite in pairs: slots 0–1, 2–3, 4–5 and
                    // 6–7.
                    switch (k)
                    {
                        case 0:
                        case 1:
                            sprite.spriteName = "900101";
                            break;

                        case 2:
                        case 3:
                            sprite.spriteName = "900102";
                            break;

                        case 4:
                        case 5:
                            sprite.spriteName = "900103";
                            break;

                        case 6:
                        case 7:
                            sprite.spriteName = "900104";
                            break;
                    }
                    this.ratelist.Add(item);
                }
            }
        }

        public void OpenView()
        {
            // Cleared before opening so that a spin cut short by closing the view does not keep
            // holding back log refreshes.
            this.isPlaying = false;
            base.OpenView();
            // The reply comes back through DataUpdated. HandleAfterOpenView draws from whatever
            // pLuckyVo already holds at that moment.
            Singleton<FortunecatControl>.Instance.GiftLuckyCatInfoMsg();
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.choicedesc1, true);
            NGUITools.SetActive(this.choicedesc2, false);
            // These reads of pLuckyVo assume the model has already been filled by an earlier info
            // reply.
            this.UpdateTimeAndReward();
            this.UpdateConditions();
            this.UpdateLog();
            this.texturedesc.text = string.Format(LanguageManager.GetWord("FortunecatDiamView_300"), ColorConst.GreenText(Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString()));
            // Which of the two background textures is shown depends only on the first reward's
            // key.
            if ((Singleton<FortunecatMode>.Instance.pLuckyVo != null) && (Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[0].key == 900001))
            {
                NGUITools.SetActive(this.texture1, false);
                NGUITools.SetActive(this.texture2, true);
            }
            else
            {
                NGUITools.SetActive(this.texture1, true);
                NGUITools.SetActive(this.texture2, false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler. Both build a delegate from the same target and
            // method, so the -= removes the handler that += added.
            Singleton<FortunecatMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Handles three codes from the model, each covered by its own branch. UPDATE_CODE_1
        /// refreshes rates, tiers and texture, UPDATE_CODE_2 spins to the won slot, and
        /// UPDATE_CODE_3 refreshes the log. Other codes and other senders are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<FortunecatMode>.Instance)
            {
                if (code != Singleton<FortunecatMode>.Instance.UPDATE_CODE_1)
                {
                    if (code != Singleton<FortunecatMode>.Instance.UPDATE_CODE_2)
                    {
                        if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_3)
                        {
                            if (this.isPlaying)
                            {
                                // Five seconds matches the spin time in TurnToIndex, so the new
                                // log entry shows only after the arrow stops. The gameObject check
                                // skips the refresh if the view is gone by then.
                                vp_Timer.In(5f, () => { if (gameObject != null) UpdateLog(); });
                            }
                            else
                            {
                                this.UpdateLog();
                            }
                        }
                    }
                    else
                    {
                        // Defaults to slot 0 when no reward's val equals getrate. If several
                        // rewards share that val, the last match wins; for example vals {10000,
                        // 20000, 20000} with getrate 20000 give index 2.
                        int index = 0;
                        for (int i = 0; i < Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList.Count; i++)
                        {
                            if (Singleton<FortunecatMode>.Instance.getrate == Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[i].val)
                            {
                                index = i;
                            }
                        }
                        this.TurnToIndex(index);
                    }
                }
                else
                {
                    this.UpdateTimeAndReward();
                    this.UpdateConditions();
                    this.texturedesc.text = string.Format(LanguageManager.GetWord("FortunecatDiamView_400"), ColorConst.GreenText(Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString()));
                    if ((Singleton<FortunecatMode>.Instance.pLuckyVo != null) && (Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[0].key == 900001))
                    {
                        NGUITools.SetActive(this.texture1, false);
                        NGUITools.SetActive(this.texture2, true);
                    }
                    else
                    {
                        NGUITools.SetActive(this.texture1, true);
                        NGUITools.SetActive(this.texture2, false);
                    }
                }
            }
        }

        private void UpdateLog()
        {
            // Rows are looked up by their index name and cloned from the template only when
            // missing, so repeated calls rewrite existing rows rather than add new ones.
            for (int i = 0; i < Singleton<FortunecatMode>.Instance.PLuckyCatLoglist.Count; i++)
            {
                PCustomDataType.PLuckyCatLog pLuckyCatLog = Singleton<FortunecatMode>.Instance.PLuckyCatLoglist[i];
                GameObject go = NGUITools.FindChild(this.table.gameObject, i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(this.table.gameObject, this.tabledescitem.gameObject);
                    go.gameObject.name = i.ToString();
                }
                string str = "[4958c5]" + pLuckyCatLog.name + "[-]";
                string str2 = "[f96900]" + pLuckyCatLog.price + LanguageManager.GetWord("FortunecatDiamView_500");
                // Stored rates are in ten-thousandths, so a rate of 15000 is shown as 1.5.
                string str3 = "[f96900]" + (((float) pLuckyCatLog.rate) / 10000f) + "[-]";
                string str4 = "[f96900]" + pLuckyCatLog.num + BaseDataMgr.instance.GetDataById<SysItemVo>(pLuckyCatLog.goodsId).name + "[-]";
                go.GetComponent<UILabel>().text = "[9d7354]" + string.Format(LanguageManager.GetWord("FortunecatDiamView_600"), new object[] { str, str2, str3, str4 });
            }
            // Reposition lays out the rows and, through the delegate chained in Init, resets the
            // scroll view.
            this.table.Reposition();
        }

        private void UpdateTimeAndReward()
        {
            // Needs ratelist to hold at least as many labels as rewardList has entries; each val
            // is divided by 10000, so 25000 is shown as 2.5.
            for (int i = 0; i < Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList.Count; i++)
            {
                this.ratelist[i].text = (((float) Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[i].val) / 10000f) + LanguageManager.GetWord("FortunecatDiamView_700");
            }
        }

        public override void Update()
        {
            // The remaining-draws label is refreshed every frame, even before IsOpened is checked.
            // The colour turns red once times reaches sumTimes.
            if (Singleton<FortunecatMode>.Instance.pLuckyVo != null)
            {
                if (Singleton<FortunecatMode>.Instance.pLuckyVo.times < Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes)
                {
                    this.times.text = ColorConst.Color1Text(LanguageManager.GetWord("FortunecatDiamView_800")) + ColorConst.GreenText((Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes - Singleton<FortunecatMode>.Instance.pLuckyVo.times) + string.Empty);
                }
                else
                {
                    this.times.text = ColorConst.Color1Text(LanguageManager.GetWord("FortunecatDiamView_900")) + ColorConst.RedText((Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes - Singleton<FortunecatMode>.Instance.pLuckyVo.times) + string.Empty);
                }
            }
            if (!this.IsOpened)
            {
                return;
            }
            // The countdown is throttled to once per real-time second, using realtimeSinceStartup
            // so timeScale changes do not affect it.
            if (((Time.realtimeSinceStartup - this.lastUpdateDownCountTime) > 1f) && (this.timetext != null))
            {
                // This branch returns without updating lastUpdateDownCountTime, so once the end
                // time passes the ended text is rewritten every frame.
                if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
                {
                    this.timetext.text = ColorConst.RedText(LanguageManager.GetWord("FortunecatDiamView_1000"));
                    return;
                }
                this.timetext.text = ColorConst.Color1Text(LanguageManager.GetWord("FortunecatDiamView_1100")) + ColorConst.GreenText(this.GetDownCountStr());
                this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }

        public string GetDownCountStr()
        {
            if (Singleton<FortunecatMode>.Instance.pLuckyVo == null)
            {
                return string.Empty;
            }
            // Both timestamps go through TimeUtil.GetTime, so the span is the time left to
            // endTime.
            DateTime time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            uint endTime = Singleton<FortunecatMode>.Instance.pLuckyVo.endTime;
            DateTime time2 = TimeUtil.GetTime(endTime);
            TimeSpan span = time2 - time;
            if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
            {
                return LanguageManager.GetWord("FortunecatDiamView_1200");
            }
            this.str1 = null;
            this.str2 = null;
            this.str3 = null;
            // Each part of 9 or less gets a leading "0". For example, 1 h 5 min 30 s gives "01",
            // "05" and "30", each followed by its unit word.
            if (span.Hours <= 9)
            {
                this.str1 = "0";
            }
            if (span.Minutes <= 9)
            {
                this.str2 = "0";
            }
            if (span.Seconds <= 9)
            {
                this.str3 = "0";
            }
            // Only the Hours, Minutes and Seconds parts of the TimeSpan are used, so whole days in
            // the remaining time do not appear.
            return (this.str1 + span.Hours + LanguageManager.GetWord("FortunecatDiamView_1300") + this.str2 + span.Minutes + LanguageManager.GetWord("FortunecatDiamView_1400") + this.str3 + span.Seconds + LanguageManager.GetWord("FortunecatDiamView_1500"));
        }

        private void TurnToIndex(int index)
        {
            // With skip checked, the reward is shown at once and no tween runs.
            if (this.skipanim.value)
            {
                this.OnRotationEnd();
            }
            else
            {
                // 45 degrees per slot, so eight slots cover the full circle.
                float num = 45f;
                float num2 = num * index;
                Hashtable args = new Hashtable();
                // The rotation is negated so the arrow turns clockwise, with a further 2.5 degree
                // offset. For index 2: 3240 + 90 = 3330, so the target z is -3332.5.
                Vector3 vector = new Vector3(0f, 0f, ((TURN_ROTATION + num2) * -1f) - 2.5f);
                args.Add("time", 5f);
                args.Add("rotation", vector);
                args.Add("oncomplete", new Action(this.OnRotationEnd));
                args.Add("easeType", iTween.EaseType.easeOutCubic);
                // iTween calls OnRotationEnd after the 5-second ease-out, which ends the draw
                // cycle.
                iTween.RotateTo(this.arrow.gameObject, args);
            }
        }

        private void OnRotationEnd()
        {
            // Shows the goods from the model's latest draw result.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<FortunecatMode>.Instance.giftDrawLuckyCat.goodsId, Singleton<FortunecatMode>.Instance.giftDrawLuckyCat.num, 0, 0);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            this.isPlaying = false;
            NGUITools.SetActive(this.choicedesc1, true);
            NGUITools.SetActive(this.choicedesc2, false);
        }

        /// <summary>
        /// Runs for both the toggle being switched off and the one switched on; only the one
        /// switching on sets the tier.
        /// </summary>
        private void OnTypeChange(bool state)
        {
            if (state)
            {
                // The toggle object's name must parse as a byte, or byte.Parse throws; a toggle
                // named "2" selects priceList[1].
                this.type = byte.Parse(UIToggle.current.gameObject.name);
            }
        }

        private void UpdateConditions()
        {
            // Three or fewer prices use the conditions1 layout and more use conditions2. Slots
            // past the price count are hidden, and prices past the group's child count get no
            // slot.
            if (Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count <= 3)
            {
                for (int i = 0; i < this.conditions1.transform.childCount; i++)
                {
                    if (i < Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count)
                    {
                        this.conditions1.transform.GetChild(i).gameObject.SetActive(true);
                        UILabel label = NGUITools.FindInChild<UILabel>(this.conditions1.transform.GetChild(i).gameObject, "price");
                        uint num2 = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[i];
                        label.text = ColorConst.OrangeText(num2.ToString());
                    }
                    else
                    {
                        this.conditions1.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int j = 0; j < this.conditions2.transform.childCount; j++)
                {
                    if (j < Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count)
                    {
                        this.conditions2.transform.GetChild(j).gameObject.SetActive(true);
                        UILabel label2 = NGUITools.FindInChild<UILabel>(this.conditions2.transform.GetChild(j).gameObject, "price");
                        uint num4 = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[j];
                        label2.text = ColorConst.OrangeText(num4.ToString());
                    }
                    else
                    {
                        this.conditions2.transform.GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
            this.hint.text = "[9d7354]" + string.Format(LanguageManager.GetWord("FortunecatDiamView_1600"), ColorConst.GreenText(Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString()));
        }

        private void OnYesClick(GameObject obj)
        {
            // Exact equality with sumTimes blocks further draws. The early return leaves the tips
            // panel as it is, because the tips.SetActive(false) at the end is skipped.
            if (Singleton<FortunecatMode>.Instance.pLuckyVo.times == Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes)
            {
                MessageManager.Show(LanguageManager.GetWord("FortunecatDiamView_1700"), MessageManager.ShowType.NORMAL);
                NGUITools.SetActive(this.choicedesc1, true);
                NGUITools.SetActive(this.choicedesc2, false);
                return;
            }
            else
            {
                // Set before the confirm dialog is answered, so declining the dialog still leaves
                // isPlaying true until the next spin ends or the view reopens.
                this.isPlaying = true;
                uint price = 0;
                // The clicked button's name is the 1-based price tier, so buttons "1", "2" and "3"
                // pick priceList[0..2]. A name that isn't a byte keeps the tier chosen by the
                // toggles, and a tier beyond priceList.Count is out of range.
                byte tier;
                if (byte.TryParse(obj.name, out tier))
                {
                    this.type = tier;
                }
                // type is 1-based, so tier 1 reads priceList[0].
                price = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[this.type - 1];
                NGUITools.SetActive(this.choicedesc1, false);
                NGUITools.SetActive(this.choicedesc2, true);
                string context = string.Format(LanguageManager.GetWord("FortunecatDiamView_1800"), price);
                this.choicedesc2.text = price.ToString();
                // The delegate captures this price, so the draw request uses the tier chosen at
                // click time even if the toggles change before the dialog is confirmed.
                ConfirmMgr.Instance.ShowCommonAlert2(context, string.Empty, delegate {
                    Singleton<FortunecatControl>.Instance.GiftDrawLuckyCatMsg(Singleton<FortunecatMode>.Instance.pLuckyVo.id, price);
                }, string.Empty, null, string.Empty);
            }
            // Reached only on the draw path; it hides the tips panel whether OnYesClick came from
            // a price button or from the tips' own yes button.
            this.tips.SetActive(false);
        }

        private void OnTipsCloseClick(GameObject t)
        {
            // Closing the tips also restores the default choice caption that a started draw had
            // swapped out.
            this.tips.SetActive(false);
            NGUITools.SetActive(this.choicedesc1, true);
            NGUITools.SetActive(this.choicedesc2, false);
        }

        private static void OnRuleClick(GameObject r)
        {
            RulesView.instance.ShowWindow(0x184, null);
        }
    }
}
