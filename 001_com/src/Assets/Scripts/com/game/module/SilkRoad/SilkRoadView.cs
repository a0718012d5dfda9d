/*
 * Shows one role's caravan: eight box slots, the selected box's required goods and reward, the
 * overall start reward, and buttons to load, ask for help and depart. Open(roleId) stores the role
 * before opening the base view. After opening, updateInfo pulls that role's record from
 * SilkRoadMode and redraws the slots, the help counter and the overall reward. The view refreshes
 * when SilkRoadMode reports UPDATE_INFO for the same role, or when GoodsMode reports a goods
 * change, because bag counts drive the slot labels. All actions go through SilkRoadControl. On the
 * help button, a short press asks for help on the selected box, while holding for one second opens
 * the help view.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    [Hotfix]
    [LuaCallCSharp]
    class SilkRoadView : BaseView<SilkRoadView> //丝路商队
    {
        /// <summary>
        /// item shows the selected box's required goods, itemReward shows that box's reward, and
        /// itemRewardAll shows the first start reward.
        /// </summary>
        ItemContainer item;
        ItemContainer itemReward;
        ItemContainer itemRewardAll;
        readonly List<SilkRoadItem> listItems = new List<SilkRoadItem>();
        Button btnHelp;
        Button btnLoad;
        Button btnGo;
        ulong roleId;
        PSilkRoads vo;
        /// <summary>
        /// Cap shown in the help button label; the button is disabled once it is reached.
        /// </summary>
        private const byte HELP_TIMES_TOTAL = 2; //帮助次数总数
        SilkRoadItem boxSelect;
        /// <summary>
        /// Time.time at press-down, used on release to measure how long the press lasted.
        /// </summary>
        float pressTime;
        UISprite spOver;

        public override string url
        {
            get { return "UI/SilkRoad/SilkRoadView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            // The same id 141 is passed to the rules window.
            get { return 141; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            item = FindChild("item").AddMissingComponent<ItemContainer>();
            item.initContainer();
            spOver = this.FindInChild<UISprite>("over");
            itemReward = FindChild("itemReward").AddMissingComponent<ItemContainer>();
            itemReward.initContainer();
            itemRewardAll = FindChild("itemRewardAll").AddMissingComponent<ItemContainer>();
            itemRewardAll.initContainer();
            this.FindInChild<Button>("btnClose").onClick = delegate { CloseView(); };
            btnHelp = this.FindInChild<Button>("btnHelp");
            // Uses onPress rather than onClick so that both press-down and release arrive and the
            // hold time can be measured.
            btnHelp.onPress = onHelp;
            btnLoad = this.FindInChild<Button>("btnLoad");
            btnLoad.onClick = onLoad;
            btnGo = this.FindInChild<Button>("btnGo");
            btnGo.onClick = onGo;

            // Wraps the children "items/0" to "items/7" as slots. setItem addresses them by box
            // pos, so pos 1 lands in listItems[0].
            for (var i = 0; i < 8; i++)
            {
                var g = FindChild("items/" + i);
                var silkRoadItem = new SilkRoadItem(g);
                g.GetComponent<UIWidgetContainer>().onClick = onItem;
                listItems.Add(silkRoadItem);
            }


            this.FindInChild<UIWidgetContainer>("rule").onClick = delegate
            {
                RulesView.instance.ShowWindow(141, null);
            };
        }

        private void onHelp(GameObject go, bool state)
        {
            if (vo == null)
            {
                return;
            }

            // On press-down, records the time and schedules openHelpView after one second. On
            // release, the timer for openHelpView is cancelled. A press shorter than one second,
            // such as 0.4 s, counts as a tap and requests help on the selected box.
            if (state)
            {
                pressTime = Time.time;
                vp_Timer.In(1, openHelpView);
            }
            else
            {
                vp_Timer.CancelAll("openHelpView");
                var pre = Time.time - pressTime;
                if (pre < 1) //短击
                {
                    if (boxSelect != null)
                    {
                        Singleton<SilkRoadControl>.Instance.ForHelp(0, boxSelect.vo.pos);
                    }
                }
            }
        }

        private void openHelpView()
        {
            Singleton<SilkRoadHelpView>.Instance.Open(vo);
        }

        /// <summary>
        /// Deselects the current slot and drops boxSelect, so the next setItem selects the first
        /// slot again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            listItems.Clear();
            vo = null;
            if (boxSelect != null)
                boxSelect.Select(false);
            boxSelect = null;
        }

        /// <summary>
        /// The slot name was set to the box pos by SilkRoadItem.SetInfo; it is parsed back and
        /// matched against each slot's pos. The panel then shows that box's goods and reward. Load
        /// and help stay visible only while the box is unfilled, and the over marker shows once it
        /// is filled.
        /// </summary>
        private void onItem(GameObject go)
        {
            if (boxSelect != null)
            {
                boxSelect.Select(false);
            }

            var index = byte.Parse(go.name);
            for (var i = 0; i < listItems.Count; i++)
            {
                var junChang = listItems[i].vo;
                if (index == junChang.pos)
                {
                    boxSelect = listItems[i];
                    boxSelect.Select();
                    break;
                }
            }

            item.setGoods(boxSelect.vo.goodsId);
            item.setItemCount(boxSelect.vo.num);
            item.updateGoodsSprite();

            itemReward.setGoods(boxSelect.vo.reward.id);
            itemReward.setItemCount(boxSelect.vo.reward.count);
            itemReward.SetBind(boxSelect.vo.reward.bind);
            itemReward.updateGoodsSprite();

            btnLoad.SetActive(boxSelect.vo.nowNum < boxSelect.vo.num);
            btnHelp.SetActive(boxSelect.vo.nowNum < boxSelect.vo.num);

            spOver.SetActive(boxSelect.vo.nowNum >= boxSelect.vo.num);
        }

        private void onLoad(GameObject go)
        {
            if (vo == null || boxSelect == null)
            {
                return;
            }

            // When the bag holds fewer than required, the view opens the guide for obtaining the
            // goods instead of sending a load. Otherwise it loads the full required num for the
            // selected pos.
            var hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(boxSelect.vo.goodsId);
            if (hasCount < boxSelect.vo.num)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(boxSelect.vo.goodsId);
                return;
            }

            Singleton<SilkRoadControl>.Instance.Load(vo.roleId, boxSelect.vo.pos, boxSelect.vo.num);
        }

        private void onGo(GameObject go)
        {
            Singleton<SilkRoadControl>.Instance.Go();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdatedWithParam(System.Object sender, int code, System.Object param)
        {
            if (sender == Singleton<SilkRoadMode>.Instance && code == SilkRoadMode.UPDATE_INFO)
            {
                // Handles only the shown role's update; param is the roleId passed by the mode.
                if ((ulong) param == roleId)
                {
                    updateInfo((ulong) param);
                }
            }
        }

        public override void DataUpdated(System.Object sender, int code)
        {
            // A goods change can alter bag counts and the has marks, so the current role's caravan
            // is redrawn.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateInfo(roleId);
            }
        }

        void updateInfo(ulong roleId)
        {
            // Replaces vo with the latest record from the mode; nothing is redrawn when no record
            // exists.
            vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            if (vo == null)
            {
                return;
            }

            setItem();
            setHelpTimes();
            setRewardAll();
        }

        private void setRewardAll()
        {
            // Only the first startReward entry is shown.
            itemRewardAll.setGoods(vo.startReward[0].id);
            itemRewardAll.setItemCount(vo.startReward[0].count);
            itemRewardAll.SetBind(vo.startReward[0].bind);
            itemRewardAll.updateGoodsSprite();
        }

        private void setHelpTimes()
        {
            byte hasCount = 0;
            byte noCount = 0;
            // Counts boxes that have received help and boxes still unfilled. Help is enabled only
            // with fewer than 2 helps used, at most 3 unfilled boxes, and the player's own
            // caravan. For example, 1 help and 3 unfilled on the own caravan enables it, while 4
            // unfilled disables it.
            for (var i = 0; i < vo.boxes.Count; i++)
            {
                var box = vo.boxes[i];
                if (box.isHelp == 1)
                {
                    hasCount++;
                }

                if (box.nowNum < box.num)
                {
                    noCount++;
                }
            }

            btnHelp.label.text = LanguageManager.GetWord("SilkRoadView_200") + hasCount + "/" + HELP_TIMES_TOTAL;
            btnHelp.isEnabled = hasCount < HELP_TIMES_TOTAL && noCount <= 3 &&
                                roleId == MeVo.instance.Id;
        }

        private void setItem()
        {
            for (var i = 0; i < vo.boxes.Count; i++)
            {
                // Places each box by its pos, so pos 1 goes to listItems[0].
                listItems[vo.boxes[i].pos - 1].SetInfo(vo.boxes[i]);
            }

            // On the first draw, slot 0 is selected through onItem. Later draws keep the current
            // slot, whose vo was just replaced by SetInfo above, and only refresh the buttons and
            // the over marker.
            if (boxSelect == null)
            {
                onItem(listItems[0].Go);
            }
            else
            {
                btnLoad.SetActive(boxSelect.vo.nowNum < boxSelect.vo.num);
                btnHelp.SetActive(boxSelect.vo.nowNum < boxSelect.vo.num);
                spOver.SetActive(boxSelect.vo.nowNum >= boxSelect.vo.num);
            }

            // Departure is enabled only when every box is filled and the caravan is the player's
            // own.
            btnGo.isEnabled = true;
            for (var i = 0; i < vo.boxes.Count; i++)
            {
                var box = vo.boxes[i];
                if (box.nowNum < box.num)
                {
                    btnGo.isEnabled = false;
                    break;
                }
            }

            if (roleId != MeVo.instance.Id)
            {
                btnGo.isEnabled = false;
            }
        }

        //收到帮助回应包重新查看其信息
        internal void GetInfoAgagin()
        {
            Singleton<SilkRoadControl>.Instance.GetInfo(roleId, 1);
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo(roleId);
        }

        /// <summary>
        /// roleId must be set before base.OpenView, because HandleAfterOpenView reads it to load
        /// the record.
        /// </summary>
        public void Open(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        /// <summary>
        /// Left empty, so the parameterless OpenView does nothing here; the view opens only through
        /// Open(roleId).
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
