/*
 * Presents the exploration panel with three ExplorationItemView cards, close and refresh buttons,
 * and a rules button. Between opening and closing it listens to ExplorationMode's updates. The
 * refresh button asks the mode to send a refresh request, and a sweep update queues every regular
 * and extra reward into the common new-items alert. Destroy hands teardown to the base and then to
 * each card.
 */
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using Com.Game.Module.Exploration;
using System.Collections.Generic;
using com.game.module.map;
using Com.Game.Module.CommonNewItemsAlert;

namespace Com.Game.Module.Exploration
{
    public class ExplorationView : BaseView<ExplorationView>
    {
        Button btn_close;
        Button btn_refresh;
        UILabel txtPrice;
        UILabel txtCount;

        /// <summary>
        /// Three cards, one for each of copy_1, copy_2 and copy_3, in that order.
        /// </summary>
        List<ExplorationItemView> copyList;

        public override string url
        {
            get
            {
                return "UI/Exploration/ExplorationView.assetbundle";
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
                return 40;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            copyList = new List<ExplorationItemView>();
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_1")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_2")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_3")));

            btn_close = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_close");
            btn_refresh = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_refresh");
            txtPrice = NGUITools.FindInChild<UILabel>(gameObject, "MianView/jinbi/num");
            txtCount = NGUITools.FindInChild<UILabel>(gameObject, "MianView/count");

            // The rules window is keyed by this panel's ID, 40.
            this.FindInChild<Button>("MianView/bg/rule").onPress = (GameObject go, bool state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
        }


        protected override void HandleAfterOpenView()
        {
            // Subscribed on each open and removed in HandleBeforeCloseView, so a closed view holds
            // no subscription and reopening does not stack handlers.
            Singleton<ExplorationMode>.Instance.dataUpdated += DataUpdated;
            // Plain assignment, so reopening replaces the click handlers rather than adding to
            // them.
            btn_close.onClick = onCloseClick;
            btn_refresh.onClick = onRefreshClick;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ExplorationMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Because UPDATE_LIST equals UPDATE_INFO, both codes land in this first branch; only
            // UPDATE_SWEEP (11) reaches the reward display.
            if (code == Singleton<ExplorationMode>.Instance.UPDATE_INFO)
            {
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_LIST)
            {
            }else if(code == Singleton<ExplorationMode>.Instance.UPDATE_SWEEP)
            {
                    showSweepReward();
            }
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onRefreshClick(GameObject go)
        {
            // Only sends the request; nothing on screen changes here.
            Singleton<ExplorationMode>.Instance.ApplyExplorationRefresh();
        }
        /// <summary>
        /// The base teardown runs first, then each card drops its star and item lists; copyList is
        /// created in Init.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            foreach (ExplorationItemView item in copyList)
            {
                item.destroy();
            }
        }

        private void showSweepReward()
        {
            // Nothing is shown until updateSweep has stored a sweep message.
            if(Singleton<ExplorationMode>.Instance.SweepMsg != null)
            {
                // Each reward entry holds its own goods list, and every goods entry is queued into
                // the shared new-items alert with its id, count and bind flag.
                for(int j = 0;j < Singleton<ExplorationMode>.Instance.SweepMsg.reward.Count;j ++)
                {
                    for(int k = 0;k < Singleton<ExplorationMode>.Instance.SweepMsg.reward[j].goods.Count;k ++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.reward[j].goods[k].id,Singleton<ExplorationMode>.Instance.SweepMsg.reward[j].goods[k].count,Singleton<ExplorationMode>.Instance.SweepMsg.reward[j].goods[k].bind);
                    }
                }
                
                // The extra rewards are queued after all the regular ones.
                for (int i = 0 ; i < Singleton<ExplorationMode>.Instance.SweepMsg.extraReward.Count; i ++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].id,Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].count,Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].bind);
                }
                // Closes the batch once every goods entry has been queued.
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }
    }
}
