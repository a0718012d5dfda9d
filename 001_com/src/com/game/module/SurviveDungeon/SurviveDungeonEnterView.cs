/*
 * Shows the survival dungeon entry panel: the best time, the free entries left, the rule text and
 * a rank list. On open the panel hides itself and requests info and rank. It becomes visible only
 * when the rank update comes back through the mode's dataUpdated event. The enter button changes
 * to scene 97102 at once while free entries remain. Otherwise it first asks the player to confirm
 * a diamond price taken from price config 4775.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using UnityEngine;
using com.game.Public.Confirm;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonEnterView : BaseView<SurviveDungeonEnterView>
    {
        public override string url
        {
            get
            {
                return "UI/SurviveDungeon/SurviveDungeonEnterView.assetbundle";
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
        public override int panelID
        {
            get
            {
                // The panel id is also the key that setRule uses to look up the rule text in
                // SysGuideLimitVo.
                return 220;
            }
        }

        private UIGrid grids;
        private UILabel labelTips;
        private UILabel labelBestTime;
        private UILabel labelTimesLeft;
        private GameObject goTemplate;

        protected override void Init()
        {
            base.Init();
            grids = FindInChild<UIGrid>("scrollView/grids");
            labelTips = FindInChild<UILabel>("tips");
            labelBestTime = FindInChild<UILabel>("bestTime");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");
            // The first grid row is reused as a row and is also the template cloned when the rank
            // list has more entries than the grid has rows.
            goTemplate = FindChild("scrollView/grids/0");
            FindInChild<Button>("btn_close").onClick = o => CloseView();
            FindInChild<Button>("btnEnter").onClick = onEnter;
        }
        private void onEnter(GameObject go)
        {
            if (Singleton<SurviveDungeonMode>.Instance.HasFreeCount())
            {
                Singleton<MapMode>.Instance.changeScene(97102u);
            }
            else
            {
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4775u);
                // costIndex is the last index in the price array, so paid entries past the end of
                // the array all pay the last price.
                int costIndex = priceVo.diam.Length - 1;
                // Free entries are used up here, so EnterTimes is at least TimesFree and the
                // subtraction counts paid entries already made. Example: 3 prices, TimesFree 2,
                // EnterTimes 3 gives min(2, 1) = 1, so diam[1] is shown.
                int timesLeft = (int)Math.Min(costIndex,Singleton<SurviveDungeonMode>.Instance.EnterTimes - Singleton<SurviveDungeonMode>.Instance.TimesFree);
                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("SurviveDungeonEnterView_100"), priceVo.diam[timesLeft]), "OK_CANCEL", delegate()
                {
                    Singleton<MapMode>.Instance.changeScene(97102u);
                }, string.Empty);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The panel stays hidden until the rank reply arrives, where DataUpdated shows it
            // again.
            gameObject.SetActive(false);
            Singleton<SurviveDungeonControl>.Instance.GetInfo();
            Singleton<SurviveDungeonControl>.Instance.GetRank();
            setRule();
        }
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<SurviveDungeonMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<SurviveDungeonMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Events from any other sender are ignored, even if they carry the same codes.
            if (sender == Singleton<SurviveDungeonMode>.Instance)
            {
                if (code == SurviveDungeonMode.UPDATE_INFO)
                {
                    updateInfo();
                }
                else if (code == SurviveDungeonMode.UPDATE_RANK)
                {
                    gameObject.SetActive(true);
                    updateRank(Singleton<SurviveDungeonMode>.Instance.ListRank);
                }
            }
        }
        private void updateRank(List<PCustomDataType.PDungeonLiveRank> list)
        {
            int childQty = grids.transform.childCount;
            int listQty = list.Count;
            // The loop walks the larger of the row count and the entry count. Example: 3 rows and
            // 5 entries reuse rows 0 to 2 and clone rows 3 and 4. With 5 rows and 2 entries, rows
            // 2 to 4 are hidden.
            for (int i = 0, imax = Math.Max(childQty, listQty); i < imax; i++)
            {
                if (i >= childQty)
                {
                    GameObject go = NGUITools.AddChild(grids.gameObject, goTemplate);
                    setInfo(go, list[i], i);
                }
                else if (i >= listQty)
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setInfo(grids.transform.GetChild(i).gameObject, list[i], i);
                }
            }
            grids.Reposition();
        }
        private void setInfo(GameObject go, PCustomDataType.PDungeonLiveRank vo, int index)
        {
            // Rows alternate between liebiaodi1 for even indexes and liebiaodi2 for odd ones.
            go.GetComponent<UISprite>().spriteName = "liebiaodi" + ((index % 2) + 1);
            NGUITools.FindInChild<UILabel>(go, "rank").text = vo.pos.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "time").text = vo.record + "s";
        }
        private void updateInfo()
        {
            labelBestTime.text = string.Format("{0}s", Singleton<SurviveDungeonMode>.Instance.BestTime);
            // The uint subtraction wraps when entries exceed the free limit, and the int cast
            // turns that into a negative number that Max clamps. Example: TimesFree 2 and
            // EnterTimes 3 give -1, which shows 0.
            int timesLeft = Math.Max((int)(Singleton<SurviveDungeonMode>.Instance.TimesFree - Singleton<SurviveDungeonMode>.Instance.EnterTimes), 0);
            labelTimesLeft.text = timesLeft.ToString();
        }

        private void setRule()
        {
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
            labelTips.text = vo.rules;
        }
    }
}
