/*
 * Shows the mall's recharge list and the player's VIP progress, and starts SDK payments when an
 * entry is clicked. Init finds the UI nodes once. updateView and DataUpdated rebuild the item grid
 * from the pay table, filtered by MallMainView.currSelectPayMode, and refresh the VIP bar from
 * VIPModel. A click goes through onItemClick, which stores idTemp and calls confirmCallBack, then
 * GoToPay, then GoToPay1, which fills an SDKPayData and hands it to the SDK or to MallMode.
 * PayComplete receives the SDK result, records orders locally on one channel, and sends
 * confirmation messages to the server.
 */
using com.game.manager;
using Com.Game;
using Com.Game.Module.Manager;
using System;
using UnityEngine;
using SystemData = com.game.module.SystemData;
using com.game.module.login;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;
using static com.game.Main;
using Proto;
using LitJson;
using Assets.Scripts.com.game.module.VIP;
using Assets.Plugins;
using com.game.vo;
using com.game.module.test;
using com.game.start;
using System.IO;
using System.Text;
using com.game.module.Mall;
using com.game.Public.LocalVar;

namespace com.game.module.Mall
{
    /// <summary>
    /// The singleton base class gives one shared instance, and the same UI object is reused each
    /// time the view opens.
    /// </summary>
    class PayView : BaseView<PayView>
    {
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;

        UILabel lblRechargeTips;
        UILabel lblExpProgressValue;
        UISlider vipExpSplider;
        Button btnVip;
        Button btnVipNext;
        private UILabel DoubleReturnTitle;

        /// <summary>
        /// Copied as-is into payData.channel in GoToPay1. Nothing in this class assigns it, so
        /// outside code must set it before a payment.
        /// </summary>
        public string PayChannel = string.Empty;	//渠道号

        private UIPanel payPanel;
        private Button btnPay;
        private GameObject payBg;

        private UILabel vipTips;

        /// <summary>
        /// The SysPay table keyed by id, loaded once in Init. GetPayList reads only its values.
        /// </summary>
        private Dictionary<uint, object> dic;
        /// <summary>
        /// Pool of row objects cloned from baseGridItem. resetGrid reuses them by index and only
        /// ever grows the list, hiding the rows it doesn't need.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Each pair is {amount, icon}, used only in TW_CHECK mode. The first value becomes the
        /// synthetic entry's unikey and money, and ten times it becomes the diamond count. The
        /// second value is the sprite name for the icon. CheckIsPayNum matches clicked ids against
        /// the first value only.
        /// </summary>
        int[][] PayNum = new int[][]{ new int[] {1, 900001},
                                      new int[] {3, 900001},
                                      new int[] {8, 900001},
                                      new int[] {18, 900001},
                                      new int[] {60, 900102},
                                      new int[] {93, 900103},
                                      new int[] {588, 900104},
                                     };

