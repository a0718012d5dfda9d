/*
 * Drives a flower-gifting panel aimed at another player, made of a target summary, a filterable
 * server-wide gift log, four gift slots and a quantity popup. OpenView stores the target roleId
 * and issues a request. HandleAfterOpenView then fills the summary and slots from FlowerMode and
 * GoodsMode, and after a short delay selects toggle 4 so the unfiltered log is drawn. A slot
 * button stores the chosen type, item id and bag count in fields. The popup's +/- buttons and
 * slider then adjust FloNum, and sendFlower passes roleId, useGoods, type, FloNum and the filtered
 * message to FlowerControl.request3. Model data events refresh the summary or slot counts while
 * the view is registered.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.KingWar;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using Proto;
using UnityEngine;
using com.game.data;
using PCustomDataType;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Full-screen flower panel; the fields below are shared between the slot click, the popup
    /// controls and the final send, so the slot click must run before any popup control.
    /// </summary>
    class FlowerView : BaseView<FlowerView>
    {
        /// <summary>
        /// Template clone used for log rows; the rows here are built on gridAll from the hidden "0"
        /// child instead.
        /// </summary>
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();
        private GameObject noneOgj;
        private GameObject obj;
        private UIGrid grid;
        private UIGrid gridAll;
        private UIScrollView All;

        // 鲜花榜
        private UILabel txtName;
        private UILabel txtFlowerNum;
        private UILabel txtNumSelect;

        private UILabel flowerNum;
        private UILabel labLv;
        private UIInput txtSay;
        private UISprite spHead;
        private Button btn_rank_week;
        private UIWidgetContainer btn_gotoRank;
        /// <summary>
        /// Initpos and InitScrollPos start at zero.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;

        private GameObject SendAlertGo;
        private UISlider slider;

        /// <summary>
        /// Target player of the gift, set by OpenView and sent with every request3.
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// Item id and type of the slot last clicked; onAlertSendClick re-reads the bag count for
        /// this id.
        /// </summary>
        private uint flowerId;
        private byte sendFlowerType;
        /// <summary>
        /// Passed to request3: true when the gift is taken from the bag, false when the player
        /// confirmed paying the listed price instead.
        /// </summary>
        private bool useGoods = false;
        private string say = string.Empty;
        /// <summary>
        /// Quantity to send; FloCountInBag is the bag count cached when the slot was clicked and
        /// bounds the popup controls.
        /// </summary>
        private int FloNum = 1;
        private int FloCountInBag;

        public override string url
        {
            get { return "UI/Flower/FlowerView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Looks up all widgets once and wires their handlers; the popup and both row templates
        /// start hidden so only cloned rows appear.
        /// </summary>
        protected override void Init()
        {
            // 留言
            FlowerLogItem.templateGo = FindChild("history/Scroll View/Grid/0");

            FlowerLogItem.templateGo.SetActive(false);

            grid = this.FindInChild<UIGrid>("history/Scroll View/Grid");
            gridAll = this.FindInChild<UIGrid>("history/All/Grid");
            // Hidden template for log rows; updateList clones it and names the clones "1", "2", …
            // by child index.
            obj = FindChild("history/All/Grid/0");
            obj.SetActive(false);

            All = this.FindInChild<UIScrollView>("history/All");

            noneOgj = FindChild("none");

            // 留言类型
            for (int i = 1; i <= 5; i++)
            {
                UIToggle toggle = this.FindInChild<UIToggle>("function/" + i);
                toggle.onStateChange += showGlobalHistory;
            }

            // 鲜花榜
            txtName = this.FindInChild<UILabel>("left/name");
            txtFlowerNum = this.FindInChild<UILabel>("left/num");
            flowerNum = this.FindInChild<UILabel>("left/num2");
            btn_gotoRank = this.FindInChild<UIWidgetContainer>("left/rank");
            btn_rank_week = this.FindInChild<Button>("left/btn_rank_week");
            spHead = this.FindInChild<UISprite>("left/headicon");
            labLv = this.FindInChild<UILabel>("left/lvl");
            txtNumSelect = this.FindInChild<UILabel>("alert/flowerNum/label");

            btn_gotoRank.onClick = onRankClick;
            btn_rank_week.onClick = onRankWeekClick;

            // 关闭
            Button closeBtn = this.FindInChild<Button>("btn_close");
            closeBtn.onClick = (go) =>
            {
                CloseView();
            };

            // 送花弹窗
            SendAlertGo = FindChild("alert");
            SendAlertGo.SetActive(false);
            txtSay = NGUITools.FindInChild<UIInput>(SendAlertGo, "inp_msg");
            txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
            Button closeAlertBtn = NGUITools.FindInChild<Button>(SendAlertGo, "btn_close");
            closeAlertBtn.onClick = (go) =>
            {
                SendAlertGo.SetActive(false);
            };

            NGUITools.FindInChild<Button>(SendAlertGo, "btn_send").onClick = onAlertSendClick;
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_add").onClick = addFlowerNum;
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_cut").onClick = cutFlowerNum;
            slider = this.FindInChild<UISlider>("alert/slider");
            slider.onChange.Add(new EventDelegate(onSliderChange));
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public bool OpenView(ulong roleId)
        {
            if (MeVo.instance.Id == roleId)
            {
                MessageManager.ShowError(LanguageManager.GetWord("FlowerView_200"));
                return false;
            }
            this.roleId = roleId;
            Singleton<FlowerControl>.Instance.request4(roleId);
            return true;
        }

        /// <summary>
        /// 打开界面之后
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (Singleton<FlowerLogView>.Instance.gameObject != null)
            {
                Singleton<FlowerLogView>.Instance.CloseView();
            }
            Singleton<FlowerControl>.Instance.request8();

            showRoleInfo();
            showBottom();
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false, 0);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(false);

            Singleton<FlowerControl>.Instance.request8();
            // Selecting toggle 4 after 0.2 seconds fires showGlobalHistory, which draws the whole
            // unfiltered log as the default tab.
            vp_Timer.In(0.2f, defuaTal);
        }

        private void defuaTal()
        {
            FindInChild<UIToggle>("function/4").value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 3);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(true);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Routes model events: FlowerMode codes 1 and 4 redraw the target summary, code 11 does
        /// nothing, and a GoodsMode goods update redraws the slot bag counts.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<FlowerMode>.Instance)
            {
                if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_11)
                {
                    // 当前全服留言
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
                {
                    showRoleInfo();
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_4)
                {
                    showRoleInfo();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    showBottom();
                }
            }
        }

        private void onRankClick(GameObject go)
        {
            // Opens the ranking view with argument 5 while this panel stays open; the weekly
            // button below closes this panel first.
            Singleton<TopListView>.Instance.OpenView(5, revertLastModel: true);
        }

        private void onRankWeekClick(GameObject go)
        {
            CloseView();
            Singleton<TopListView>.Instance.OpenWeekRank();
        }

        private void showRoleInfo()
        {
            // Shows the FlowerMode target's name, flower count and charm; only the first string
            // from GetLevelString is used for the level.
            FlowerRoleFlowerInfoMsg_52_4 flowerInfo = Singleton<FlowerMode>.Instance.TargetFlowerInfo;
            txtName.text = flowerInfo.name;

            txtFlowerNum.text = Singleton<FlowerMode>.Instance.TargetFlowerInfo.flower.ToString();
            flowerNum.text = Singleton<FlowerMode>.Instance.TargetFlowerInfo.charm.ToString();
            
            labLv.text = VoUtils.GetLevelString(flowerInfo.lvl)[0];
            setHeadIcon(spHead, flowerInfo.job);
        }
        /// <summary>
        /// Head icons come from the "CommonIcon" atlas, with the sprite chosen by job; log rows
        /// reuse this for each sender.
        /// </summary>
        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        /// <summary>
        /// Only the toggle turning on redraws; the off event of the previous toggle is ignored.
        /// </summary>
        private void showGlobalHistory(bool state)
        {
            if (state)
            {
                All.gameObject.SetActive(true);
                List<PFlowerGlobal> globalFlowerHistory =
                    Singleton<FlowerMode>.Instance.GlobalFlowerHistory.list;

                string str = UIToggle.current.name;

                // The toggle name becomes FlowerMode.logType, and its number also selects the
                // filter: "1" to "3" show that gift type, "5" shows type 4, and "4" (default)
                // shows everything.
                Singleton<FlowerMode>.Instance.logType = byte.Parse(str);
                switch (int.Parse(str))
                {
                    case 1:
                        updateList(1, false, globalFlowerHistory);
                        break;
                    case 2:
                        updateList(2, false, globalFlowerHistory);
                        break;
                    case 3:
                        updateList(3, false, globalFlowerHistory);
                        break;
                    case 5:
                        updateList(4, false, globalFlowerHistory);
                        break;
                    default:
                        updateList(0, true, globalFlowerHistory);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds or reuses one row per log entry, shows those that pass the filter and fills them
        /// in; type is compared with each entry's type unless isAll is set.
        /// </summary>
        private void updateList(int type, bool isAll, List<PFlowerGlobal> data)
        {
            GameObject go = null;
            List<GameObject> goLis = new List<GameObject>();
            List<PFlowerGlobal> logLis = new List<PFlowerGlobal>();

            int j = 1;
            // Grows the grid while childCount is at most data.Count, adding at most one clone per
            // pass; starting from just template "0" with 3 entries, it adds "1", "2" and "3",
            // ending at 4 children.
            for (int i = 0; i < data.Count; i++)
            {
                if (gridAll.transform.childCount <= data.Count)
                {
                    go = NGUITools.AddChild(gridAll.gameObject, obj.gameObject);
                    go.name = (gridAll.transform.childCount - 1).ToString();
                }
            }
            // Row j (from 1) belongs to data[j-1]; each row is hidden first, and only matching
            // rows are collected to be shown again below.
            for (int i = 0; i < data.Count; i++)
            {
                gridAll.FindChild(j.ToString()).SetActive(false);
                if (isAll)
                {
                    go = gridAll.FindChild(j.ToString());
                    goLis.Add(go);
                    logLis.Add(data[i]);
                }
                else if (data[i].type == type)
                {
                    go = gridAll.FindChild(j.ToString());
                    goLis.Add(go);
                    logLis.Add(data[i]);
                }
                j++;
            }
            for (int i = 0; i < goLis.Count; i++)
            {
                goLis[i].SetActive(true);
                UILabel txtName = NGUITools.FindInChild<UILabel>(goLis[i], "name");
                UILabel txtTarget = NGUITools.FindInChild<UILabel>(goLis[i], "target");
                UILabel txtSend = NGUITools.FindInChild<UILabel>(goLis[i], "desc");
                UILabel txtTime = NGUITools.FindInChild<UILabel>(goLis[i], "time");
                UILabel txtnum = NGUITools.FindInChild<UILabel>(goLis[i], "num");
                UISprite spHead = NGUITools.FindInChild<UISprite>(goLis[i], "headicon");

                // Names and times are wrapped in NGUI colour tags, with "[-]" closing the colour.
                txtName.text = string.Format("[{0}]{1}[-]", "FED600", logLis[i].sender.name);
                txtTarget.text = string.Format("[{0}]{1}[-]", "FED600", logLis[i].receiver.name);

                SysItemVo sysFlower = Singleton<FlowerMode>.Instance.getSysFlowerByType((FlowerType)logLis[i].type);
                // Type 4 entries use a different verb text key from the other types.
                txtSend.text = logLis[i].type == 4 ? LanguageManager.GetWord("FlowerView_1300") : LanguageManager.GetWord("FlowerView_300");
                // The item name gets " X" and the count only when more than one was sent, and is
                // coloured by the item's quality colour.
                txtnum.text = ColorUtils.GetEquipColor(sysFlower.color, sysFlower.name + (logLis[i].num > 1 ? " X" + logLis[i].num.ToString() : string.Empty));
                txtTime.text = string.Format("[{0}]{1}[-]", "09C600",
                    TimeUtil.GetElapesdTimeDesc(logLis[i].presentTime));
                setHeadIcon(spHead, logLis[i].sender.job);
            }
            gridAll.Reposition();
            All.ResetPosition();
            // With fewer than 4 visible rows, scrolling is switched off after the position reset
            // so the short list stays put.
            if (goLis.Count < 4)
            {
                All.enabled = false;
            }
            else
            {
                All.enabled = true;
            }
            
        }

        /// <summary>
        /// Fills the four gift slots "bottom/1" to "bottom/4"; slot i uses the item id
        /// FlowerMode.FlowerDic maps to FlowerType i.
        /// </summary>
        private void showBottom()
        {
            uint _flowerId = 0;
            for (int i = 1; i <= 4; i++)
            {
                GameObject con = FindChild("bottom/" + i);
                UILabel lbltitle = NGUITools.FindInChild<UILabel>(con, "txt/title");
                UILabel txtMy = NGUITools.FindInChild<UILabel>(con, "txt/you_value");
                UILabel txtSelect = NGUITools.FindInChild<UILabel>(con, "txt/target_value");
                UILabel txtLeft = NGUITools.FindInChild<UILabel>(con, "txt/left");
                Button btnOk = NGUITools.FindInChild<Button>(con, "btn_ok");
                _flowerId = FlowerMode.FlowerDic[(FlowerType)i];
                SysItemVo flower = BaseDataMgr.instance.GetDataById<SysItemVo>(_flowerId);
                
                lbltitle.text = flower.name;
                // For item id 100097 only the target line is set, with a different text key, and
                // the own-value label is left as it was.
                if (_flowerId != 100097)
                {
                    txtMy.text = string.Format(LanguageManager.GetWord("FlowerView_400"),
                        Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint) i));
                    // When KingWarMode reports double charm for the target, the same charm value
                    // is appended in green as a "(+n)" bonus.
                    if (Singleton<KingWarMode>.Instance.isDoubleCharm(roleId))
                    {
                        txtMy.text += string.Format("[{0}]{1}[-]", "09C600",
                        string.Format("（+{0}）", Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint)i)));
                    }
                    txtSelect.text = string.Format(LanguageManager.GetWord("FlowerView_500"),
                        Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint) i, true));
                }
                else
                {
                    txtSelect.text = string.Format(LanguageManager.GetWord("FlowerView_1200"),
                        Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint)i, true));
                }
                int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(_flowerId);

                // Shows the bag count for this slot; GoodsMode goods updates call this method
                // again to refresh it.
                txtLeft.text = goodsCount.ToString();
                btnOk.onClick = btnClick;
            }
        }

        /// <summary>
        /// The button's parent is the slot named "1" to "4", so its name is parsed as the flower
        /// type, and id, bag count and type are cached for the popup.
        /// </summary>
        private void btnClick(GameObject go)
        {
            sendFlowerType = byte.Parse(go.transform.parent.name);
            
            flowerId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];
            FloCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId);
            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            say = string.Empty;

            bool haveItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId) > 0;
            // With none in the bag, the popup is skipped: after the paid confirmation, one flower
            // is sent with no message and useGoods false.
            if (!haveItem)
            {
                uint costMoney = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType) sendFlowerType);
                string note = string.Empty;
                note = string.Format(LanguageManager.GetWord("FlowerView_1100"), costMoney);
                ConfirmMgr.Instance.ShowSelectOneAlert2(note, "Flower_send_by_diam", () =>
                {
                    useGoods = false;
                    say = string.Empty;
                    FloNum = 1;
                    sendFlower();
                });
            }
            else
            {
                // With items in the bag, the popup opens with a title naming the flower and the
                // target, and type 4 gets its own placeholder text.
                NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"),
                    sysFlower.name, Singleton<FlowerMode>.Instance.TargetFlowerInfo.name);

                if (sendFlowerType == 4)
                {
                    txtSay.defaultText = LanguageManager.GetWord("FlowerView_1400");
                }
                else
                {
                    txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
                }

                SendAlertGo.SetActive(true);

                // 可赠送最大数量
                if (FloCountInBag >= 1 && FloNum != 1)
                {
                    FloNum = FloCountInBag;
                }
                else if (FloCountInBag <= 0)
                {
                    FloNum = 0;
                }

                txtNumSelect.text = FloNum + "/" + FloCountInBag;
                // An empty bag zeroes the slider and disables its collider so it can't be dragged;
                // otherwise the slider is set to 1/count, the spot for one flower.
                if (FloCountInBag == 0)
                {
                    slider.value = 0f;
                    slider.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    slider.value = 1f/FloCountInBag;
                    slider.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }

        private void onPresentClick(GameObject go)
        {
            sendFlowerType = byte.Parse(go.transform.parent.name);
            uint flowerId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];
            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            Action func = () =>
            {
                say = string.Empty;
                if (sendFlowerType > 1)
                {
                    NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"),
                    sysFlower.name, Singleton<FlowerMode>.Instance.TargetFlowerInfo.name);
                    SendAlertGo.SetActive(true);
                }
                else
                    sendFlower();
            };

            //判断物品数量
            bool haveItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId) > 0;
            if (!haveItem)
            {
                uint costMoney = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string note = string.Empty;
                note = string.Format(LanguageManager.GetWord("FlowerView_1100"), costMoney);
                ConfirmMgr.Instance.ShowSelectOneAlert2(note, "Flower_send_by_diam", () =>
                {
                    useGoods = false;
                    func();
                });
            }
            else
            {
                useGoods = true;
                func();
            }
        }

        /// <summary>
        /// Sends the current field values, so type, FloNum, useGoods and say must all be set before
        /// this call.
        /// </summary>
        private void sendFlower()
        {
            Singleton<FlowerControl>.Instance.request3(roleId, useGoods, sendFlowerType,(uint)FloNum, say);
        }

        /// <summary>
        /// Opens the VIP view at page 0 and closes this panel.
        /// </summary>
        private void goToVip()
        {
            Singleton<VIPView>.Instance.OpenView(0);
            CloseView();
        }

        private void onAlertSendClick(GameObject go)
        {
            // Checks the bag again when Send is pressed, as the items may have been used since the
            // slot was clicked.
            bool haveItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.flowerId) > 0;
            if (!haveItem)
            {
                uint costMoney = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string note = string.Empty;
                // Below VIP level 4 the player is offered the VIP view instead of paying; the
                // price and the level 4 are format arguments of the prompt.
                if (MeVo.instance.vip < 4)
                {
                    note = string.Format(LanguageManager.GetWord("FlowerView_900"), costMoney, 4);
                    ConfirmMgr.Instance.ShowSelectOneAlert(note, "SELECT_ONE",
                        () => { goToVip(); }, LanguageManager.GetWord("FlowerView_1000"));
                }
                else
                {
                    note = string.Format(LanguageManager.GetWord("FlowerView_1100"), costMoney);
                    ConfirmMgr.Instance.ShowSelectOneAlert2(note, "Flower_send_by_diam", () =>
                    {
                        // Paying always sends a single flower, resetting FloNum to 1 whatever the
                        // popup showed.
                        useGoods = false;
                        FloNum = 1;
                        onSendFlower();
                    });
                }
            }
            else
            {
                useGoods = true;
                onSendFlower();
            }
        }

        private void onSendFlower()
        {
            // Newlines are removed and the text goes through the chat filter before the send; the
            // popup then closes.
            say = txtSay.label.text;
            say = say.Replace("\n", string.Empty);

            say = Singleton<ChatView>.Instance.FilterContent(say);
            sendFlower();
            SendAlertGo.SetActive(false);
        }

        /// <summary>
        /// Adds one but never goes above the bag count, e.g. 5 of 5 stays 5; with an empty bag the
        /// clamp gives 0, and the slider is left unchanged to avoid dividing by zero.
        /// </summary>
        private void addFlowerNum(GameObject go)
        {
            FloNum++;
            if (FloNum >= FloCountInBag)
            {
                FloNum = FloCountInBag;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            if (FloCountInBag != 0)
            {
                slider.value = (float)FloNum/FloCountInBag;
            }
        }

        /// <summary>
        /// Floors at 1, but an empty bag forces 0, so 0 only appears when nothing can be sent.
        /// </summary>
        private void cutFlowerNum(GameObject go)
        {
            FloNum--;
            if (FloNum < 1)
            {
                FloNum = 1;
            }

            if (FloCountInBag <= 0)
                FloNum = 0;

            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            if (FloCountInBag != 0)
            {
                slider.value = (float)FloNum / FloCountInBag;
            }
        }

        /// <summary>
        /// Turns the slider position into a count: with 4 in the bag, 0.6 × 4 = 2.4 rounds to 2;
        /// below 1/4 (e.g. 0.1) it snaps to 1 and moves the slider back to 0.25, keeping the
        /// minimum at one flower.
        /// </summary>
        private void onSliderChange()
        {
            if(FloCountInBag==0)
                return;
            if (slider.value < (1f/FloCountInBag))
            {
                FloNum = 1;
                slider.value = 1f/FloCountInBag;
            }
            else
            {
                FloNum = Mathf.RoundToInt(slider.value*FloCountInBag);
            }

            
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
        }
    }
}
