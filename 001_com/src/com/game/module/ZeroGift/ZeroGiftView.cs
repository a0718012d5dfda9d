/*
 * Shows a gift panel for the three gift ids 10001, 20001 and 20002. It has a left toggle list, a
 * title per gift, a rotatable preview model, either a reward grid or a daily return list, a
 * countdown and one action button. Opening the view, optionally with a tween that flies out of the
 * main top-right button, rebuilds the toggle map and calls ChangeType. ChangeType stores
 * currentType, loads the preview, asks ZeroGiftController for fresh data and redraws from the
 * cached ZeroGiftMode lists. When ZeroGiftMode raises its update codes, DataUpdated redraws again,
 * and model-load callbacks drop their result if the view has already closed.
 */
#define UNITY_ASSERTIONS

using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.module.main;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using Com.Game.Module.Trump;
using Random = UnityEngine.Random;

namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftView : BaseView<ZeroGiftView>
    {
        /// <summary>
        /// Filled in the child order of leftScrollerView; ChangeType indexes it 0, 1 and 2 by
        /// position, so that order must match 10001, 20001, 20002 regardless of the children's
        /// names.
        /// </summary>
        private List<UIToggle> leftToggle = new List<UIToggle>();

        private GameObject function;

        /// <summary>
        /// Shared selection that every refresh, model load, request and button click reads;
        /// OpenByType sets it before opening so the first ChangeType picks it up.
        /// </summary>
        public uint currentType = 10001;       //当前选中的礼包

        private GameObject rightObj1;
        private GameObject rightObj2;

        Button btn_close;

        private SpinWithMouse spin;

        private GameObject rightGridGameObject;
        private UIGrid rightGrid;
        private ItemContainer rightGridGameObjectBig;
        private UIGrid rightObjGrid;
        private GameObject rightGridObjGameObject;
        private UIScrollView rightGridObjScrollerView;


        private UILabel topLabel;
        private Button bottom_btn_get;
        private UILabel bottomTipsLabel;
        private UILabel bottomTipsTimeLabel;

        /// <summary>
        /// Time.time after which the next countdown tick may run; Update pushes it one second ahead
        /// on each tick.
        /// </summary>
        private float nextShowTipsTime = 0;
        /// <summary>
        /// Remaining seconds for the selected gift, taken from remianTime in UpdateGiftInfo and
        /// counted down by UpdateNextTime.
        /// </summary>
        private int nextTime = 0;

        /// <summary>
        /// Slot i is shown for the gift whose GetBoolByLeftDicKey index is i.
        /// </summary>
        private GameObject[] titleList = new GameObject[3];
        /// <summary>
        /// Maps the gift id parsed from each toggle's name to that toggle's GameObject;
        /// UpdateGiftInfo, UpdateGiftReturnInfo and updateHHHd index it directly, so every id they
        /// use must be a key here.
        /// </summary>
        private Dictionary<uint, GameObject> leftDic = new Dictionary<uint, GameObject>();

        /// <summary>
        /// Overwritten from the SysZeroGiftVo model array in loadWeaponModel before any model is
        /// created.
        /// </summary>
        private uint modelId = 10031;
        private RoleDisplay RoleModel;
        private GameObject roleBackground;
        private MonsterDisplay MonModel;
        private PetDisplay petModel;

        public override string url
        {
            get { return "UI/ZeroGift/ZeroGiftView.assetbundle"; }
        }

        public override bool IsShowMoney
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Set when the user turns on a toggle after the first selection or clicks the bottom
        /// button; AutoCloseView does nothing while it is true.
        /// </summary>
        public bool isOperation;           // 是否手动打开
        /// <summary>
        /// Makes the first toggle that turns on count as not manual; the shown code only ever sets
        /// it to false.
        /// </summary>
        private bool IsInit = true;

        private UISprite mask;

        protected override void Init()
        {
            mask = FindInChild<UISprite>("mask");

            function = FindChild("leftScrollerView");

            roleBackground = FindChild("Model");
            rightObj1 = FindChild("rightScrollerView1");
            rightObj2 = FindChild("rightObj");

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = o => { CloseView(); };

            spin = FindInChild<SpinWithMouse>("Model/weaponbg");

            rightGrid = FindInChild<UIGrid>("rightScrollerView1/Grid/1/itemGrid");
            rightGridGameObject = FindChild("rightScrollerView1/Grid/1/itemGrid/item");
            // The big item slot gets its ItemContainer here, once, and UpdateGiftInfo fills it
            // with the first return reward.
            rightGridGameObjectBig = FindChild("rightScrollerView1/itemBig").AddComponent<ItemContainer>().initContainer();
            rightObjGrid = FindInChild<UIGrid>("rightObj/rightScrollerView2/Grid");
            rightGridObjGameObject = FindChild("rightObj/rightScrollerView2/Grid/1");
            rightGridObjScrollerView = FindInChild<UIScrollView>("rightObj/rightScrollerView2");

            topLabel = FindInChild<UILabel>("rightObj/topLabel");
            bottom_btn_get = FindInChild<Button>("bottom_btn_get");
            bottomTipsLabel = FindInChild<UILabel>("bottomTipsLabel");
            bottomTipsTimeLabel = FindInChild<UILabel>("bottomTipsLabel/bottomTipsTimeLabel");

            titleList[0] = FindChild("bg/title1");
            titleList[1] = FindChild("bg/title2");
            titleList[2] = FindChild("bg/title3");

            // A waiting overlay may still be up from the request that led here, so it is closed on
            // init and again after each open.
            if (Singleton<WaitingView>.Instance.IsOpened)
                Singleton<WaitingView>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Only the open that follows TweenOpenView animates, because the flag is cleared at
            // once.
            if (isTween)
            {
                isTween = false;
                Singleton<TopMaskView>.Instance.OpenView(this.gameObject);
                mask.alpha = 0;
                // The panel starts at zero scale, parented to the top-right gift button and
                // centred on it, so it appears to grow out of that button.
                this.gameObject.transform.localScale = new Vector3(0, 0, 0);
                this.gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_zeroGift.transform);
                this.gameObject.transform.localPosition = new Vector3(0, 0, this.gameObject.transform.localPosition.z);
                // After 0.4 s the panel moves back under the view root. SetParent keeps world
                // position by default, so p is the button's spot in root space, and the panel
                // tweens from there to the centre over 0.5 s.
                vp_Timer.In(0.4f, () =>
                {
                    this.gameObject.transform.SetParent(ViewTree.go.transform);
                    Vector3 p = this.gameObject.transform.localPosition;
                    TweenPosition tp = TweenUtils.AddTweenPositionComponent(this.gameObject, new Vector3(p.x, p.y, p.z), new Vector3(0, 0, p.z), 0.5f, true);
                    // TopMaskView stays open and the mask stays transparent until the position
                    // tween finishes; the true argument makes the handler fire once.
                    EventDelegate.Add(tp.onFinished, () =>
                    {
                        mask.alpha = 1;
                        Singleton<TopMaskView>.Instance.CloseView(this.gameObject);
                    }, true);

                    TweenScale ts = TweenUtils.AddTweenScaleComponent(this.gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f, true);
                });
            }

            if (Singleton<WaitingView>.Instance.IsOpened)
                Singleton<WaitingView>.Instance.CloseView();

            Singleton<ZeroGiftMode>.Instance.IsFirstShowHHHD = false;

            // updateLeftItem must run first, since it fills leftDic, which the two updates read.
            updateLeftItem();
            UpdateGiftInfo();
            UpdateGiftReturnInfo();
        }

        public void OpenByType(uint type)
        {
            currentType = type;
            OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            // Disposes any preview model so nothing is left under the Model node after closing.
            ClearModel();
        }

        private void updateLeftItem()
        {
            // Rebuilt on every open; leftDic entries are overwritten by id and never removed.
            leftToggle.Clear();

            foreach (Transform go in function.transform)
            {
                leftToggle.Add(go.GetComponent<UIToggle>());
            }

            foreach (UIToggle tog in leftToggle)
            {
                // The toggle's GameObject name must be a plain unsigned number, or uint.Parse
                // throws.
                uint index = uint.Parse(tog.name);

                var lab = NGUITools.FindInChild<UILabel>(tog.gameObject, "label");

                if (!leftDic.ContainsKey(index) || leftDic[index] != tog.gameObject)
                {
                    leftDic[index] = tog.gameObject;
                }

                // Assigned with = rather than +=, so reopening replaces the handler instead of
                // stacking one more per open.
                tog.onStateChange = (bool s) =>
                {
                    // Every state change first resets the label to the unselected style; only the
                    // toggle turning on applies the white outlined style and switches the gift.
                    lab.color = ColorConst.Color1_color;
                    lab.effectStyle = UILabel.Effect.None;
                    if (s)
                    {
                        if (!IsInit)
                        {
                            isOperation = true;
                        }
                        IsInit = false;
                        lab.color = ColorConst.WHITE_COLOR;
                        lab.effectStyle = UILabel.Effect.Outline;
                        lab.effectColor = new Color(156 / 255f, 80 / 255f, 39 / 255f);
                        ChangeType(index);
                    }
                };
            }
            // Applies the stored selection once the handlers exist. With the default 10001, this
            // turns on leftToggle[0] and loads that gift.
            ChangeType(currentType);
        }

        /// <summary>
        /// Shows only titleList[index]; an index outside 0 to 2 hides all three.
        /// </summary>
        private void titleListActivity(int index)
        {
            for (int i = 0; i < titleList.Length; i++)
            {
                if (index == i)
                    titleList[i].SetActive(true);
                else
                    titleList[i].SetActive(false);
            }
        }

        /// <summary>
        /// Records the selection, clears its first-show flag, syncs the title and toggle, reloads
        /// the preview, requests fresh info and reward info, then redraws from the data cached so
        /// far. The redraw repeats when DataUpdated gets the replies. An id outside the three cases
        /// skips only the title and toggle step.
        /// </summary>
        private void ChangeType(uint index)
        {
            currentType = index;

            switch (currentType)
            {
                case 10001:
                    // GetBoolByLeftDicKey turns the gift id into its slot in firstHHHDList.
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(10001)] = false;
                    titleListActivity(0);
                    leftToggle[0].value = true;
                    break;
                case 20001:
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(20001)] = false;
                    titleListActivity(1);
                    leftToggle[1].value = true;
                    break;
                case 20002:
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(20002)] = false;
                    titleListActivity(2);
                    leftToggle[2].value = true;
                    break;
            }

            loadWeaponModel(currentType);

            Singleton<ZeroGiftController>.Instance.GetGiftZeroInfoMsg();
            // The id is cast to ushort for the message; all three ids fit below 65535.
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg((ushort)currentType);

            UpdateGiftInfo();
            UpdateGiftReturnInfo();
        }

        public override void Update()
        {
            // Runs once per second while the countdown is positive. For example, at Time.time 10.2
            // with nextShowTipsTime 10.0, it ticks and sets the next allowed tick to 11.2.
            if (Time.time > nextShowTipsTime && nextTime > 0)
            {
                nextShowTipsTime = Time.time + 1;
                UpdateNextTime();
            }
        }

        /// <summary>
        /// Counts one second off nextTime, clamps it at zero and writes it through
        /// TimeUtil.GetCountdown. A value of 61 becomes 60 on this tick.
        /// </summary>
        private void UpdateNextTime()
        {
            nextTime--;
            int day = nextTime / (24 * 3600);       //J计算天数
            int hour = (nextTime - day * 24 * 3600) / 3600;     //计算小时
            int min = (nextTime - day * 24 * 3600 - hour * 3600) / 60;  //计算分钟
            int sec = (nextTime % 60);          //计算秒

            if (nextTime <= 0)
            {
                nextTime = 0;
            }

            bottomTipsTimeLabel.text = TimeUtil.GetCountdown(nextTime);
        }

        /// <summary>
        /// Redraws the selected gift from ZeroGiftMode.giftInfo, which needs an entry for
        /// currentType and for every key in leftDic. State 2 shows the return list. Any other state
        /// shows the reward grid and an action button whose label, enabled flag and click action
        /// depend on the gift id, the state and whether the countdown has run out.
        /// </summary>
        private void UpdateGiftInfo()
        {
            var zeroGift = Singleton<ZeroGiftMode>.Instance.giftInfo;

            // The marker named hhhd on each left toggle is hidden for state 0, shown for state 1
            // and left as it is for any other state.
            foreach (uint temp in leftDic.Keys)
            {
                if (zeroGift.Find(o => o.id == temp).state == 0)
                {
                    NGUITools.FindChild(leftDic[temp], "hhhd").SetActive(false);
                }
                else if (zeroGift.Find(o => o.id == temp).state == 1)
                {
                    NGUITools.FindChild(leftDic[temp], "hhhd").SetActive(true);
                }
            }

            PCustomDataType.PZeroGift ZeroVo = zeroGift.Find(o => o.id == currentType);
            // The countdown restarts from the server value on every redraw, so Update's local
            // ticking is corrected each time data arrives.
            nextTime = (int)ZeroVo.remianTime;
            bottomTipsTimeLabel.text = TimeUtil.GetCountdown(nextTime);

            if (nextTime <= 0)
            {
                // Once the time is up, the countdown text is replaced by a fixed word; "[-]"
                // closes an NGUI colour tag.
                bottomTipsTimeLabel.text = LanguageManager.GetWord("ZeroGiftView_100") + "[-]";
            }

            // State 2 hides the button and tips, swaps in the return panel (rightObj2) and
            // refreshes it, then resets the grid and scroll position.
            if (zeroGift.Find(o => o.id == currentType).state == 2)
            {
                bottom_btn_get.SetActive(false);
                UpdateGiftReturnInfo();
                rightObj2.SetActive(true);
                rightObj1.SetActive(false);

                NGUITools.SetActive(bottomTipsLabel, false);

                rightObjGrid.Reposition();
                rightGridObjScrollerView.ResetPosition();
            }
            else
            {
                NGUITools.SetActive(bottomTipsLabel, true);
                rightObj2.SetActive(false);
                rightObj1.SetActive(true);

                bottom_btn_get.SetActive(true);
                bottom_btn_get.isEnabled = true;
                // Default labels: state 1 gets ZeroGiftView_200, anything else ZeroGiftView_300.
                // The block below replaces them for every id but 10001.
                if (ZeroVo.state == 1)
                {
                    bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_200");
                }
                else
                {
                    bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_300");
                }

                if (currentType != 10001)
                {
                    // For the other ids, state 0 gets the ZeroGiftView_400 label and any other
                    // state ZeroGiftView_500.
                    bottom_btn_get.isEnabled = ZeroVo.state == 2 ? false : true;
                    if (ZeroVo.state == 0)
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_400");
                    }
                    else
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_500");
                    }
                }

                // The button's marker shows only when the gift is in state 1 and its remianTime is
                // not zero.
                bottom_btn_get.FindChild("hhhd").SetActive(ZeroVo.state == 1 && ZeroVo.remianTime != 0);
                // The handler captures this ZeroVo, so a click acts on the state from the last
                // redraw. Other ids in state 0 send a buy request. Id 10001 in state 1 claims its
                // reward, and 10001 in state 0 closes the view. Other cases do nothing beyond
                // marking the view as manually operated.
                bottom_btn_get.onClick = o =>
                {
                    isOperation = true;
                    if (currentType != 10001 && ZeroVo.state == 0)
                    {
                        Singleton<ZeroGiftController>.Instance.GetGiftZeroBuyMsg((ushort)currentType);
                    }
                    else if (currentType == 10001 && ZeroVo.state == 1)
                    {
                        Singleton<ZeroGiftController>.Instance.GetGiftZeroGetActiveRewardMsg((ushort)currentType);
                    }
                    else if (currentType == 10001 && ZeroVo.state == 0)
                    {
                        CloseView();
                    }
                };

                List<PCustomDataType.PGoodsSimple> zeroReward = ZeroVo.zeroReward;
                List<PCustomDataType.PGoodsSimple> returnReward = ZeroVo.returnReward;

                // returnReward must have at least one entry; only its first item goes in the big
                // slot.
                rightGridGameObjectBig.GetComponent<ItemContainer>().setGoods(returnReward[0].id, 0, true);
                rightGridGameObjectBig.GetComponent<ItemContainer>().updateGoodsSprite(true);
                rightGridGameObjectBig.GetComponent<ItemContainer>().setItemCount(returnReward[0].count, true);
                // A count of exactly 1 still forces the num label on with the text "1". Every
                // count gets a black outline.
                if (returnReward[0].count == 1)
                {
                    NGUITools.SetActive(rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>(), true);
                    rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().text = 1 + "";
                }
                rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().effectColor = ColorConst.BLACK_COLOR;

                var count = zeroReward.Count;
                // Runs to the larger of the child count and the reward count. Existing children
                // are reused and extra ones cloned; surplus children are hidden. With 3 children
                // and 5 rewards, 2 clones are added. With 5 children and 2 rewards, 3 are hidden.
                for (int i = 0; i < rightGrid.transform.childCount || i < count; i++)
                {
                    GameObject item = null;
                    if (i < rightGrid.transform.childCount)
                    {
                        item = rightGrid.transform.GetChild(i).gameObject;
                        item.SetActive(true);
                    }
                    else
                    {
                        // The template item is itself a child of the grid, so it is reused as slot
                        // 0 and copied for the slots that don't exist yet.
                        item = UnityEngine.Object.Instantiate(rightGridGameObject);
                        item.transform.parent = rightGrid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = new Vector3(1f, 1f, 1f);
                    }

                    if (i < count)
                    {
                        // Cloned items may already carry an ItemContainer copied from the
                        // template, so one is added only if it is missing.
                        if (item.GetComponent<ItemContainer>() == null)
                        {
                            item.AddComponent<ItemContainer>().initContainer();
                        }
                        item.GetComponent<ItemContainer>().setGoods(zeroReward[i].id, 0, true);
                        item.GetComponent<ItemContainer>().updateGoodsSprite(true);
                        item.GetComponent<ItemContainer>().setItemCount(zeroReward[i].count, true);
                        if (zeroReward[i].count == 1)
                        {
                            NGUITools.SetActive(NGUITools.FindChild(item, "num").GetComponent<UILabel>(), true);
                            NGUITools.FindChild(item, "num").GetComponent<UILabel>().text = 1 + "";
                        }
                        NGUITools.FindChild(item, "num").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                        NGUITools.FindChild(item, "num").GetComponent<UILabel>().effectColor = ColorConst.BLACK_COLOR;
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                rightGrid.Reposition();

                // Once the countdown is out and the gift is not in state 2, this overrides the
                // button set up above. Id 10001 shows ZeroGiftView_600 and is enabled only in
                // state 1. Other ids show ZeroGiftView_700 disabled, and the tips line is hidden
                // in both cases.
                if (nextTime <= 0 && zeroGift.Find(o => o.id == currentType).state != 2)
                {
                    bottom_btn_get.SetActive(true);
                    if (ZeroVo.id == 10001)
                    {
                        bottom_btn_get.isEnabled = ZeroVo.state == 1 ? true : false;
                        bottom_btn_get.FindChild("hhhd").SetActive(ZeroVo.state == 1);
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_600");
                        NGUITools.SetActive(bottomTipsLabel, false);
                    }
                    else
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_700");
                        bottom_btn_get.isEnabled = false;
                        NGUITools.SetActive(bottomTipsLabel, false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the largest day in the list, or 0 if the list is empty. For days 1, 3 and 7 it
        /// returns 7.
        /// </summary>
        private int GetMaxDay(List<PCustomDataType.PZeroReturn> goods)
        {
            var returnInfo = goods;
            int maxDay = 0;
            for (int i = 0; i < returnInfo.Count; i++)
            {
                if (returnInfo[i].day > maxDay)
                {
                    maxDay = returnInfo[i].day;
                }
            }
            return maxDay;
        }

        /// <summary>
        /// Redraws the return list for currentType from ZeroGiftMode.returnInfoDic, which must hold
        /// a non-empty list under that id. It also updates the left marker and the header text,
        /// then lays out one ZeroInfoReturnRightItem row per entry.
        /// </summary>
        private void UpdateGiftReturnInfo()
        {
            var returnInfo = Singleton<ZeroGiftMode>.Instance.returnInfoDic[(int)currentType];

            // The left marker shows when any entry of this gift is in state 1.
            NGUITools.FindChild(leftDic[currentType], "hhhd").SetActive(returnInfo.FindAll(o => o.state == 1).Count > 0);

            string goodsNmae;
            // The goods word comes from the first entry as stored, read before the sort below
            // reorders the list.
            if (returnInfo[0].goodsId == 900001)
            {
                goodsNmae = LanguageManager.GetWord("ZeroGiftView_800");
            }
            else
            {
                goodsNmae = LanguageManager.GetWord("ZeroGiftView_900");
            }
            var day = GetMaxDay(returnInfo);
            var count = returnInfo.Count;
            // List.Sort reorders, in place, the same list that lives in
            // ZeroGiftMode.returnInfoDic, so other readers of that list see the sorted order.
            returnInfo.Sort((x, y) => Comparison(x, y));

            // The header is filled with the largest day and the goods word from the format string
            // ZeroGiftView_1100.
            topLabel.text = string.Format(LanguageManager.GetWord("ZeroGiftView_1100"), day, goodsNmae);

            // Uses the same reuse, clone and hide pattern as the reward grid, with
            // rightGridObjGameObject as the template.
            for (int i = 0; i < rightObjGrid.transform.childCount || i < count; i++)
            {
                GameObject item = null;
                if (i < rightObjGrid.transform.childCount)
                {
                    item = rightObjGrid.transform.GetChild(i).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(rightGridObjGameObject);
                    item.transform.parent = rightObjGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                if (i < count)
                {
                    // A new wrapper is built over the row's GameObject on every refresh and given
                    // the entry and its position.
                    ZeroInfoReturnRightItem zeroItem = new ZeroInfoReturnRightItem(item);
                    zeroItem.SetData(returnInfo[i], i);
                }
                else
                {
                    item.SetActive(false);
                }
            }
            rightObjGrid.Reposition();
            rightGridObjScrollerView.ResetPosition();
        }

        /// <summary>
        /// bool.CompareTo puts false before true, so each step moves the tested state later. The
        /// order is: states other than 0, 1 and 2, then state 1, then state 0, then state 2, with
        /// ties broken by ascending day. For example, entries (state 2, day 1), (state 0, day 2)
        /// and (state 1, day 3) sort as day 3, day 2, day 1.
        /// </summary>
        private int Comparison(PCustomDataType.PZeroReturn x, PCustomDataType.PZeroReturn y)
        {
            int result = (x.state == 2).CompareTo(y.state == 2);
            if (result == 0)
            {
                result = (x.state == 0).CompareTo(y.state == 0);
                if (result == 0)
                {
                    result = (x.state == 1).CompareTo(y.state == 1);
                    if (result == 0)
                    {
                        return x.day.CompareTo(y.day);
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Clears the old preview, then builds a new one from the SysZeroGiftVo row for the gift
        /// id. The model id is picked by the player's job, and model_type chooses how it is shown.
        /// The built object arrives later through a load callback.
        /// </summary>
        private void loadWeaponModel(uint id)
        {
            ClearModel();

            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                petModel = new PetDisplay();

                SysZeroGiftVo szg = BaseDataMgr.instance.GetDataById<SysZeroGiftVo>(id);
                // Job 1 uses model[0] and job 2 uses model[1]; every other job uses model[2], so
                // the array needs three entries.
                switch (MeVo.instance.job)
                {
                    case 1:
                        modelId = szg.model[0];
                        break;
                    case 2:
                        modelId = szg.model[1];
                        break;
                    default:
                        modelId = szg.model[2];
                        break;
                }

                switch (szg.model_type)
                {
                    case 1:
                        // Type 1 dresses the player's role with the current fashion and passes
                        // modelId in the sixth argument.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, modelId, 0, new Com.Game.Module.Role.ModelControl(go =>
                        {
                            LoadRoleCallBack(go);
                        }), 2, true);
                        break;
                    case 2:
                        // Type 2 passes modelId in the fashion slot when a wardrobe record exists
                        // or modelId is 0. A positive id without a record builds a plain role
                        // instead.
                        var weaponDataVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(modelId);
                        if (modelId > 0 && weaponDataVo == null)
                            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(go =>
                            {
                                LoadRoleCallBack(go);
                            }), 2, true);
                        else
                            RoleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, new Com.Game.Module.Role.ModelControl(go =>
                            {
                                LoadRoleCallBack(go);
                            }), 2, true);
                        break;
                    case 3:
                        // Type 3 builds a plain role with a different final argument, then mounts
                        // modelId on it; LoadRoleCallBack2 places it.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(go =>
                        {
                            LoadRoleCallBack2(go);
                        }), 1, true);
                        RoleModel.ChangeMount(modelId, 1, 0, 0, false);
                        break;
                    case 4:
                        // Type 4 builds a pet display from a TrumpVo for modelId at grade 1,
                        // placed by onTrumpModelLoadBack.
                        TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(modelId, (byte)1, 0, 0);
                        trumpVo.ModelLoadCallBack = go =>
                        {
                            onTrumpModelLoadBack(go);
                        };
                        petModel = PetDisplay.CreatePet(trumpVo);
                        break;
                    case 5:
                        MonsterVo monsterVo = new MonsterVo();
                        monsterVo.Type = 400;
                        monsterVo.monsterId = modelId;
                        break;
                }
            }
        }

        // 怪物模型
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            // Any earlier monster display is disposed before a new one is created.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                // The callback captures monsterVo so the placement step can read its monsterId.
                monsterVo.ModelLoadCallBack = delegate (BaseDisplay dp)
                {
                    LoadMonsterCallback(dp, monsterVo);
                };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
            }
        }

        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // Loading is asynchronous, so a result that arrives after the view closes is disposed
            // instead of being shown.
            if (IsOpened == false)
            {
                display.Dispose();
                return;
            }
            if (MonModel == null) return;

            if (MonModel.GoBase == null)
            {
                return;
            }
            MonModel.GoBase.transform.parent = roleBackground.transform;

            Quaternion q = new Quaternion(11f, 260f, 320f, 0);

            // Monster 700102 gets its own position, scale and angle; every other id, 700101
            // included, uses the same values.
            switch (monsterVo.monsterId)
            {
                case 700101:
                    MonModel.GoBase.transform.localPosition = new Vector3(49.06f, 60, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(100f, 100f, 100f);
                    q = Quaternion.Euler(20.50f, 146.710f, 354.600f);
                    break;
                case 700102:
                    MonModel.GoBase.transform.localPosition = new Vector3(38.44f, 36.2f, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
                    q = Quaternion.Euler( 37f , 184f , 13f);
                    break;
                default:
                    MonModel.GoBase.transform.localPosition = new Vector3(49.06f, 60, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(100f, 100f, 100f);
                    q = Quaternion.Euler(20.50f, 146.710f, 354.600f);
                    break;
            }

            // Moved to the Viewport layer before its rotation is applied.
            NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Viewport"));
            MonModel.GoBase.transform.localRotation = q;

            // Any MonsterAiController on the display's controller object is destroyed, leaving
            // only the static preview.
            MonsterAiController mac = MonModel.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != mac)
            {
                GameObject.Destroy(mac);
            }
        }

        /// <summary>
        /// Places a loaded pet under the Model node, or disposes it if the view has closed since
        /// the load began.
        /// </summary>
        void onTrumpModelLoadBack(BaseDisplay go)
        {
            PetDisplay pet = (PetDisplay)go;
            if (IsOpened == false)
            {
                go.Dispose();
                return;
            }

            roleBackground.SetActive(true);
            // The spin control turns the pet's first child, not its root.
            spin.target = pet.GoBase.transform.GetChild(0);
            pet.GoBase.transform.parent = roleBackground.transform;
            TrumpVo bean = pet.GetMeVoByType<TrumpVo>();

            // Height offset and scale come from TrumpView helpers keyed by the trump id. Scale is
            // model_ratio at the pet's grade times ModelDisplayScale, so a ratio of 2 with a
            // display scale of 50 gives 100.
            int offsetY = TrumpView.ModelDisplayYOffset(bean.SysTrump.id);

            pet.GoBase.transform.localPosition = new Vector3(50, 10 + offsetY, 0);
            pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, bean.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);
            float s = bean.SysTrump.model_ratio[bean.pTrump.grade] * TrumpView.ModelDisplayScale(((TrumpVo)pet.GetVo()).trumpId);
            pet.GoBase.transform.localScale = new Vector3(s, s, s);

            // Put on the Mode layer, with its box collider turned off.
            NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
            pet.BoxCollider.enabled = false;
        }

        /// <summary>
        /// Placement for the mount preview (model type 3). The spin control turns the whole role
        /// root, which is turned 225 degrees about Y and scaled by 150. Every child of GoCloth is
        /// hidden.
        /// </summary>
        public void LoadRoleCallBack2(GameObject go)
        {
            int i;
            // The late-load check runs only when go is non-null; a null go on a closed view falls
            // through to the RoleModel checks below.
            if (IsOpened == false && go != null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                spin.target = RoleModel.GoBase.transform;
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(50, -30, 0);

                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                for (i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Placement for role previews (types 1 and 2). The spin control turns the root's first
        /// child, the model is turned 180 degrees and scaled by 150, the cloth collider is turned
        /// off and any weapon is hidden.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (IsOpened == false && go != null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }

            roleBackground.SetActive(true);

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                spin.target = RoleModel.GoBase.transform.GetChild(0);
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(54, 0, -150);

                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Both Clear and HandleBeforeCloseView call ClearModel; it nulls each field after
        /// disposing, so a second call does nothing.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            ClearModel();
        }

        /// <summary>
        /// Disposes whichever of the role, pet and monster displays exist.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so DataUpdated runs only while the two calls bracket
        /// the view's life.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ZeroGiftMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZeroGiftMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// UPDATE_INFO redraws the gift panel. UPDATE_INFO_RETURN redraws the return list unless
        /// ZeroGiftMode.firstOpen is true, and it always refreshes the left markers.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ZeroGiftMode>.Instance.UPDATE_INFO)
            {
                UpdateGiftInfo();
            }
            if (code == Singleton<ZeroGiftMode>.Instance.UPDATE_INFO_RETURN)
            {
                if (Singleton<ZeroGiftMode>.Instance.firstOpen == false)
                {
                    UpdateGiftReturnInfo();
                }
                updateHHHd();
            }
        }

        /// <summary>
        /// Sets each gift's left marker from its return list. Every id in returnInfoDic must also
        /// be a key in leftDic.
        /// </summary>
        private void updateHHHd()
        {
            foreach (int temp in Singleton<ZeroGiftMode>.Instance.returnInfoDic.Keys)
            {
                NGUITools.FindChild(leftDic[(uint)temp], "hhhd").SetActive(Singleton<ZeroGiftMode>.Instance.returnInfoDic[temp].FindAll(o => o.state == 1).Count > 0);
            }
        }

        /// <summary>
        /// Maps 10001 to 0, 20001 to 1 and 20002 to 2; any other id falls back to 0.
        /// </summary>
        private int GetBoolByLeftDicKey(uint temp)
        {
            int index = 0;
            switch (temp)
            {
                case 10001:
                    index = 0;
                    break;
                case 20001:
                    index = 1;
                    break;
                case 20002:
                    index = 2;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Runs only if the view is open and the user has not touched it. It shrinks the panel back
        /// into the top-right gift button over 0.5 s and closes it when the move finishes. A 1 s
        /// timer also closes it if it is still open then.
        /// </summary>
        public void AutoCloseView()
        {
            if (isOperation == false && IsOpened)
            {
                Singleton<TopMaskView>.Instance.OpenView(this.gameObject);
                mask.alpha = 0;
                this.gameObject.transform.localScale = new Vector3(0, 0, 0);
                this.gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_zeroGift.transform);
                // Read after SetParent, which keeps world position, so p is the panel's offset
                // from the button and the tween runs it to the button's centre.
                Vector3 p = this.gameObject.transform.localPosition;
                TweenPosition tp = TweenUtils.AddTweenPositionComponent(this.gameObject, new Vector3(p.x, p.y, p.z), new Vector3(0, 0, p.z), 0.5f, true);
                EventDelegate.Add(tp.onFinished, () =>
                {
                    Singleton<TopMaskView>.Instance.CloseView(this.gameObject);
                    CloseView();
                }, true);

                TweenScale ts = TweenUtils.AddTweenScaleComponent(this.gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f, true);

                vp_Timer.In(1f, () =>
                {
                    if (Singleton<ZeroGiftView>.Instance.IsOpened)
                    {
                        Singleton<ZeroGiftView>.Instance.CloseView();
                    }
                });
            }
        }

        /// <summary>
        /// Set by TweenOpenView and cleared by the next HandleAfterOpenView.
        /// </summary>
        private bool isTween = false;

        /// <summary>
        /// Opens with the grow-from-button animation; a plain OpenView or OpenByType opens without
        /// it.
        /// </summary>
        public void TweenOpenView()
        {
            isTween = true;
            OpenView();
        }
    }
}
