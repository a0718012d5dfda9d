/*
 * Shows a recharge-gift panel. Opening it sends Send_29_74 and shows a waiting view. When
 * GitCornucopiaMode raises dataUpdated with code 4, UpdateInfo reads the first gift in the mode's
 * recharge list. It fills the labels, builds the day-0 reward grid and adds one toggle per nonzero
 * day. Selecting a toggle fills the cumulative grid for that day, and code 5 redraws both grids.
 * Grid rows are reused by position, and the template "item" is cloned only when a grid has too few
 * children.
 */
using UnityEngine;
using com.game.module.SystemData;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.manager;
using com.game.consts;
namespace com.game.module.GitCornucopia
{
    class GitRechargeView :BaseView<GitRechargeView>
    {
        UILabel lab_time1;
        UILabel lab_time2;
        UILabel lab_value;
        UILabel lab_txt;
        UILabel lab_valuetxt;
        UILabel lab_title;
        UILabel lab_dec;
        UIGrid m_DayGrid;
        UIGrid m_AddUpGrid;
        UIGrid m_TogGrid;
        GameObject m_DayGridObj;//当日奖励格子
        GameObject m_AddUpGridObj;//累计奖励格子
        /// <summary>
        /// Template row that is cloned into m_TogGrid when there are more nonzero days than
        /// existing children.
        /// </summary>
        GameObject m_TogGridObj;
        Button btn_pay;
        /// <summary>
        /// Gift on display, set only by UpdateInfo; the pay button, GetReward and SetItemObj all
        /// read it.
        /// </summary>
        private PRechargeGift m_info;
        /// <summary>
        /// Day of the most recently selected toggle, kept so a code 5 update can redraw the same
        /// cumulative list.
        /// </summary>
        int m_CurDay;
        public override string url
        {
            get { return "UI/GitCornucopia/GitRechargeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// Also passed to RulesView as the key for the rule text.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 312;
            }
        }

