/*
 * Runs a three-reel slot-machine lottery window with activity tabs, a price display, a countdown,
 * a short log of recent wins and a prize storage panel. Init wires the buttons and reel slots,
 * then initMenu builds one tab per entry in LordTreasureMode.infoList and selects the first, which
 * leads into SelectActivity to load price, prize icons and reel contents. Pay sends the spin
 * request and starts TurnToIndex; a result event from the model (code 2) also starts a spin, and
 * OnRotationEnd shows the won goods and refreshes the log. The isPlaying flag is the shared state
 * that blocks closing, tab switching and paying while reels turn. The skip-animation toggle is
 * stored in LordTreasureMode and makes TurnToIndex return at once, so OnRotationEnd is then called
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.sound;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.LordTreasure
{
    public class LordTreasureView : BaseView<LordTreasureView>
    {
        public override string url
        {
            get
            {
                return "UI/LordTreasure/LordTreasureView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


        public override void CloseView()
        {
            base.CloseView();
        }

        // 左侧转盘奖品列表
        UIGrid grid;

        public GameObject itemL;
        public GameObject itemR;
        public GameObject itemC;
        public GameObject camera;
        /// <summary>
        /// Filled in Init with one entry per child of the prize grid, so the grid may hold at most
        /// four children or the index overflows.
        /// </summary>
        GameObject[] PreciousRewardItem = new GameObject[4];

        /// <summary>
        /// Maps gamble id to its tab toggle; used to force the current tab back on during a spin
        /// and to switch tabs when a result arrives for another activity. A duplicate id makes Add
        /// throw.
        /// </summary>
        Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();

        Button button;
        //仓库按钮
        Button btn_warehouse;

        UISprite priceSprite;
        UILabel priceLab;
        /// <summary>
        /// Slots per reel; Init rotates slot i by 45*(i-1) degrees, so eight slots cover the full
        /// 360.
        /// </summary>
        const int ITEM_NUM = 8;
        /// <summary>
        /// Reels turn to -1800 degrees, five whole turns (5 × 360), ending on the same angle as the
        /// start, which is why results are written into slot "1".
        /// </summary>
        const int TURN_POSITION = 1800;

        private PCustomDataType.PGamble _pvo;

        /// <summary>
        /// The setter mirrors the selected activity into LordTreasureMode.currGambleVO so the model
        /// sees the same selection.
        /// </summary>
        PCustomDataType.PGamble PGambleVo
        {
            get
            {
                return _pvo;
            }
            set
            {
                _pvo = value;
                Singleton<LordTreasureMode>.Instance.currGambleVO = _pvo;
            }
        }

        PCustomDataType.PGambleLog curLog;

        UILabel time_label;
        UIToggle isJumpAnima;
        UIToggle IsJumpAniam
        {
            get
            {
                return isJumpAnima;
            }
        }

        /// <summary>
        /// Callback of the skip-animation toggle; Init reads the value back from the model, so the
        /// choice persists across reopenings.
        /// </summary>
        void JumpAnima(bool state)
        {
            Singleton<LordTreasureMode>.Instance.isJumpAnima = state;
        }

        bool isPlaying = false;
        protected override void Init()
        {
            //规则
            FindInChild<Button>("LordTreasure/rule").onClick = (GameObject o) => { RulesView.instance.ShowWindow(331); };
            time_label = FindInChild<UILabel>("LordTreasure/left/time");
            time_label.text = string.Empty;
            camera = FindChild("LordTreasure/left/laohujibg/camera");


            Singleton<RewardWareHouseView>.Instance.go = FindChild("RewardWareHouse");
            Singleton<RewardWareHouseView>.Instance.go.SetActive(false);
            priceSprite = FindInChild<UISprite>("LordTreasure/left/laohujibg/price/Sprite");
            priceLab = FindInChild<UILabel>("LordTreasure/left/laohujibg/price");
            isJumpAnima = FindInChild<UIToggle>("ckb_jumpanima");
            isJumpAnima.onStateChange = JumpAnima;
            isJumpAnima.value = Singleton<LordTreasureMode>.Instance.isJumpAnima;

            // Closing is ignored while the reels are spinning.
            FindInChild<Button>("LordTreasure/btn_close").onClick = (GameObject e) =>
            {
                if (!isPlaying)
                {
                    CloseView();
                }
            };

            btn_warehouse = FindInChild<Button>("LordTreasure/left/warehouse");
            // The storage panel lives under this view's "RewardWareHouse" child; the reel camera
            // is hidden while it is open, and the panel's close button turns it back on through
            // the public camera field.
            btn_warehouse.onClick = (GameObject o) =>
            {
                Singleton<RewardWareHouseView>.Instance.HandleAfterOpenView();
                Singleton<RewardWareHouseView>.Instance.go.SetActive(true);
                camera.SetActive(false);
            };

            button = FindInChild<Button>("LordTreasure/left/laohujibg/btn");
            button.onClick = Pay;

            itemC = FindChild("LordTreasure/left/laohujibg/camera/Center/Items");
            itemL = FindChild("LordTreasure/left/laohujibg/camera/Left/Items");
            itemR = FindChild("LordTreasure/left/laohujibg/camera/Right/Items");

            // Slots are children named "1" to "8"; e.g. i=1 sits at 0°, i=3 at 90°, i=8 at 315°.
            for (int i = 1; i <= ITEM_NUM; i++)
            {
                var c = NGUITools.FindChild(itemC, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                var l = NGUITools.FindChild(itemL, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                var r = NGUITools.FindChild(itemR, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();


                c.gameObject.transform.localEulerAngles = new Vector3(45 * (i - 1), 0, 0);
                l.gameObject.transform.localEulerAngles = new Vector3(45 * (i - 1), 0, 0);
                r.gameObject.transform.localEulerAngles = new Vector3(45 * (i - 1), 0, 0);
            }

            grid = FindInChild<UIGrid>("LordTreasure/left/PreciousReward/grid");
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                PreciousRewardItem[i] = FindChild("LordTreasure/left/PreciousReward/grid" + i.ToString());
            }

            // Runs last because it selects the first activity, whose handler fills the price and
            // reels set up above.
            initMenu();
        }

        /// <summary>
        /// Type 1 maps to tab "0" and any other type to tab "1". Each assignment replaces
        /// onStateChange, so if two entries share a type the later one owns that tab. The list must
        /// hold at least one entry for listGamble[0].
        /// </summary>
        private void initMenu()
        {
            List<PCustomDataType.PGamble> listGamble = Singleton<LordTreasureMode>.Instance.infoList;
            for (int i = 0; i < listGamble.Count; i++)
            {
                PCustomDataType.PGamble pvo = listGamble[i];
                UIToggle toggle;
                if (pvo.type == 1)
                {
                    toggle = FindInChild<UIToggle>("LordTreasure/function/0");
                    toggle.SetActive(true);
                }
                else {
                    toggle = FindInChild<UIToggle>("LordTreasure/function/1");
                    toggle.SetActive(true);
                }
                toggle.onStateChange = (bool e) =>
                {
                    if (e)
                    {
                        // During a spin, switching is undone by turning the current activity's tab
                        // back on.
                        if (this.isPlaying)
                        {
                            this.toggleDic[this.PGambleVo.id].value = true;
                            return;
                        }
                        this.SelectActivity(pvo);
                    }
                };
                toggleDic.Add(pvo.id, toggle);
            }
            PCustomDataType.PGamble PgambleVo = listGamble[0];
            toggleDic[PgambleVo.id].value = true;
            // With a single activity the highlight and background are hidden so the lone tab does
            // not look selectable.
            if (toggleDic.Count == 1)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(toggleDic[PgambleVo.id].gameObject, "hightlight"), false);
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(toggleDic[PgambleVo.id].gameObject, "background"), false);
            }
        }

        /// <summary>
        /// Compares by reference, so reselecting the same object does nothing.
        /// </summary>
        private void SelectActivity(PCustomDataType.PGamble pvo)
        {
            if (PGambleVo == pvo)
                return;
            SetLordTimeValue();
            // CancelAll with the method name clears any earlier countdown timer before a new one
            // is started. That timer ticks every second, repeating once per remaining second:
            // expire 1000 with server time 940 gives 60 ticks.
            vp_Timer.CancelAll("SetLordTimeValue");
            vp_Timer.In(1f, SetLordTimeValue, (int)pvo.expire - ServerTime.Instance.Timestamp, 1f, null);
            PGambleVo = pvo;
            if (pvo.type == 1)
                priceSprite.spriteName = "icon_ls_1";
            else
                priceSprite.spriteName = "icon_bz_1";
            priceLab.text = pvo.price.ToString();
            resetItems(pvo.treasureReward);
            Singleton<LordTreasureControl>.Instance.GetStorageList(pvo.id);
            // The reels are filled 0.2 s later rather than in this call.
            vp_Timer.In(0.2f, setRoller);

            UpdateLog();
        }

        /// <summary>
        /// Requests activity info, then fills up to three labels from the current log. Label i is
        /// shown only if the log has more than i entries (two entries: labels 0 and 1 shown, 2
        /// hidden). Each line uses the first goods of the entry for its count and coloured name.
        /// </summary>
        private void UpdateLog()
        {
            Singleton<LordTreasureControl>.Instance.SendActivityInfo();
            List<PCustomDataType.PGambleLog> log = Singleton<LordTreasureMode>.Instance.Curlog();
            for (int i = 0; i < 3; i++)
            {
                UILabel label = FindInChild<UILabel>("LordTreasure/right/tips/ScrollView/Grid/" + i.ToString());
                label.text = string.Empty;
                NGUITools.SetActive(label, i + 1 <= log.Count);
                if (log == null || i + 1 > log.Count)
                    continue;
                string nameColor;
                string textColor;
                GoodsConst.GetNameColor(log[i].list[0].id, out nameColor, out textColor);
                label.text = string.Format(LanguageManager.GetWord("LordTreasureView_200"), log[i].name, log[i].list[0].count, ColorUtils.GetColorText(textColor, nameColor));
            }
        }

        /// <summary>
        /// Walks the reward ids from the last index down to 0, filling the prize slot whose name is
        /// that index.
        /// </summary>
        private void resetItems(List<uint> reward)
        {
            int i = reward.Count;
            while (--i > -1)
            {
                var go = FindChild("LordTreasure/left/PreciousReward/grid/" + i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                go.setGoods(reward[i], 0, true, 0);
                go.SetBind(0);
                go.updateGoodsSprite(true);
            }
        }
        /// <summary>
        /// Only slot "1" of each reel shows a meaningful result; slots 2 to 8 get random storage
        /// ids as filler. Reward index 0 goes to the left reel, 1 to the centre and 2 to the right.
        /// While spinning, the pending result is used; when idle, the activity's last reward, or
        /// random ids if there is none.
        /// </summary>
        private void setRoller()
        {
            if (isPlaying)
            {
                var lastLottery = Singleton<LordTreasureMode>.Instance.GetNextReward();
                setInfo(itemC.transform.Find("1").GetComponent<ItemContainer>(), lastLottery.reward[1]);
                setInfo(itemR.transform.Find("1").GetComponent<ItemContainer>(), lastLottery.reward[2]);
                setInfo(itemL.transform.Find("1").GetComponent<ItemContainer>(), lastLottery.reward[0]);
            }
            else
            {
                if (PGambleVo.lastReward.Count <= 0)
                {
                    setInfo(itemC.transform.Find("1").GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                    setInfo(itemR.transform.Find("1").GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                    setInfo(itemL.transform.Find("1").GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                }
                else
                {
                    setInfo(itemC.transform.Find("1").GetComponent<ItemContainer>(), PGambleVo.lastReward[1]);
                    setInfo(itemR.transform.Find("1").GetComponent<ItemContainer>(), PGambleVo.lastReward[2]);
                    setInfo(itemL.transform.Find("1").GetComponent<ItemContainer>(), PGambleVo.lastReward[0]);
                }
            }

            for (int i = 2; i <= ITEM_NUM; i++)
            {
                setInfo(itemC.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                setInfo(itemR.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                setInfo(itemL.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
            }
        }

        private void setInfo(ItemContainer go, uint itemId)
        {
            go.SetActive(true);
            go.setGoods(itemId, 0, true, 0);
            go.SetBind(0);
            go.updateGoodsSprite(true);
        }
        //判断 获得的物品
        private List<uint> GetCurReset(List<uint> Reward)
        {
            // Turns three reel ids into [id, number]: all three equal gives [id, 9]; exactly two
            // equal gives the matching id and 4 (e.g. [5,5,7] → [5,4], [5,7,7] → [7,4]); all
            // different gives the middle id and 1. Any list that is null or not three long gives
            // an empty list.
            List<uint> retList = new List<uint>();
            if (Reward != null && Reward.Count == 3)
            {
                uint one = Reward[0];
                uint two = Reward[1];
                uint three = Reward[2];

                if (one == two && one == three)
                {
                    retList.Add(one);
                    retList.Add(9);
                }
                else if ((one == two && two != three) || (one == three && one != two))
                {
                    retList.Add(one);
                    retList.Add(4);
                }
                else if (one != two && two == three)
                {
                    retList.Add(two);
                    retList.Add(4);
                }
                else
                {
                    retList.Add(two);
                    retList.Add(1);
                }
            }
            return retList;
        }

        protected override void HandleAfterOpenView()
        {
            // Subscribed only while open; HandleBeforeCloseView unsubscribes and stops the
            // countdown so a closed view gets no updates.
            Singleton<LordTreasureMode>.Instance.dataUpdatedWithParam += DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("SetLordTimeValue");
            Singleton<LordTreasureMode>.Instance.dataUpdatedWithParam -= DataUpdated;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Code 1 restarts the countdown from the updated entry with the same type as the current
        /// activity; code 2 is a spin result; code 3 is ignored.
        /// </summary>
        private void DataUpdated(object sender, int code, object param)
        {
            switch (code)
            {
                case 1:
                    if (PGambleVo != null)
                    {
                        if (Singleton<LordTreasureMode>.Instance.infoList.Find(o => o.type == PGambleVo.type) != null)
                        {
                            SetLordTimeValue();
                            vp_Timer.CancelAll("SetLordTimeValue");
                            vp_Timer.In(1f, SetLordTimeValue, (int)Singleton<LordTreasureMode>.Instance.infoList.Find(o => o.type == PGambleVo.type).expire - ServerTime.Instance.Timestamp, 1f, null);
                        }
                    }
                    break;
                case 2:
                    // After Pay has started the reels, the result needs no further action here;
                    // the running tween finishes the round.
                    if (isPlaying)
                        return;
                    Proto.GiftDoGambleMsg_29_94 currGamble = Singleton<LordTreasureMode>.Instance.GetNextReward();
                    if (currGamble.id != PGambleVo.id)
                    {
                        // A result for another activity switches tabs first, which runs
                        // SelectActivity while isPlaying is still false.
                        toggleDic[currGamble.id].value = true;
                    }
                    
                    TurnToIndex();
                    if (isJumpAnima.value)
                    {
                        // With animations skipped, TurnToIndex did nothing, so the round is
                        // finished at once.
                        OnRotationEnd();
                    }
                    break;

                case 3:
                    break;
            }
        }

        /// <summary>
        /// All three reels turn to the same angle over the given time with easeOutCubic, but only
        /// the centre tween has an oncomplete, so OnRotationEnd runs once per spin. setRoller runs
        /// one second in, while isPlaying is true, to place the result into slot "1" mid-spin.
        /// </summary>
        void TurnToIndex(float time = 5f)
        {
            if (isJumpAnima.value)
                return;
            isPlaying = true;
            Vector3 rotationTo = new Vector3(-TURN_POSITION, 0, 0);
            Hashtable turnningArgs = new Hashtable();
            turnningArgs.Add("time", time);
            turnningArgs.Add("rotation", rotationTo);
            turnningArgs.Add("oncomplete", new Action(OnRotationEnd));
            turnningArgs.Add("easeType", iTween.EaseType.easeOutCubic);

            Hashtable otherArgs = new Hashtable();
            otherArgs.Add("time", time);
            otherArgs.Add("rotation", rotationTo);
            otherArgs.Add("easeType", iTween.EaseType.easeOutCubic);

            iTween.RotateTo(itemC, turnningArgs);
            iTween.RotateTo(itemL, otherArgs);
            iTween.RotateTo(itemR, otherArgs);
            vp_Timer.In(1f, setRoller);
            SoundMgr.Instance.PlayUIAudio("3026", 0f, false);
        }

        /// <summary>
        /// Resets isPlaying and the button before checking for a result, so a missing result still
        /// unlocks the window. With animations skipped the reels never moved, so the result is
        /// written into slot "1" here; addComplete follows once every goods entry has been queued.
        /// </summary>
        private void OnRotationEnd()
        {
            isPlaying = false;
            button.isEnabled = true;
            Proto.GiftDoGambleMsg_29_94 currGamble = Singleton<LordTreasureMode>.Instance.currGamble;
            if (currGamble == null) return;
            for (int i = 0; i < currGamble.goodsList.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(currGamble.goodsList[i].id, currGamble.goodsList[i].count, 0, 0);
            }
            if (isJumpAnima.value)
            {
                setInfo(itemC.transform.Find("1").GetComponent<ItemContainer>(), currGamble.reward[1]);
                setInfo(itemR.transform.Find("1").GetComponent<ItemContainer>(), currGamble.reward[2]);
                setInfo(itemL.transform.Find("1").GetComponent<ItemContainer>(), currGamble.reward[0]);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            UpdateLog();
        }

        /// <summary>
        /// Type 1 activities are paid in Diamond, the others in Diam_Bind. The button stays
        /// disabled until OnRotationEnd.
        /// </summary>
        private void Pay(GameObject go)
        {
            if (PGambleVo == null)
                return;
            if (isPlaying)
                return;
            if (PGambleVo.type == 1)
            {
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < PGambleVo.price)
                {
                    Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                    return;
                }
                Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                TurnToIndex();
                button.isEnabled = false;
            }
            else
            {
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind) < PGambleVo.price)
                {
                    // When bound diamonds fall short, a confirmation with the price is shown; only
                    // on confirm is the request sent and the spin started.
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("LordTreasureView_100"), PGambleVo.price), "OK_CANCEL", () =>
                    {
                        Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                        TurnToIndex();
                        button.isEnabled = false;
                    });
                    return;
                }
                Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                TurnToIndex();
                button.isEnabled = false;
            }
        }

        /// <summary>
        /// Seconds left are clamped at zero (expire 1000, now 1010 gives 0), and zero shows the
        /// ended text instead of a formatted time.
        /// </summary>
        private void SetLordTimeValue()
        {
            int seconds = Singleton<LordTreasureMode>.Instance.timeExpire - ServerTime.Instance.Timestamp;
            if (seconds < 0)
                seconds = 0;
            string dateStr = TimeUtil.GetTimeDdHhmmss(seconds);
            if (seconds == 0)
            {
                time_label.text = LanguageManager.GetWord("GodTreeView_600");
            }
            else
            {
                time_label.text = string.Format(LanguageManager.GetWord("GodTreeView_500"), dateStr);
            }
        }

    }
}
