/*
 * Runs a roulette-style reward reveal over 18 item cells. When opened, it fills each cell from the
 * digger model's result list. Update then steps a highlight around the cells, speeding up at first
 * and, after 1.3 seconds, easing down until it halts on the model's target position. checkCurPos
 * decides whether to stop on this lap or take an extra one, and it seeds the step counter L;
 * setSpeed counts L down to choose each step's delay. Once the highlight lands, the view closes
 * itself after 0.8 seconds, and every close first sends the model's Request67_4.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display;
using Com.Game.Module.Manager;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.WaBao
{
    internal class DiggerView : BaseView<DiggerView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Cell components in grid order; Update's index and the model's pos both index into this
        /// list, so its 18 entries form the ring the highlight runs around.
        /// </summary>
        private List<ItemContainer> goodsList;
        private GameObject item;
        /// <summary>
        /// True from open until the highlight lands on the target; Update does nothing while it is
        /// false.
        /// </summary>
        private bool isPlaying;

        private Button btn_OK;
        private List<PDiggerTreasure> listReward;
        private UIToggle tog_skip;

        /// <summary>
        /// Delay in seconds between highlight steps; smaller means a faster spin, and Update clamps
        /// it to 0.01 to 0.3.
        /// </summary>
        private float speed = 0.12f;
        private float timer = 0;

        public DiggerView()
        {
            goodsList = new List<ItemContainer>();
        }

        public override string url
        {
            get { return "UI/Wabao/DiggerView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        static UIToggle.OnStateChange hsg;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            grid = FindInChild<UIGrid>("content/grid");
            scrollView = FindInChild<UIScrollView>("content");

            item = FindChild("content/grid/item1");
            // The template stays hidden and is only cloned; its container is initialised first so
            // each clone copies a prepared cell.
            item.name = "0000";
            ItemContainer bgx = NGUITools.AddMissingComponent<ItemContainer>(item);
            bgx.initContainer();
            item.SetActive(false);

            tog_skip = FindInChild<UIToggle>("toggle/toggle");
            // Writes the skip toggle's state straight into the model; this view never reads it
            // back.
            tog_skip.onStateChange = (o) => { Singleton<DiggerModle>.Instance.isSkip = o; };

            // Builds exactly 18 cells, the same ring size that checkCurPos assumes in its
            // wrap-around arithmetic.
            for (int i = 0; i < 18; i++)
            {
                var o = NGUITools.AddChild(grid.gameObject, item);
                o.transform.localScale = new Vector3(1f, 1f, 1f);
                o.name = string.Format("{0:D4}", goodsList.Count);
                var tppi = NGUITools.AddMissingComponent<ItemContainer>(o);

                tppi = o.GetComponent<ItemContainer>();

                goodsList.Add(tppi);
                o.SetActive(true);
            }

            grid.Reposition();
            scrollView.ResetPosition();

            btn_OK = FindInChild<Button>("btn_get");
            btn_OK.onClick = btnOkclick;
        }

        protected override void HandleAfterOpenView()
        {
            isPlaying = true;
            updateItemIcon();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 1 refreshes the cells; other codes are ignored.
            if (code == 1)
            {
                updateItemIcon();
            }
        }

        /// <summary>
        /// Time.time when spinning started; 0 means not yet recorded, so the first playing frame
        /// stores it.
        /// </summary>
        private float timeSum = 0;
        private int index = 0;
        /// <summary>
        /// Final approach: the next time index reaches the target, the spin ends.
        /// </summary>
        private bool isStop;
        /// <summary>
        /// Extra-lap approach: reaching the target only switches to isStop, so the highlight passes
        /// the target once more before landing.
        /// </summary>
        private bool isStop2;
        /// <summary>
        /// Set once the stop decision is made, so checkCurPos runs only once per spin.
        /// </summary>
        private bool isAuto;
        public override void Update()
        {
            if (isPlaying)
            {
                if (timeSum == 0)
                {
                    timeSum = Time.time;
                }
                // After 1.3 seconds of acceleration, chooses how to stop: stop on this pass if the
                // target is more than 10 cells ahead, otherwise take an extra lap.
                if (Time.time - timeSum > 1.3f && !isAuto)
                {
                    if (checkCurPos())
                    {
                        isStop = true;
                    }
                    else
                    {
                        isStop2 = true;
                    }
                    isAuto = true;
                }
                // A step fires once the accumulated time exceeds the current delay, so at most one
                // step happens per frame.
                if (timer > speed)
                {
                    timer = 0;
                    if (isStop)
                    {
                        speed = setSpeed(speed);
                        // This check runs before index is highlighted, so the cell left lit is the
                        // target itself.
                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            isPlaying = false;
                            // Cancels any pending CloseView timers, then schedules a fresh close
                            // 0.8 seconds later.
                            vp_Timer.CancelAll("CloseView");
                            vp_Timer.In(0.8f, CloseView);
                        }
                    }
                    else if (isStop2)
                    {
                        speed = setSpeed(speed);
                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            // Index moves past the target right after this, so isStop matches it
                            // again only after a full 18-step lap.
                            isStop = true;
                        }
                    }
                    else
                    {
                        // Still accelerating: each step shortens the delay by 0.025 until it
                        // reaches the 0.01 floor.
                        speed -= 0.025f;
                    }

                    if (speed <= 0.01f)
                    {
                        speed = 0.01f;
                    }
                    if (speed >= 0.3f)
                    {
                        speed = 0.3f;
                    }

                    // Turns off the previous cell, wrapping from cell 0 to the last cell, then
                    // lights the current one.
                    if (index == 0)
                    {
                        NGUITools.SetActive(goodsList[goodsList.Count - 1].highLight, false);
                    }
                    else
                    {
                        NGUITools.SetActive(goodsList[index - 1].highLight, false);
                    }
                    NGUITools.SetActive(goodsList[index].highLight, true);

                    index++;
                    if (index == goodsList.Count)
                    {
                        index = 0;
                    }
                }
                timer += Time.deltaTime;
            }
        }

        private void btnOkclick(GameObject go)
        {
            btn_OK.isEnabled = false;
            CloseView();
        }

        /// <summary>
        /// Sets L to the number of steps forward from index to the model's pos around the 18-cell
        /// ring and returns true when L is above 10; otherwise it adds a lap of 18 and returns
        /// false. Example: index 15 and pos 2 give L = 18 - 15 + 2 = 5, so L becomes 23 and the
        /// result is false. When pos equals index, L is left unchanged and the result is false.
        /// </summary>
        private bool checkCurPos()
        {
            int targetIndex = Singleton<DiggerModle>.Instance.pos;
            if (targetIndex > index)
            {
                L = targetIndex - index;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L = L + 18;
                    return false;
                }
            }
            else if (targetIndex < index)
            {
                L = 18 - index + targetIndex;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L = L + 18;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Steps still to go before landing, seeded by checkCurPos; setSpeed lowers it by one per
        /// step but never below 1.
        /// </summary>
        private int L = 0;
        private float tempSpeed = 0.2f;

        /// <summary>
        /// Counts one step off L, then picks the next delay. L of 14 or more keeps 0.01. L of 5 to
        /// 13 lengthens the delay by 0.01 while it is at most 0.02, by 0.02 while it is at most
        /// 0.15, and otherwise pins it at 0.15. L of 2 to 4 gives 0.18, and 0 or 1 gives 0.2.
        /// Example: after an extra lap L starts at 23, and the delay stays 0.01 until L falls to
        /// 13, then grows 0.02, 0.03, 0.05 and so on.
        /// </summary>
        private float setSpeed(float curSpeed)
        {
            if (L > 1)
            {
                L--;
            }
            if (L >= 14)
            {
                return 0.01f;
            }
            else if (L > 4)
            {
                if (curSpeed <= 0.02f)
                {
                    tempSpeed = curSpeed + 0.01f;
                }
                else if (curSpeed <= 0.15f)
                {
                    tempSpeed = curSpeed + 0.02f;
                }
                else
                {
                    tempSpeed = 0.15f;
                }
            }
            else
            {
                switch (L)
                {
                    case 1:
                    case 0:
                        return 0.2f;
                    case 2:
                    case 3:
                    case 4:
                        return 0.18f;
                    default:
                        break;
                }

            }
            return tempSpeed;
        }

        private void updateItemIcon()
        {
            // Cell i shows entry i of this list, so the list needs at least as many entries as
            // there are cells.
            listReward = Singleton<DiggerModle>.Instance.listDiggerResult;
            for (int i = 0; i < goodsList.Count; i++)
            {
                ItemContainer temp = goodsList[i];
                Singleton<ItemManager>.Instance.InitItem(temp, listReward[i].id, GoodsConst.IsEquip(listReward[i].id) ? (byte)1 : (byte)0);
                // Types 4, 5 and 6 display fixed goods ids instead of the reward id; types 2 and 3
                // leave GoodsId as InitItem left it; any other type displays the reward id.
                switch (listReward[i].type)
                {
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        {
                            temp.GoodsId = 900016;
                        }
                        break;
                    case 5:
                        {
                            temp.GoodsId = 900018;
                        }
                        break;
                    case 6:
                        {
                            temp.GoodsId = 900017;
                        }
                        break;
                    default:
                        temp.GoodsId = listReward[i].id;
                        break;
                }

                // Equipment is decided by the reward id, but the name comes from the displayed
                // GoodsId; for non-equipment, a missing item record leaves the label unchanged.
                if (GoodsConst.IsEquip(listReward[i].id))
                {
                    SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(temp.GoodsId);

                    UILabel name = NGUITools.FindInChild<UILabel>(temp.gameObject, "name");
                    name.color = GoodsConst.GetColor(listReward[i].id);
                    name.text = equipVo.name;
                }
                else
                {
                    SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(temp.GoodsId);
                    if (data != null)
                    {
                        UILabel name = NGUITools.FindInChild<UILabel>(temp.gameObject, "name");
                        name.color = GoodsConst.GetColor(listReward[i].id);
                        name.text = data.name;
                    }
                }

                temp.setTipsActive(true);
                temp.setGoods(temp.GoodsId, 0, true, 0);
                temp.updateGoodsSprite(true);

                temp.setItemCount(listReward[i].num);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Runs on every close path: the close button, the OK button, and the timed close after
            // landing.
            Singleton<DiggerModle>.Instance.Request67_4();
        }
    }
}