        /// <summary>
        /// Id of the entry being bought. onItemClick sets it just before calling confirmCallBack,
        /// which reads it back.
        /// </summary>
        private uint idTemp;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // This must run before any grid rebuild, because GetPayList iterates this dictionary.
            this.dic = BaseDataMgr.instance.GetDicByType<SysPay>();
            this.DoubleReturnTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "title");
            // The title text depends on the build's region checks. In TW_CHECK mode on the second
            // branch it falls back to the same text as the default branch.
            if (GameConst.IsFantiVer())
            {
                this.DoubleReturnTitle.text = LanguageManager.GetWord("PayView_3200");
            }
            else if (GameConst.IsXinmaZh() || GameConst.IsXinmaEn())
            {
                if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                {
                    this.DoubleReturnTitle.text = LanguageManager.GetWord("PayView_3300");
                }
                else
                {
                    this.DoubleReturnTitle.text = LanguageManager.GetWord("PayView_200");
                }
            }
            else
            {
                this.DoubleReturnTitle.text = LanguageManager.GetWord("PayView_200");
            }
            this.payPanel = NGUITools.FindInChild<UIPanel>(this.gameObject, "scrollView");
            this.scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "scrollView");
            this.grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "scrollView/grid");
            this.baseGridItem = NGUITools.FindChild(this.gameObject, "scrollView/1");
            this.lblRechargeTips = FindInChild<UILabel>("vip/recharge_tips");
            this.lblExpProgressValue = FindInChild<UILabel>("vip/exp_progress_bar/progress_value");
            this.vipExpSplider = FindInChild<UISlider>("vip/exp_progress_bar");

            this.btnVip = FindInChild<Button>("vip/btn_vip");
            this.btnVipNext = FindInChild<Button>("vip/btn_vipnext");

            this.vipTips = this.FindInChild<UILabel>("vip/vipTips");


            btnVip.onClick = this.onBtnVipClick;
            btnVipNext.onClick = this.onBtnVipClick;
            // Each Reposition of the grid also snaps the scroll view back to its start, so a
            // rebuilt list always shows from the top.
            grid.onReposition = this.scrollView.ResetPosition;

            // In TW_CHECK mode the whole VIP block is hidden, but updateVipInfo still writes to
            // its labels.
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.FindChild("vip").SetActive(false);
            }

            this.btnPay = this.FindInChild<Button>("bg/btn_pay");
            this.payBg = this.FindChild("bg");
            // The separate pay button panel starts hidden, and resetGrid hides it again on every
            // rebuild.
            this.payBg.SetActive(false);
            this.btnPay.onClick = this.onBtnPayClick;

            this.UpdateTitleVisible();
        }

        /// <summary>
        /// The title is shown exactly when MallMode.IsFirstPay is false. initGridItem uses the same
        /// condition to show the double flag and add the base diamonds a second time.
        /// </summary>
        private void UpdateTitleVisible()
        {
            if (!Singleton<MallMode>.Instance.IsFirstPay)
            {
                NGUITools.SetActive(this.DoubleReturnTitle, true);
            }
            else
            {
                NGUITools.SetActive(this.DoubleReturnTitle, false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateView();
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler, so the handler
        /// count stays balanced across open and close.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated += DataUpdated;
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// The checks are independent ifs rather than else-ifs, so one notification runs every
        /// branch whose sender and code match. UPDATE_PAY_INFO rebuilds the grid inside updateView
        /// and then again through the Reset coroutine.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MallMode>.Instance && code == Singleton<MallMode>.Instance.UPDATE_PAY_INFO)
            {
                this.updateView();
                CoroutineManager.StartCoroutine(this.Reset(), true);
            }
            if (sender == Singleton<VIPModel>.Instance && code == VIPModel.UPDATE_VIP_INFO)
            {
                this.updateVipInfo();
            }
            if (sender == Singleton<MallMode>.Instance && code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
            {
                this.resetGrid();
            }

            if (sender == Singleton<MallMode>.Instance && code == Singleton<MallMode>.Instance.UPDATE_INITAL_INFO)
            {
                this.resetGrid();
                this.UpdateTitleVisible();
            }
        }

        /// <summary>
        /// Rebuilds the grid only when the view is active in the hierarchy. Otherwise it waits 0.01
        /// s and ends without rebuilding.
        /// </summary>
        IEnumerator Reset()
        {
            if (gameObject.activeInHierarchy)
                this.resetGrid();
            else
                yield return new WaitForSeconds(0.01f);
        }

        /// <summary>
        /// Runs on every open through HandleAfterOpenView: first the grid, then the VIP bar, then
        /// the title visibility.
        /// </summary>
        public void updateView()
        {
            resetGrid();
            updateVipInfo();
            this.UpdateTitleVisible();
        }

        private void updateVipInfo()
        {
            // The top level is the count of SysVipInfoVo entries minus one. For example, 23
            // entries give a top level of 22.
            int maxVipLv = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1;
            uint myVipLv = Singleton<VIPModel>.Instance.vipLevel;
            uint myVipExp = Singleton<VIPModel>.Instance.exp;

            btnVip.label.text = myVipLv.ToString();

            // At level 22 the next-level button is hidden. Otherwise it shows the current level
            // plus one.
            if (myVipLv == 22)
            {
                btnVipNext.SetActive(false);
            }
            else
            {
                btnVipNext.label.text = (myVipLv + 1).ToString();
                btnVipNext.SetActive(true);
            }
            NGUITools.SetActive(vipTips, !GameConfig.IS_BANSHU);
            // The language string is used as a format with {0} for the VIP level and {1} for the
            // diamond multiplier.
            string tStr = "[FF001E]"+LanguageManager.GetWord("PayView_500");


            // The top-level check uses MeVo.instance.vip, while the button labels above use
            // VIPModel.vipLevel.
            if (MeVo.instance.vip == maxVipLv)
            {
                this.lblRechargeTips.text = LanguageManager.GetWord("PayView_2500");
                this.vipExpSplider.value = 1.0f;
                this.lblExpProgressValue.text = null;

                SysVipInfoVo maxVipInfo = BaseDataMgr.instance.GetVIPInfoVo(MeVo.instance.vip);
                if (maxVipInfo.diam_bonus == 0)
                {
                    vipTips.text = null;
                }
                else
                {
                    // The multiplier is (10000 + diam_bonus) * 0.0001. For example, diam_bonus
                    // 2000 gives 1.2.
                    vipTips.text = string.Format(tStr, MeVo.instance.vip, (10000 + maxVipInfo.diam_bonus) * 0.0001f);
                }
            }
            else
            {
                //当前VIP等级的下一级别VIP
                SysVipInfoVo nextVipInfoVo = BaseDataMgr.instance.GetVIPInfoVo(myVipLv + 1);
                // Remaining exp to the next level, shown as the amount to recharge. For example,
                // next exp 1000 and own exp 300 give 700. This is an unsigned cast, so own exp
                // above the next threshold would wrap to a very large number.
                uint needExp = (uint)(nextVipInfoVo.exp - myVipExp);
                uint rmb = needExp;
                // Fraction of the way to the next level, for example 300 / 1000 = 0.3. When the
                // division gives zero the result is still 0.
                float progressBarValue = ((float)myVipExp / (float)nextVipInfoVo.exp) != 0 ? (float)myVipExp / (float)nextVipInfoVo.exp : 0;

                lblRechargeTips.text = LanguageManager.GetWord("PayView_300") + ColorConst.Color1Text(rmb.ToString()) + LanguageManager.GetWord("PayView_400") + (myVipLv + 1).ToString();
                this.vipExpSplider.value = progressBarValue;
                this.lblExpProgressValue.text = string.Format("{0}/{1}", myVipExp, nextVipInfoVo.exp);

                // From level 10 up, the tip describes the next level's bonus. Below 10 it always
                // describes level 10's bonus.
                if (myVipLv >= 10)
                {
                    if (nextVipInfoVo.diam_bonus == 0)
                    {
                        this.vipTips.text = null;
                    }
                    else
                    {
                        this.vipTips.text = string.Format(tStr, (myVipLv + 1), (10000 + nextVipInfoVo.diam_bonus) * 0.0001f);
                    }
                }
                else
                {
                    SysVipInfoVo v20 = BaseDataMgr.instance.GetVIPInfoVo(10);
                    if (v20.diam_bonus == 0)
                    {
                        this.vipTips.text = null;
                    }
                    else
                    {
                        this.vipTips.text = string.Format(tStr, 10, (10000 + v20.diam_bonus) * 0.0001f);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the visible rows match GetPayList. Pooled rows beyond the list are hidden first,
        /// then each list entry fills either an existing row or a new clone. Each row is reparented
        /// under the grid with its position and scale reset before it is filled.
        /// </summary>
        private void resetGrid()
        {
            this.payBg.SetActive(false);

            List<SysPay> arr = this.GetPayList();
            for (int i = 0; i < itemList.Count; i++)
            {
                // A row stays active only when its index is inside the new list. For example, 8
                // pooled rows and 5 entries hide rows 5 to 7.
                this.itemList[i].SetActive(i < arr.Count);
            }

            for (int i = 0; i < arr.Count; i++)
            {
                SysPay info = arr[i];
                GameObject item;
                if (i < itemList.Count)
                {
                    item = itemList[i];
                }
                else
                {
                    item = GameObject.Instantiate(this.baseGridItem) as GameObject;
                    // The template row may be inactive in the scene, so each clone is switched on
                    // explicitly.
                    item.SetActive(true);
                    itemList.Add(item);
                }

                // Rows are named from pay mode and money, so two entries with the same pair get
                // the same name.
                item.name = info.pay_mode + "_" + info.money;
                item.transform.parent = this.grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                this.initGridItem(item, info);
            }
            // Reposition lays out the rows, and through onReposition it also resets the scroll
            // view.
            this.grid.Reposition();
        }

        /// <summary>
        /// True when some PayNum pair has num as its first value. For example, 60 matches and 61
        /// does not.
        /// </summary>
        private bool CheckIsPayNum(int num)
        {
            return (Array.FindIndex(PayNum, delegate(int[] p)
            {
                return p[0] == num;
            })) >= 0;
        }

        /// <summary>
        /// Keeps only entries for the selected pay mode, in dictionary order. A type 2 entry is
        /// deferred to the end of the list while mouthCardLeftDay is above zero. Only the last such
        /// entry seen is kept, because each one overwrites secondSP.
        /// </summary>
        private List<SysPay> GetPayList()
        {
            List<SysPay> myDataList = new List<SysPay>();
            SysPay secondSP = null;
            foreach (SysPay data in this.dic.Values)
            {
                int payMode = MallMainView.currSelectPayMode;
                if (data.pay_mode != payMode)
                {
                    continue;
                }

                //月卡判断
                if (data.type == 2)
                {
                    if (Singleton<MallMode>.Instance.mouthCardLeftDay > 0)
                    {
                        secondSP = data;
                        continue;
                    }
                }
                myDataList.Add(data);
            }
            if (secondSP != null)
            {
                myDataList.Add(secondSP);
            }
            // In TW_CHECK mode the synthetic PayNum entries are appended and the whole list is
            // sorted by money. This sort also moves any deferred type 2 entry out of the last
            // position.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                for (int i = 0; i < PayNum.Length; i++)
                {
                    SysPay sp = this.SetNewSysPay(PayNum[i][0], PayNum[i][1]);
                    myDataList.Add(sp);
                }
                myDataList.Sort(delegate(SysPay a, SysPay b)
                {
                    return a.money.CompareTo(b.money);
                });
            }
            return myDataList;
        }

        /// <summary>
        /// 设置台湾渠道
        /// </summary>
        private SysPay SetNewSysPay(int num, int icon)
        {
            SysPay data = new SysPay();
            data.unikey = (uint)num;
            data.type = 1;
            data.name = (num*10).ToString() + LanguageManager.GetWord("PayView_3400");
            data.money = num;
            data.diamond = num*10;
            data.icon = icon;
            data.hot = 1;
            data.doublebonus = 0;
            data.bonus = 0;
            data.pay_mode = MallMainView.currSelectPayMode;

            return data;
        }

        /// <summary>
        /// Fills one row. Type 2 entries use the "item1" node and a fixed description. All other
        /// entries use the "item" node and a computed diamond total. The click handler captures
        /// info, so each rebuild binds the row to its current entry.
        /// </summary>
        private void initGridItem(GameObject item, SysPay info)
        {
            UILabel price = NGUITools.FindInChild<UILabel>(item, "price");
            UIGrid itemGrid = NGUITools.FindInChild<UIGrid>(item, "grid");
            UILabel itemDesc = NGUITools.FindInChild<UILabel>(item, "grid/desc");
            UILabel count = NGUITools.FindInChild<UILabel>(item, "grid/count");
            UISprite UISpriteDouble = NGUITools.FindInChild<UISprite>(item, "doubleFlag");

            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            name.text = info.diamond + LanguageManager.GetWord("PayView_600");
            price.text = StringUtils.showRMB((uint)info.money);
            itemDesc.color = Color.white;

            NGUITools.SetActive(itemDesc, true);
            count.text = string.Empty;
            // The double flag is hidden first because rows are reused. Only the non-type-2 branch
            // can turn it back on.
            NGUITools.SetActive(UISpriteDouble, false);
            GameObject go1 = NGUITools.FindChild(item, "item1");
            GameObject go = NGUITools.FindChild(item, "item");
            if (info.type == 2)
            {
                // The recommend marker "tj" is shown when hot is non-zero.
                NGUITools.FindChild(go1, "tj").SetActive(info.hot == 0 ? false : true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(go1).initContainer();
                // The icon container's collider is disabled so that clicks reach the row's Button
                // instead.
                itemContainer.GetComponent<BoxCollider>().enabled = false;
                UISprite itemIcon = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
                itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                itemIcon.spriteName = info.icon.ToString();
                UISprite itemBorder = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_COLOR_BORDER);
                itemBorder.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                itemBorder.spriteName = "frame_item_O";

                go1.SetActive(true);
                go.SetActive(false);
                NGUITools.SetActive(name, false);
                itemDesc.text = LanguageManager.GetWord("PayView_1000");
                count.text = string.Format(LanguageManager.GetWord("PayView_800"), info.diamond);
            }
            else
            {
                NGUITools.FindChild(go, "tj").SetActive(info.hot == 0 ? false : true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                itemContainer.GetComponent<BoxCollider>().enabled = false;
                UISprite itemIcon = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
                itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                itemIcon.spriteName = info.icon.ToString();
                UISprite itemBorder = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_COLOR_BORDER);
                itemBorder.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                itemBorder.spriteName = "frame_item_O";

                go1.SetActive(false);
                go.SetActive(true);
                NGUITools.SetActive(name, true);

                bool isNormalDouble = false;
                // The row counts as normally doubled when MallMode.moneyList contains this entry's
                // money. In that case the doublebonus branch below is skipped.
                if (Singleton<MallMode>.Instance.moneyList != null && Singleton<MallMode>.Instance.moneyList.Contains(uint.Parse(info.money.ToString())))
                {
                    isNormalDouble = true;
                }

                int resultDiamond = info.diamond;
                itemDesc.text = string.Empty;

                if (!GameConfig.IS_BANSHU)
                {
                    //VIP增幅Exp
                    SysVipInfoVo vipInfoVo = BaseDataMgr.instance.GetVIPInfoVo(MeVo.instance.vip);
                    // The VIP bonus is diam_bonus * diamond * 0.0001, rounded by Convert.ToInt32.
                    // For example, 2000 and 600 give 120.
                    int vipAdd = Convert.ToInt32(vipInfoVo.diam_bonus * info.diamond * 0.0001f);
                    resultDiamond += vipAdd;
                }

                // When IsFirstPay is false the base diamonds are added again and the flag shows.
                // For example, 600 base plus 120 VIP becomes 1320. Otherwise doublebonus is added
                // if it is positive and the row is not normally doubled; failing that, bonus is
                // added if it is positive.
                if (!Singleton<MallMode>.Instance.IsFirstPay)
                {
                    resultDiamond += info.diamond;
                    NGUITools.SetActive(UISpriteDouble, true);
                }
                else
                {
                    if (!isNormalDouble && info.doublebonus > 0)
                    {
                        resultDiamond += info.doublebonus;
                    }
                    else if (info.bonus > 0)
                    {
                        resultDiamond += info.bonus;
                    }
                }

                count.text = string.Format(LanguageManager.GetWord("PayView_2700"), resultDiamond);
            }

            item.GetComponent<Button>().onClick = delegate(GameObject obj)
            {
                this.onItemClick(info.unikey);
            };
        }

        private void onBtnVipClick(GameObject go)
        {
            // The mall container is closed before the VIP view opens, so the two views are never
            // shown together.
            Singleton<MallMainView>.Instance.CloseView();
            Singleton<VIPView>.Instance.OpenView();
        }

        private void onBtnPayClick(GameObject go)
        {
            // When the login mode has payments off, the player sees an error and nothing is sent.
            if (!Singleton<LoginMode>.Instance.PaymentOpened)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_2800"));
                return;
            }
            // The fixed call passes amount 10, money 10 and product count "100".
            this.GoToPay(10, 10, "100", LanguageManager.GetWord("PayView_3100"));

        }

        /// <summary>
        /// The step log is sent before the PaymentOpened check, so a click is logged even when
        /// payment is then refused.
        /// </summary>
        private void onItemClick(uint id)
        {
            string step_load_url = GameConst.LOAD_STEP_URL;
            string step_pay_id =id.ToString();
            string ServerID = MeVo.instance.serverId.ToString();
            string AccountName = MeVo.instance.accountName;
            string Name = MeVo.instance.Name;
            string ID = MeVo.instance.Id.ToString();
            string Level = MeVo.instance.Level.ToString();
            string VipLevel = MeVo.instance.vip.ToString();
            AppStart.StepPayLog(step_load_url, step_pay_id, ServerID, AccountName, Name, ID, Level, VipLevel);


            if (!Singleton<LoginMode>.Instance.PaymentOpened)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_3000"));
                return;
            }
            // Synthetic TW_CHECK ids are not in the SysPay table, so they skip the lookup and the
            // month-card check below.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (CheckIsPayNum((int)id))
                {
                    idTemp = id;
                    this.confirmCallBack();
                    return;
                }
            }

            SysPay data = BaseDataMgr.instance.GetDataById<SysPay>(id);

            // A month card cannot be bought again while more than 3 days remain. With exactly 3
            // days left the purchase goes ahead.
            if (data.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 3)
            {
                MessageManager.Show(LanguageManager.GetWord("PayView_1500"));
                return;
            }

            idTemp = id;
            this.confirmCallBack();
        }

        /// <summary>
        /// This is a separate Android-only path that sends amount 0 and product count "10" with a
        /// fixed name. It does not go through GoToPay or set payMode, orderId, productId or
        /// channel.
        /// </summary>
        public void TestPay()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (AppStart.IsDebug())
                {
                    MessageManager.ShowError(LanguageManager.GetWord("PayView_1700"));
                    return;
                }

                Assets.Plugins.SDKManager.SDKPayData payData = new Assets.Plugins.SDKManager.SDKPayData();
                payData.amount = 0;
                payData.serverId = MeVo.instance.serverId.ToString();
                payData.serverName = Singleton<LoginMode>.Instance.serverName;
                payData.zoneId = MeVo.instance.qqZoneId.ToString();
                payData.roleId = MeVo.instance.Id.ToString();
                payData.extInfo = Singleton<LoginMode>.Instance.PayExtentInfo;
                payData.extInfo2 = MeVo.instance.accountName;
                if (GameConst.IsIdPlayTw())
                {
                    payData.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
                    payData.extInfo2 = "false";
                }

                payData.productNum = "10";
                payData.roleLevel = MeVo.instance.Level.ToString();
                payData.productName = LanguageManager.GetWord("PayView_1800");
                payData.roleName = MeVo.instance.Name;
                if (GameConst.IsEngMob())
                {
                    payData.extInfo = "USD";
                }
                payData.sandboxMode = GameConfig.SandboxPayMode;
                // The callback is set before dispatch, so the result of either route below reaches
                // PayComplete.
                MySDKManager.payCallback = PayComplete;
                // For these two SDK type codes the order is requested through MallMode instead of
                // calling the SDK directly.
                if (MySDKManager.SDKType == "000033" || MySDKManager.SDKType == "000021")
                {
                    Singleton<MallMode>.Instance.ApplyPayOrderInfo(payData);
                }
                else
                {
                    MySDKManager.SDKPay(payData);
                }
            }
        }

        private void confirmCallBack()
        {
            // For a synthetic id, amount and money are the id itself, and the product count is ten
            // times the id. For example, 60 gives "600".
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                 if (CheckIsPayNum((int)idTemp))
                {
                    this.GoToPay((int)idTemp, (int)idTemp, (idTemp * 10).ToString(), (idTemp * 10) + LanguageManager.GetWord("PayView_3500"));
                    return;
                }
            }

            SysPay data = BaseDataMgr.instance.GetDataById<SysPay>(idTemp);
            // Table entries pass money as the SDK amount and the diamond count as the product
            // count.
            this.GoToPay((int)idTemp, data.money, data.diamond.ToString(), data.name);
        }

        #region 支付

        /// <summary>
        /// 支付完成
        /// </summary>
        /// <param name="data">Data.</param>
        public void PayComplete(JsonData data)
        {
            // Both keys are read before retCode is checked, so every callback must carry retCode
            // and saveNum, including failed ones.
            var retCode = data["retCode"].ToString();
            var saveNum = data["saveNum"].ToString();

            if (retCode == "0")
            {
                if (GameConst.IsYingYongBao())
                {
                    // The local order id combines the player id with server time formatted as
                    // yyyyMMddHHmmss. Two results for the same player in the same second would
                    // produce the same id.
                    var orderId = string.Format("pay-{0}-{1:yyyyMMddHHmmss}", MeVo.instance.Id, TimeUtil.GetTime(SystemData.ServerTime.Instance.Timestamp));

                    var tencentPayOrderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
                    // Orders are kept as one "#"-joined string. For example, "a" plus a new id "b"
                    // becomes "a#b", and an empty list becomes just "b". The money list below
                    // grows in step, so both lists share indexes.
                    tencentPayOrderList = tencentPayOrderList + (tencentPayOrderList == string.Empty ? string.Empty : "#") + orderId;
                    LocalVarManager.SetString("Tencent_Pay_Order_List", tencentPayOrderList);

                    var tencentPayMoneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
                    tencentPayMoneyList = tencentPayMoneyList + (tencentPayMoneyList == string.Empty ? string.Empty : "#") + saveNum;
                    LocalVarManager.SetString("Tencent_Pay_Money_List", tencentPayMoneyList);

                    // Right after recording, every stored order is resent, including older ones
                    // that have not been cleared.
                    this.CheckTencentConfirmOrder();
                }

                if (MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2 ||
                MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 ||
                MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD)
                {
                    // On these SDK types a purchase from the matching channel is forwarded to the
                    // server as message 45_31, carrying extdata, productid and token in that
                    // order.
                    var channel = data["channel"].ToString();
                    if (channel == "google")
                    {
                        var bytes = Module_45.write_45_31(new List<string>() { data["extdata"].ToString(), data["productid"].ToString(), data["token"].ToString() });
                        AppNet.gameNet.send(bytes);
                    }
                }
            }
        }

        /// <summary>
        /// Separator shared by the two methods that split the stored order and money strings.
        /// </summary>
        string[] splitArr = new string[] { "#" };
        /// <summary>
        /// Sends one 45_30 message for each stored order, pairing it with the money entry at the
        /// same index. Entries stay stored until ClearTencentOrder removes them, so each call
        /// resends all of them. uint.Parse throws if a money entry is not numeric.
        /// </summary>
        public void CheckTencentConfirmOrder()
        {
            if (!GameConst.IsYingYongBao())
            {
                return;
            }
            var orderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
            var moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);

            var orderArr = orderList.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
            var moneyArr = moneyList.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < orderArr.Length; i++)
            {
                Debug.LogWarning("CheckTencentConfirmOrder:" + orderArr[i] + "," + moneyArr[i]);

                var bytes = Module_45.write_45_30(orderArr[i], uint.Parse(moneyArr[i]));
                AppNet.gameNet.send(bytes);
            }
        }

        private void SaveLogFile(string msg)
        {
            FileStream fs = null;
            // Appends to log.txt under the persistent data path. OpenWrite does not truncate, and
            // moving Position to Length makes the write go to the end.
            string filePath = AssetManager.persistentDataPath + "/log.txt";
            Encoding encode = Encoding.UTF8;

            byte[] buffer = encode.GetBytes(msg);
            try
            {
                fs = File.OpenWrite(filePath);
                fs.Position = fs.Length;
                fs.Write(buffer, 0, buffer.Length);
            }
            catch (Exception ex1)
            {
                // Write errors are only printed to the console and not rethrown. The finally block
                // closes the stream in both cases.
                Console.WriteLine(LanguageManager.GetWord("PayView_2400"), ex1.ToString());
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }


        /// <summary>
        /// 清除腾讯充值记录
        /// </summary>
        /// <param name="orderId"></param>
        public void ClearTencentOrder(string orderId)
        {
            var orderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
            var moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);

            var orderArr = orderList.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
            var moneyArr = moneyList.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);

            var orderAL = new List<string>(orderArr);
            var moneyAL = new List<string>(moneyArr);

            for (int i = 0; i < orderAL.Count; i++)
            {
                if (orderAL[i] == orderId)
                {
                    orderAL.RemoveAt(i);
                    moneyAL.RemoveAt(i);
                    break;
                }
            }

            orderArr = orderAL.ToArray();
            moneyArr = moneyAL.ToArray();

            var tempOrderStr = string.Join("#", orderArr);
            var tempMoneyStr = string.Join("#", moneyArr);

            LocalVarManager.SetString("Tencent_Pay_Order_List", tempOrderStr);
            LocalVarManager.SetString("Tencent_Pay_Money_List", tempMoneyStr);
        }

        /// <summary>
        /// 检查未完成订单
        /// </summary>
        public void GetOrderList()
        {
            if (Assets.Plugins.SDKManager.SDKType.GetValue() == "001003" || Assets.Plugins.SDKManager.SDKType.GetValue() == "001001" ||
                Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2 ||
                MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 ||
                MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5)
            {
                EngAndroidSDKManager.GetInstance().payCallback = PayComplete;
                EngAndroidSDKManager.GetInstance().QueryInventory();
            }
        }

        /// <summary>
        /// 去充值
        /// </summary>
        /// <param name="amount">Amount.充值金额</param>
        /// <param name="money">Money.充值金额以元为单位（sdk用）</param>
        /// <param name="productNum">Product number. 商品个数（sdk用）</param>
        /// <param name="productName">Product name.合约显示名称（sdk用）</param>
        public void GoToPay(int amount, int money, string productNum, string productName, bool IsTouzi = false)
        {
            if (Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2 ||
                Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3 || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH4 ||
                Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH5 || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_TCL_ENG 
                || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_APUS_ENG || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH_AD)
            {
            }
            else
            {
                GoToPay1(amount, money, productNum, productName, IsTouzi);
            }
        }

        public void GoToPay1(int amount, int money, string productNum, string productName, bool IsTouzi)
        {
            // In debug builds payment is refused with an error before any data is built.
            if (AppStart.IsDebug())
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
                return;
            }
            // Only Android and iOS players build a payment. Every other platform gets an error.
            if (Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                Assets.Plugins.SDKManager.SDKPayData payData = new Assets.Plugins.SDKManager.SDKPayData();
                payData.amount = money;
                // Each attempt gets a new GUID in "N" format, which is 32 hex digits with no
                // hyphens.
                payData.orderId = Guid.NewGuid().ToString("N");
                payData.serverId = MeVo.instance.serverId.ToString();
                payData.serverName = Singleton<LoginMode>.Instance.serverName;
                // The store product code is looked up from money, not amount. The callers pass the
                // same value for both except in onBtnPayClick, where both are also 10.
                payData.productId = Singleton<MallMode>.Instance.GetGoodsCode(money);
                payData.zoneId = MeVo.instance.qqZoneId.ToString();
                payData.roleId = MeVo.instance.Id.ToString();
                payData.roleLevel = MeVo.instance.Level.ToString();
                payData.roleName = MeVo.instance.Name;
                payData.productNum = productNum;
                payData.productName = productName;
                payData.extInfo = Singleton<LoginMode>.Instance.PayExtentInfo;
                payData.extInfo2 = MeVo.instance.accountName;
                if (GameConst.IsIdPlayTw())
                {
                    payData.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
                    // On this channel extInfo2 carries the IsTouzi flag instead of the account
                    // name, and extInfo3 marks roles at level 30 or above.
                    payData.extInfo2 = IsTouzi.ToString();
                }
                payData.payMode = MallMainView.currSelectPayMode;
                payData.sandboxMode = GameConfig.SandboxPayMode;
                payData.channel = PayChannel;
                if (GameConst.IsEngMob())
                {
                    // This overrides the extInfo value set above from LoginMode.
                    payData.extInfo = "USD";
                }

                MySDKManager.payCallback = PayComplete;
                if (MySDKManager.SDKType == "000033" || MySDKManager.SDKType == "000021")
                {
                    Singleton<MallMode>.Instance.ApplyPayOrderInfo(payData);
                }
                else
                {
                    MySDKManager.SDKPay(payData);
                }
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
                return;
            }
        }
        #endregion
    }
}
