/*
 * Lists the players who hearted the current player's marriage-seeking entry and lets the player
 * pick one or withdraw the entry. The row items are built once in Init from the children of the
 * grid, and each refresh copies MarrySeekMode.MyHeartbeat into them. Three toggles choose a filter
 * and request the list again through MarrySeekControl.MyHeart. While registered, the view redraws
 * whenever the model raises UPDATE_MYHEART.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.main;
using com.game.Public.Confirm;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace com.game.module.MarrySeek
{
    [Hotfix]
    internal class MarrySeekMemberView : BaseView<MarrySeekMemberView>
    {
        private List<MarrySeekMemberItem> items = new List<MarrySeekMemberItem>();
        private GameObject none;
        private bool isInit;
        /// <summary>
        /// Last filter chosen by a toggle; the change button reuses it to request the same list
        /// again.
        /// </summary>
        private byte curFilter;

        public override string url
        {
            get
            {
                return "UI/MarrySeek/MarrySeekMemberView.assetbundle";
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

        protected override void Init()
        {
            this.none = base.FindChild("none");
            base.FindInChild<Button>("btn_close").onClick = o => base.CloseView();
            base.FindInChild<Button>("btn_cancel").onClick = new UIWidgetContainer.VoidDelegate(this.OnCancel);
            base.FindInChild<Button>("btn_change").onClick = new UIWidgetContainer.VoidDelegate(this.OnChange);
            // The handler receives the toggle's new state and acts only when it is true, so
            // switching tabs sends one request for the newly checked filter.
            base.FindInChild<UIToggle>("right/ckb_all").onStateChange = s =>
            {
                if (s)
                {
                    this.OnGet(0);
                }
            };
            base.FindInChild<UIToggle>("right/ckb_sh").onStateChange = s =>
            {
                if (s)
                {
                    this.OnGet(1);
                }
            };
            base.FindInChild<UIToggle>("right/ckb_zl").onStateChange = s =>
            {
                if (s)
                {
                    this.OnGet(2);
                }
            };
            GameObject grid = base.FindChild("grid");
            foreach (Transform child in grid.transform)
            {
                MarrySeekMemberItem item = new MarrySeekMemberItem(child.gameObject);
                this.items.Add(item);
            }
        }

        /// <summary>
        /// The first call after the view is created only records the filter and sets isInit,
        /// because HandleAfterOpenView draws the data the model already holds. Every later call
        /// sends a MyHeart request with the filter as its byte argument.
        /// </summary>
        private void OnGet(byte filter)
        {
            if (this.isInit)
            {
                Singleton<MarrySeekControl>.Instance.MyHeart(filter);
            }
            this.curFilter = filter;
            this.isInit = true;
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateMyHeart();
        }

        public override void RegisterUpdateHandler()
        {
            // Removing with a new delegate instance works because delegates built from the same
            // method and target compare equal.
            Singleton<MarrySeekMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarrySeekMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == MarrySeekMode.UPDATE_MYHEART)
            {
                this.UpdateMyHeart();
            }
        }

        /// <summary>
        /// Walks up to the longer of the list and the row pool: rows with data are filled, spare
        /// rows are hidden, and entries beyond the pool are not shown. For 3 entries and 5 rows,
        /// rows 0 to 2 are filled and rows 3 and 4 are hidden; for 7 entries and 5 rows, entries 5
        /// and 6 are dropped.
        /// </summary>
        private void UpdateMyHeart()
        {
            List<PMarriageSeekingHeartbeat> list = Singleton<MarrySeekMode>.Instance.MyHeartbeat;
            this.none.SetActive(list.Count == 0);
            for (int i = 0; i < list.Count || i < this.items.Count; i++)
            {
                if (i < list.Count && i < this.items.Count)
                {
                    this.items[i].SetData(list[i]);
                }
                else if (i < this.items.Count)
                {
                    this.items[i].gameObject.SetActive(false);
                }
            }
        }

        private void OnCancel(GameObject go)
        {
            // After confirmation the cancel request is sent first and an info request right after
            // it; the reply to the cancel closes this view.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MarrySeekMemberView_100"), "OK_CANCEL", () =>
            {
                Singleton<MarrySeekControl>.Instance.Cancel();
                Singleton<MarrySeekControl>.Instance.GetInfo();
            }, string.Empty, null, string.Empty);
        }

        private void OnChange(GameObject go)
        {
            this.OnGet(this.curFilter);
        }

        /// <summary>
        /// One row bound to an existing child object. It keeps the id of the shown player for its
        /// button and head click handlers.
        /// </summary>
        private class MarrySeekMemberItem
        {
            private UILabel labName;
            private HeadSpriteIcon head;
            private UILabel labFight;
            private UILabel labFlow;
            private Button btn_ok;

            public GameObject gameObject;

            private ulong id;

            public MarrySeekMemberItem(GameObject obj)
            {
                this.gameObject = obj;
                this.labName = NGUITools.FindInChild<UILabel>(obj, "name");
                this.labFight = NGUITools.FindInChild<UILabel>(obj, "fight");
                this.labFlow = NGUITools.FindInChild<UILabel>(obj, "flow");
                this.head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "head"));
                this.btn_ok = NGUITools.FindInChild<Button>(obj, "btn_ok");
				// The lambdas read the id field at click time, so they use whatever SetData stored
				// last, not the value held when the handler was attached.
				this.btn_ok.onClick = (o) => { ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MarrySeekMemberView_200"), labName.text), "OK_CANCEL", () =>{ Singleton<MarrySeekControl>.Instance.Choice(id); }, string.Empty, null, string.Empty); };
                NGUITools.FindInChild<UIWidgetContainer>(obj, "head").onClick = o => Singleton<OtherInfoView>.Instance.OpenView(this.id);
                // Rows start hidden and become visible only in SetData.
                obj.SetActive(false);
            }

            public void SetData(PMarriageSeekingHeartbeat heart)
            {
                this.gameObject.SetActive(true);
                this.labName.text = heart.name;
                this.labFight.text = heart.fightPoint.ToString();
                this.labFlow.text = heart.flower.ToString();
                this.head.SetInfo(heart.id, heart.job, heart.customIcon, true, false);
                this.id = heart.id;
            }
        }
    }
}
