/*
 * Shows the treasure bag panel: labels for resets, time left, prices and draw counts, a grid of
 * the chosen goods, the player's own and the global draw logs, and extra rewards tied to draw
 * counts. Every value is read from the info held by the TreasureBagMode singleton. The panel is
 * filled on open, and again whenever that mode raises dataUpdated with a code; each code refreshes
 * only its own part. Buttons either call TreasureBagControl (start a draw with the chosen count,
 * reset after confirmation, claim an extra reward) or open the choose or mall views. Log and
 * reward rows are cloned from template children named "0", and later refreshes find them again by
 * their index names.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.TreasureBag
{
    public class TreasureBagView : BaseView<TreasureBagView>
    {
        private UILabel       lab_remainTime;
        private UILabel       lab_remainResetTimes;
        private UILabel       lab_resetPrice;
        private UILabel       lab_rewardTimes;
        private UILabel       lab_remainRewardTimes;
        private UILabel       lab_pay;
        private Button        btn_pay;
        private Button        btn_start;
        private Button        btn_reset;
        private Button        btn_open;
        private Button        btn_close;
        private UIGrid        grid_choose;
        private UIGrid        grid_myLog;
        private UIGrid        grid_extraReward;
        private UIGrid        grid_globalLog;
        private GameObject    extraItem;
        private GameObject    myLog;
        private GameObject    globalLog;
        private GameObject    togCount;
        private UIToggle      tog1;
        private UIToggle      tog10;
        private UIToggle      tog50;
        private UIToggle      lastcurrent;
        /// <summary>
        /// Draw count sent by the start button. It starts at 1, and the count toggles set it to 1,
        /// 10 or 50.
        /// </summary>
        private byte          val = 1;
        /// <summary>
        /// Scratch fields reused by the update methods; each holds only the last row touched and
        /// carries nothing between calls.
        /// </summary>
        private ItemContainer item;
        private UILabel       label;
        private GameObject    obj;
        public override string url
        {
            get { return "UI/TreasureBag/TreasureBagView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney {
            get { return true; }
        }

        /// <summary>
        /// Read afresh on each access, so every refresh sees whatever info the mode holds at that
        /// moment.
        /// </summary>
        private TreasureBagInfoMsg_120_1 info
        {
            get { return Singleton<TreasureBagMode>.Instance.info; }
        }

        protected override void Init()
        {
            lab_remainTime        = FindInChild<UILabel>("left/time/time");
            lab_remainResetTimes  = FindInChild<UILabel>("left/labReset/times");
            lab_resetPrice        = FindInChild<UILabel>("left/labReset");
            lab_rewardTimes       = FindInChild<UILabel>("left/rewardLog");
            lab_remainRewardTimes = FindInChild<UILabel>("left/rewardTime");
            // Template rows (child "0") that UpdateMyLog and UpdateGlobalLog clone for further
            // entries.
            myLog                 = FindChild("left/scrollView/rewardGrid/0");
            globalLog             = FindChild("right/logScrollView/grid/0");
            btn_close             = FindInChild<Button>("btn_close");
            btn_close.onClick     = o => { CloseView(); };
            lab_pay               = FindInChild<UILabel>("left/time/pay");
            btn_pay               = FindInChild<Button>("left/btn_pay");
            // Opening the mall on its pay tab also closes this panel.
            btn_pay.onClick       = o1 =>
            {
                Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                CloseView();
            };
            btn_open = FindInChild<Button>("left/btn_open");
            btn_open.onClick = o =>
            {
                Singleton<TreasureBagChooseView>.Instance.OpenView();
            };
            btn_reset = FindInChild<Button>("left/btn_reset");
            btn_reset.onClick = ResetOnClick;
            btn_start = FindInChild<Button>("left/btn_start");
            btn_start.onClick = o =>
            {
                // Sends the count currently held in val, so the last toggle switched on decides
                // it.
                Singleton<TreasureBagControl>.Instance.write_120_4(val);
            };
            grid_choose        = FindInChild<UIGrid>("left/chooseGrid");
            grid_myLog         = FindInChild<UIGrid>("left/scrollView/rewardGrid");
            grid_extraReward   = FindInChild<UIGrid>("right/rewardScrollView/grid");
            grid_globalLog     = FindInChild<UIGrid>("right/logScrollView/grid");
            // Template that UpdateExtraReward clones when a reward index has no row yet.
            extraItem          = FindChild("right/rewardScrollView/grid/0");
            // The choose view is given a node inside this prefab as its gameObject, so this must
            // be set before btn_open can open it.
            Singleton<TreasureBagChooseView>.Instance.gameObject = FindChild("ChooseView");
            togCount = FindChild("left/count");
            // Kept hidden until the mode reports a selection; HandleAfterOpenView and
            // UpdateHandler show it when isChoose is true.
            togCount.SetActive(false);
            tog1     = FindInChild<UIToggle>("left/count/1");
            tog10    = FindInChild<UIToggle>("left/count/10");
            tog50    = FindInChild<UIToggle>("left/count/50");
            // All three toggles share one handler, which tells them apart through
            // UIToggle.current.
            tog1.onStateChange = tog10.onStateChange = tog50.onStateChange = OnTogStateChange;
        }

        private void OnTogStateChange(bool state)
        {
            // Events with state false are ignored, so switching a toggle off never changes val.
            if (state)
            {
                if (UIToggle.current == tog1)
                {
                    val = 1;
                }
                else if (UIToggle.current == tog10)
                {
                    val = 10;
                }
                else if (UIToggle.current == tog50)
                {
                    val = 50;
                }
            }
        }

        private void ResetOnClick(GameObject go)
        {
            // write_120_5 runs only from the alert's OK callback, so cancelling sends nothing.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TreasureBagView_1000"), "ResetTreasureBag", () => { Singleton<TreasureBagControl>.Instance.write_120_5(); });
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, otherwise a closed view would keep
            // receiving mode updates.
            Singleton<TreasureBagMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TreasureBagMode>.Instance.dataUpdated -= UpdateHandler;
        }

        protected override void HandleAfterOpenView()
        {
            // With no selection only the open button shows. Once a selection exists, reset, start,
            // the count toggles and the reset price take its place.
            btn_open.SetActive(!Singleton<TreasureBagMode>.Instance.isChoose);
            btn_reset.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
            btn_start.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
            togCount.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
            NGUITools.SetActive(lab_resetPrice, Singleton<TreasureBagMode>.Instance.isChoose);
            // The panel is first filled from the info already cached in the mode, and write_120_1
            // is called only afterwards; later data arrives through UpdateHandler.
            UpdateInfo();
            UpdateSelect();
            UpdateMyLog();
            UpdateGlobalLog();
            UpdateExtraReward();
            Singleton<TreasureBagControl>.Instance.write_120_1();
        }

        /// <summary>
        /// Code 1 redraws everything except the player's log, and code 4 redraws the chosen goods
        /// and the buttons. Code 5 returns to the unchosen state, code 6 updates the player's log
        /// and draw counts, code 7 the global log and code 8 the extra rewards. Any other code does
        /// nothing.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == 1)
            {
                btn_open.SetActive(!Singleton<TreasureBagMode>.Instance.isChoose);
                btn_reset.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                btn_start.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                togCount.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                NGUITools.SetActive(lab_resetPrice, Singleton<TreasureBagMode>.Instance.isChoose);
                UpdateInfo();
                UpdateSelect();
                UpdateGlobalLog();
                UpdateExtraReward();
            }
            else if (code == 5)
            {
                // Code 5 restores the no-selection buttons and empties the chosen grid, whatever
                // isChoose holds.
                btn_start.SetActive(false);
                togCount.SetActive(false);
                btn_open.SetActive(true);
                btn_reset.SetActive(false);
                NGUITools.SetActive(lab_resetPrice, false);
                ClearSelect();
                lab_remainResetTimes.text = string.Format(LanguageManager.GetWord("TreasureBagView_100"), info.resetTimes);
            }
            else if (code == 6)
            {
                UpdateMyLog();
                lab_rewardTimes.text       = string.Format(LanguageManager.GetWord("TreasureBagView_300"), info.drawTimes);
                lab_remainRewardTimes.text = string.Format(LanguageManager.GetWord("TreasureBagView_400"), info.remainDrawTimes);
            }
            else if (code == 7)
            {
                UpdateGlobalLog();
            }
            else if (code == 4)
            {
                UpdateSelect();
                btn_open.SetActive(!Singleton<TreasureBagMode>.Instance.isChoose);
                btn_reset.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                btn_start.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                togCount.SetActive(Singleton<TreasureBagMode>.Instance.isChoose);
                NGUITools.SetActive(lab_resetPrice, Singleton<TreasureBagMode>.Instance.isChoose);
            }
            else if (code == 8)
            {
                UpdateExtraReward();
            }
        }

        private void UpdateInfo()
        {
            lab_remainResetTimes.text = string.Format(LanguageManager.GetWord("TreasureBagView_100"), info.resetTimes);
            // expire is cast to int and the server timestamp is subtracted; for example, expire
            // 90000 at timestamp 3600 passes 86400 to the formatter.
            lab_remainTime.text       = TimeUtil.GetTimeDdHh((int)info.expire - ServerTime.Instance.Timestamp);
            lab_resetPrice.text       = string.Format(LanguageManager.GetWord("TreasureBagView_200"), info.resetDiam);
            // Unlike the other labels, this text is the number followed by the word rather than a
            // format string.
            lab_pay.text              = info.payDiam + LanguageManager.GetWord("TreasureBagView_1100");
            lab_rewardTimes.text      = string.Format(LanguageManager.GetWord("TreasureBagView_300"), info.drawTimes);
            lab_remainRewardTimes.text = string.Format(LanguageManager.GetWord("TreasureBagView_400"), info.remainDrawTimes);
        }

        private void UpdateSelect()
        {
            // Goods from every selected entry are laid out flat into slots "0", "1" and so on, in
            // order; two entries with 3 and 2 goods fill slots 0 to 4.
            if (info.selected.Count > 0)
            {
                int index = 0;
                for (int i = 0; i < info.selected.Count; i++)
                {
                    for (int j = 0; j < info.selected[i].goodsList.Count; j++)
                    {
                        // Slots must already exist under grid_choose. AddMissingComponent reuses a
                        // container already on the slot instead of adding a second one.
                        item = grid_choose.FindChild(index.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                        item.setGoods(info.selected[i].goodsList[j].id, 0, true);
                        item.SetBind(info.selected[i].goodsList[j].bind);
                        item.setItemCount(info.selected[i].goodsList[j].count, true, false);
                        item.updateGoodsSprite();
                        index++;
                    }
                }
                index = 0;
                grid_choose.Reposition();
            }
            else
            {
                ClearSelect();
            }
        }

        /// <summary>
        /// Clears slots "0" to "9", skipping any slot that has no ItemContainer.
        /// </summary>
        private void ClearSelect()
        {
            ItemContainer item;
            for (int i = 0; i < 10; i++)
            {
                item = grid_choose.FindInChild<ItemContainer>(i.ToString());
                if (item != null)
                {
                    item.Clear();
                }
            }
        }

        private void UpdateMyLog()
        {
            // Only the first 20 entries are drawn. A label named by its index is reused if
            // present; otherwise it is cloned from the template and renamed so the next refresh
            // finds it.
            for (int i = 0; i < info.myDrawLog.Count && i < 20; i++)
            {
                label = grid_myLog.FindInChild<UILabel>(i.ToString());
                if (label == null)
                {
                    label      = NGUITools.AddChild(grid_myLog.gameObject, myLog).GetComponent<UILabel>();
                    label.name = i.ToString();
                }
                NGUITools.SetActive(label, true);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.myDrawLog[i].id);
                // ColorStrings is indexed by the item's colour minus one, so colour 1 takes the
                // first entry.
                label.text = LanguageManager.GetWord("TreasureBagView_1300") + ColorUtils.ColorStrings[vo.color - 1] + vo.name + "*" + info.myDrawLog[i].count;
            }
            grid_myLog.Reposition();
        }

        private void UpdateGlobalLog()
        {
            for (int i = 0; i < info.globalDrawLog.Count && i < 20; i++)
            {
                label = grid_globalLog.FindInChild<UILabel>(i.ToString());
                if (label == null)
                {
                    label      = NGUITools.AddChild(grid_globalLog.gameObject, globalLog).GetComponent<UILabel>();
                    label.name = i.ToString();
                }
                NGUITools.SetActive(label, true);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.globalDrawLog[i].goodsId);
                // The format string takes only the drawer's name; the coloured item name and count
                // are appended after it.
                label.text = string.Format(LanguageManager.GetWord("TreasureBagView_500"), info.globalDrawLog[i].name) + ColorUtils.ColorStrings[vo.color - 1] + vo.name + "*" + info.globalDrawLog[i].num;
            }
            grid_globalLog.Reposition();
        }

        private void UpdateExtraReward()
        {
            // Unlike the logs, this has no cap: one row is ensured for each reward in the info.
            for (int i = 0; i < info.extraReward.Count; i++)
            {
                obj = grid_extraReward.FindChild(i.ToString());
                if (obj == null)
                {
                    obj      = NGUITools.AddChild(grid_extraReward.gameObject, extraItem);
                    obj.name = i.ToString();
                }
                obj.SetActive(true);
                Button btn = NGUITools.FindInChild<Button>(obj, "btn");
                // States 0 and 2 leave the button disabled with different labels, and state 1
                // enables it. Any other state leaves the button as it was.
                switch (info.extraReward[i].state)
                {
                    case 0:
                        btn.isEnabled = false;
                        btn.label.text = LanguageManager.GetWord("TreasureBagView_1400");
                        break;
                    case 1:
                        btn.isEnabled = true;
                        btn.background.color = Color.white;
                        btn.label.text = LanguageManager.GetWord("TreasureBagView_1500");
                        break;
                    case 2:
                        btn.isEnabled = false;
                        btn.label.text = LanguageManager.GetWord("TreasureBagView_1600");
                        break;
                }
                // Copying times into a per-iteration local gives each click closure its own value;
                // capturing i would leave every button reading the loop's final index.
                byte value = info.extraReward[i].times;
                btn.onClick = o => { Singleton<TreasureBagControl>.Instance.write_120_6(value); };
                // This local hides the field of the same name.
                var item = obj.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
                item.setGoods(info.extraReward[i].goodsId, 0, true);
                item.setItemCount(info.extraReward[i].num, true, false);
                item.updateGoodsSprite();
                obj.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("TreasureBagView_600"), value);
            }
        }
    }
}