        /// <summary>
        /// Caches widget references and wires up the buttons; the gift data itself comes later,
        /// through DataUpdatedWithParam.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
            };
            lab_title = FindInChild<UILabel>("title/lab_title");
            lab_time1 = FindInChild<UILabel>("top/lab_time1");
            lab_time2 = FindInChild<UILabel>("top/lab_time2");
            lab_value = FindInChild<UILabel>("top/lab_value");
            lab_dec = FindInChild<UILabel>("top/lab_dec");
            lab_txt = FindInChild<UILabel>("right/lab_txt");
            lab_valuetxt = FindInChild<UILabel>("top/lab_value/lab_valuetxt");
            btn_pay = FindInChild<Button>("top/btn_pay");
            // Closes this panel, then opens the mall pay page for gift type 1 or the rune shop for
            // any other type.
            btn_pay.onClick = delegate (GameObject o)
            {
                CloseView();
                if (m_info.type == 1)
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                }
                else
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.SHOP_TYPE_RUNE);
                }
            };

            m_TogGrid = FindInChild<UIGrid>("left/toggrid");
            m_TogGridObj = NGUITools.FindChild(m_TogGrid.gameObject, "item");
            m_AddUpGrid = FindInChild<UIGrid>("left/scrollview/grid");
            m_AddUpGridObj = NGUITools.FindChild(m_AddUpGrid.gameObject, "item");
            m_DayGrid = FindInChild<UIGrid>("right/scrollview/grid");
            m_DayGridObj = NGUITools.FindChild(m_DayGrid.gameObject, "item");



            // Clears every label so no template text shows before the data arrives.
            lab_time1.text = lab_dec.text = lab_title.text = lab_valuetxt.text = lab_txt.text = lab_value.text = lab_time2.text = string.Empty;
        }

        /// <summary>
        /// Does nothing when the mode has no recharge info or its list is empty; only list[0] is
        /// shown.
        /// </summary>
        private void UpdateInfo()
        {
            if (Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo != null && Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo.list.Count > 0)
            {
                this.m_info = Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo.list[0];
                // Sorts day entries in descending order, so days 0,3,1 become 3,1,0; the toggle
                // loop below then ends on the smallest nonzero day.
                this.m_info.list.Sort((PRechargeGiftDay o1, PRechargeGiftDay o2) => { return o2.day - o1.day; });
                if (m_info.type == 1)
                {
                    btn_pay.label.text = LanguageManager.GetWord("GitRechargeView_100");
                    lab_txt.text = LanguageManager.GetWord("GitRechargeView_200");
                    lab_valuetxt.text = LanguageManager.GetWord("GitRechargeView_300");
                    lab_title.text = LanguageManager.GetWord("GitRechargeView_400");
                    lab_dec.text = LanguageManager.GetWord("GitRechargeView_500");
                }
                else
                {
                    btn_pay.label.text = LanguageManager.GetWord("GitRechargeView_600");
                    lab_txt.text = LanguageManager.GetWord("GitRechargeView_700");
                    lab_valuetxt.text = LanguageManager.GetWord("GitRechargeView_800");
                    lab_title.text = LanguageManager.GetWord("GitRechargeView_900");
                    lab_dec.text = LanguageManager.GetWord("GitRechargeView_1000");
                }

                // Remaining seconds are the end timestamp minus the current server timestamp.
                int endtime = (int)m_info.endTime-ServerTime.Instance.Timestamp;
                lab_time1.text = TimeUtil.GetTimeDdHhmmss2(endtime);
                lab_time2.text = string.Format("{0}-{1}",TimeUtil.GetTimeYyyymmddHhmmss4(m_info.startTime),TimeUtil.GetTimeYyyymmddHhmmss4(m_info.endTime));
                lab_value.text = m_info.sum.ToString();

                // The day-0 entry feeds the right-hand grid; the nonzero days get toggles below.
                UpdateNowRewardInfo();

                int num = 0;
                UIToggle tog = null;
                foreach (PRechargeGiftDay pd in m_info.list)
                {
                    if (pd.day == 0)
                        continue;

                    GameObject item;
                    // Reuses the existing child at this position and clones the template only when
                    // the grid runs out of children.
                    if (num < m_TogGrid.transform.childCount)
                    {
                        item = m_TogGrid.transform.GetChild(num).gameObject;
                    }
                    else
                    {
                        item = NGUITools.AddChild(this.m_TogGrid.gameObject, this.m_TogGridObj);
                    }
                    // The background and highlight labels show the day through two separate format
                    // words.
                    NGUITools.FindInChild<UILabel>(item, "background/label").text = string.Format(LanguageManager.GetWord("GitRechargeView_1100"),pd.day);
                    NGUITools.FindInChild<UILabel>(item, "hightlight/label").text = string.Format(LanguageManager.GetWord("GitRechargeView_1200"),pd.day);
                    UIToggle tog1 = NGUITools.FindInChild<UIToggle>(item,null);
                    tog1.onStateChange = OnToggleChange;
                    tog = tog1;
                    // The day number is stored in the object name, and OnToggleChange parses it
                    // back with int.Parse.
                    item.gameObject.name = pd.day.ToString();
                    num++;
                    // This marker is turned on when any reward of the day has state 1, the state
                    // that gets a live claim button in SetItemObj.
                    GameObject hhhd = NGUITools.FindChild(item, "hhhd");
                    hhhd.SetActive(false);
                    for (int i = 0; i < pd.list.Count; i++)
                    {
                        if (pd.list[i].state == 1)
                        {
                            hhhd.SetActive(true);
                            break;
                        }
                    }
                }
                // Setting value to true fires onStateChange on the last toggle built. With days
                // 3,1,0 that toggle is day 1, so UpdateRewardInfo(1) fills the cumulative grid.
                m_TogGrid.Reposition();
                tog.value = true;
            }
        }

        /// <summary>
        /// Fills m_AddUpGrid with one row per reward entry of the given day and remembers that day
        /// for later refreshes.
        /// </summary>
        public void UpdateRewardInfo(int day)
        {
            m_CurDay = day;
            PRechargeGiftDay pd = GetReward(day);
            int num = 0;
            for (num = 0; num < pd.list.Count; num++)
            {
                PRechargeGiftIndex pInfo = pd.list[num];
                GameObject item;
                if (num < m_AddUpGrid.transform.childCount)
                {
                    item = m_AddUpGrid.transform.GetChild(num).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(this.m_AddUpGrid.gameObject, this.m_AddUpGridObj);
                }

                SetItemObj(item, pInfo, pd.day);
            }

            // Hides rows left over from a day that had more entries; for example, 5 rows and 3
            // entries hide rows 3 and 4.
            for (; num < m_AddUpGrid.transform.childCount; num++)
            {
                m_AddUpGrid.transform.GetChild(num).gameObject.SetActive(false);
            }
            m_AddUpGrid.Reposition();
        }

        /// <summary>
        /// Fills m_DayGrid from the day-0 entry using the same reuse-or-clone rule as
        /// UpdateRewardInfo.
        /// </summary>
        public void UpdateNowRewardInfo()
        {
            PRechargeGiftDay pd = GetReward(0);
            int num = 0;
            for (num = 0; num < pd.list.Count; num++)
            {
                PRechargeGiftIndex pInfo = pd.list[num];
                GameObject item;
                if (num < m_DayGrid.transform.childCount)
                {
                    item = m_DayGrid.transform.GetChild(num).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(this.m_DayGrid.gameObject, this.m_DayGridObj);
                }

                SetItemObj(item, pInfo, pd.day);
            }
            m_DayGrid.Reposition();
        }

        /// <summary>
        /// Only the toggle that turns on reloads the grid; the one being switched off also fires
        /// this, and is ignored here.
        /// </summary>
        public void OnToggleChange(bool start)
        {
            if (start)
            {
                // UIToggle.current is the toggle raising the event, and its name was set to the
                // day in UpdateInfo.
                int day = int.Parse(UIToggle.current.name);
                UpdateRewardInfo(day);
            }
        }

        /// <summary>
        /// Linear search of m_info.list; returns the first entry with a matching day, or null if
        /// none matches.
        /// </summary>
        public PRechargeGiftDay GetReward(int day)
        {
            foreach (PRechargeGiftDay pd in m_info.list)
            {
                if (pd.day == day)
                {
                    return pd;
                }
            }
            return null;
        }

        /// <summary>
        /// Draws one reward row. State 0 gives a disabled button, state 1 gives an active claim
        /// button, and any other state hides the button and shows ico_lingqu.
        /// </summary>
        public void SetItemObj(GameObject temobj,PRechargeGiftIndex info,byte day)
        {
            temobj.SetActive(true);
            NGUITools.FindInChild<UILabel>(temobj, "num/lab_num").text = info.index.ToString();
            NGUITools.FindInChild<UILabel>(temobj, "num/label").text = m_info.type == 1 ? LanguageManager.GetWord("GitRechargeView_1300") : LanguageManager.GetWord("GitRechargeView_1400");
            Button btn = NGUITools.FindInChild<Button>(temobj, "btn_get");
            GameObject lingqu = NGUITools.FindChild(temobj, "ico_lingqu");
            var lab_day = NGUITools.FindInChild<UILabel>(temobj, "lab_day");
            if (lab_day != null)
                lab_day.text = string.Format(LanguageManager.GetWord("GitRechargeView_1500"), info.value);
            GameObject hhhd = NGUITools.FindChild(btn.gameObject, "hhhd");
            hhhd.SetActive(false);
            if (info.state == 0)
            {
                btn.gameObject.SetActive(true);
                btn.isEnabled = false;
                btn.label.text = LanguageManager.GetWord("GitRechargeView_1600");
                btn.onClick = null;
                lingqu.SetActive(false);
            }
            else if (info.state == 1)
            {
                hhhd.SetActive(true);
                btn.gameObject.SetActive(true);
                btn.isEnabled = true;
                btn.background.color = Color.white;
                btn.label.text = LanguageManager.GetWord("GitRechargeView_1700");
                // The index is copied into a local so the click handler sends the index this row
                // was drawn with.
                uint index = info.index;
                btn.onClick = delegate(GameObject o)
                {
                    // The claim request carries the gift id, the day and the reward index; the
                    // refreshed state comes back through a code 5 update.
                    Singleton<GitCornucopiaControl>.Instance.Send_29_75(m_info.id, day, index);
                };
                lingqu.SetActive(false);
            }
            else
            {
                btn.gameObject.SetActive(false);
                lingqu.SetActive(true);
            }
            // There are four fixed slots, item0 to item3. With 2 rewards, item0 and item1 are
            // filled and item2 and item3 are hidden; rewards past the fourth have no slot.
            for (int i = 0; i < 4; i++)
            {
                if (i < info.reward.Count)
                {
                    // AddMissingComponent adds an ItemContainer the first time a slot is used and
                    // reuses it afterwards.
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(temobj, "items/item" + i)).initContainer();
                    item.gameObject.SetActive(true);
                    item.setGoods(info.reward[i].key, 0, true, 0);
                    item.setItemCount(info.reward[i].val, true, false);
                    item.updateGoodsSprite(true);
                }
                else
                    NGUITools.FindChild(temobj, "items/item" + i).SetActive(false);
            }
        }

        /// <summary>
        /// Requests the gift data and shows a waiting view; the reply reaches this panel through
        /// dataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GitCornucopiaControl>.Instance.Send_29_74();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }

        /// <summary>
        /// Subscribes to the mode's updates; CancelUpdateHandler removes the same handler, so the
        /// pair must stay balanced.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GitCornucopiaMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GitCornucopiaMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Code 4 rebuilds the whole panel; code 5 redraws the selected day's grid and the day-0
        /// grid, keeping the current toggle.
        /// </summary>
        private void DataUpdatedWithParam(System.Object sender, int code)
        {
            if (code == 4)
            {
                UpdateInfo();
            }
            else if (code == 5)
            {
                UpdateRewardInfo(m_CurDay);
                UpdateNowRewardInfo();
            }
        }

        /// <summary>
        /// Grays the container when pdd.state is 0 and shows the "r_effect" child when the state is
        /// 1. If that child is missing, it loads the effect asynchronously and attaches it.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, SysSevenDayRewardVo vo, PSevenDayDailyReward pdd, string title)
        {
            if (null == ic) return;
            bool showEffect = pdd.state == 1;

            ic.IsGray = pdd.state == 0;
            GameObject eff = null;
            eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else
            {
                if (showEffect)
                {
                    string url = UrlUtils.GetUIEffectUrl("30054");
                    AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) =>
                    {
                        // The load finishes later, so the callback stops if the panel has closed
                        // in the meantime.
                        if (!IsOpened)
                        {
                            return;
                        }
                        // Checks again for an existing effect, because another load for the same
                        // container may have finished first.
                        eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                        if (eff != null)
                        {
                            eff.SetActive(showEffect);
                        }
                        else
                        {

                            if (obj1 != null)
                            {
                                eff = GameObject.Instantiate(obj1) as GameObject;
                                CommonEffectControler.DoGameObject(eff, url);
                                eff.SetActive(false);

                                // Unity keeps world transform when reparenting, so the prefab's
                                // local scale is saved and then restored under the container.
                                Vector3 scale = eff.transform.localScale;
                                eff.transform.parent = ic.transform;
                                eff.transform.localPosition = Vector3.zero;
                                eff.transform.localScale = scale;
                                eff.transform.localEulerAngles = Vector3.zero;
                                eff.SetActive(true);
                                // The name lets later calls find this effect and toggle it instead
                                // of loading it again.
                                eff.name = "r_effect";

                            }
                        }
                    }, null, true, true);
                }
            }
        }
    }
}
