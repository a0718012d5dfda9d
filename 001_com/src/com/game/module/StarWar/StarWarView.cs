/*
 * Shows the star war task list with progress, rewards and an accept or commit button per task,
 * plus a button that enters the star war scene. Init asks StarWarControl for the tasks. The answer
 * arrives later through StarWarMode's dataUpdatedWithParam event, which the register and cancel
 * handlers attach and detach. On code 2, initItems pairs every configured SysStarWarVo row with
 * the server task of the same id. It fills pooled row objects cloned from the template and then
 * repositions the grid. Row buttons send TaskAccept for untaken tasks and TaskCommit for taken
 * ones.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.StarWar
{
    class StarWarView : BaseView<StarWarView>
    {
        /// <summary>
        /// Row pool indexed by config row position; items[0] is the template itself, and rows are
        /// only added, never removed, so later refreshes reuse and hide them.
        /// </summary>
        private List<GameObject> items;
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;
        private UILabel time;
        private Button btn_in;
        private float nextTime = 0;

        public override string url
        {
            get
            {
                return "UI/StarWar/StarWarView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            // Also used as the key for the rules window opened from the "rule" widget.
            get { return 279; }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam(System.Object sender, int code, System.Object param)
        {
            // Only code 2 is handled, and its param is cast straight to List<PStarWarTask>; a
            // param of any other type throws InvalidCastException.
            if (code == 2)
            {
                List<PStarWarTask> swlist = (List<PStarWarTask>)param;
                initItems(swlist);
            }
        }

        private void updateMyAreaInfo()
        {
        }

        protected override void Init()
        {
            // The request is sent during Init, and rows appear only once the mode raises code 2
            // with the task list.
            Singleton<StarWarControl>.Instance.GetTask();
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
            FindInChild<UIWidgetContainer>("rule").onClick = (e =>
            {
                RulesView.instance.ShowWindow(panelID);
            });

            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            time = FindInChild<UILabel>("time");
            time.SetActive(false);
            btn_in = FindInChild<Button>("btn_in");
            btn_in.onClick = OnIn;
            // Every grid Reposition, including the one at the end of initItems, also resets the
            // scroll view's position.
            grid.onReposition = scrollView.ResetPosition;
            items = new List<GameObject>();
            // The template serves as row 0, so clones are made only from the second row onwards.
            items.Add(template);
        }

        private void OnIn(GameObject go)
        {
            // When CheckShowQuitTips returns true, the scene change to 60011 is left to the
            // callback passed in; otherwise the scene changes at once.
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                Singleton<MapMode>.Instance.changeScene(60011, false);
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(60011, false);
        }

        /// <summary>
        /// Example: with 3 config rows and 5 pooled items, rows 0 to 2 are refilled and
        /// reactivated, and items 3 and 4 are hidden after the loop.
        /// </summary>
        private void initItems(List<PStarWarTask> swlist)
        {
            List<SysStarWarVo> list = BaseDataMgr.instance.GetDataListByType<SysStarWarVo>();
            int k = 0;
            foreach (SysStarWarVo vo in list)
            {
                int num = 0;
                Color cc = ColorConst.Color1_color;
                PStarWarTask sw = swlist.Find(e => e.taskId == vo.id);
                // A task in state 0 shows its count in blue and one in state 1 shows it in green.
                // State 2, or no task at all, keeps num 0 and the default colour.
                if (sw != null && sw.state != 2)
                {
                    num = sw.num;
                    cc = sw.state == 0 ? ColorConst.BLUE_COLOR : ColorConst.GREEN_COLOR;
                }
                GameObject item = null;
                if (items.Count > k)
                {
                    item = items[k];
                    item.SetActive(true);
                }
                else
                {
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.name = k.ToString();
                    items.Add(item);
                }
                NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(item, "act").text = vo.type == 2 ? LanguageManager.GetWord("StarWarView_100") : LanguageManager.GetWord("StarWarView_200");
                Button btn = NGUITools.FindInChild<Button>(item, "btn");
                // Copied into a per-iteration local so each button's closure sends its own row id;
                // sw is likewise captured per row.
                byte sendId = vo.id;
                btn.onClick = o =>
                {
                    // A null sw means the server has no such task, so the click accepts it;
                    // otherwise it commits it.
                    OnTask(sendId, sw == null);
                };
                if (sw != null)
                {
                    // For a known task the button shows only in state 1 and carries the
                    // StarWarView_300 text.
                    btn.SetActive(sw.state == 1);
                    btn.label.text = LanguageManager.GetWord("StarWarView_300");
                }
                else
                {
                    btn.SetActive(true);
                    btn.label.text = LanguageManager.GetWord("StarWarView_400");
                }
                UILabel target = NGUITools.FindInChild<UILabel>(item, "target");
                // State 2 replaces the progress text with the StarWarView_500 format filled with
                // the name; otherwise, with num 3 and target 10, the text reads "name(3/10)".
                if (sw != null && sw.state == 2)
                {
                    target.text = string.Format(LanguageManager.GetWord("StarWarView_500"), vo.name);
                }
                else
                {
                    target.text = vo.name + "(" + num + "/" + vo.target + ")";
                }
                target.color = cc;

                uint[][] rewards = vo.reward;
                // Four reward slots are fixed: rewards[i][0] is the goods id and rewards[i][1] the
                // count. Slots beyond the configured rewards are hidden, and rewards past the
                // fourth are not shown.
                for (int i = 0; i < 4; ++i)
                {
                    GameObject rewardObj = NGUITools.FindChild(item, "items/" + i);
                    if (rewards.Length > i)
                    {
                        // AddMissingComponent reuses the container on refresh, so repeated calls
                        // do not stack components.
                        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(rewardObj);
                        ic.initContainer();
                        ic.labelNumber.fontSize = 18;
                        rewardObj.SetActive(true);
                        ic.setGoods(rewards[i][0]);
                        ic.setItemCount(rewards[i][1], true);
                        ic.updateGoodsSprite(true);
                    }
                    else
                    {
                        rewardObj.SetActive(false);
                    }

                }
                UISprite sprite = NGUITools.FindInChild<UISprite>(item, null);
                // Background sprites alternate by row index: even rows use liebiaodi2 and odd rows
                // use liebiaodi1.
                sprite.spriteName = k % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
                k++;
            }
            // Pooled rows left from a longer earlier list are hidden rather than destroyed.
            if (items.Count > list.Count)
            {
                for (int i = list.Count; i < items.Count; ++i)
                {
                    items[i].SetActive(false);
                }
            }
            grid.Reposition();
        }

        private void OnTask(byte p, bool isAccept)
        {
            if (isAccept)
            {
                Singleton<StarWarControl>.Instance.TaskAccept(p);
            }
            else
            {
                Singleton<StarWarControl>.Instance.TaskCommit(p);
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateMyAreaInfo();
        }

        public override void Update()
        {
        }

    }
}
