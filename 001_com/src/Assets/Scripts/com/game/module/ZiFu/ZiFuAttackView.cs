/*
 * Shows up to three attack targets in a window, with a label for attacks left and a label for the
 * refresh cost. Init builds three role item views once, and opening the view asks ZiFuControl for
 * the attack list. When ZiFuMode raises dataUpdated with UPDATE_CODE_3, the handler calls
 * updateView, which reads zifuAttackInfo from that same ZiFuMode singleton. RegisterUpdateHandler
 * and CancelUpdateHandler add and remove the same handler, so they must stay paired or the view
 * keeps receiving updates after it closes. Closing the view destroys each role item.
 */
using Com.Game.Module;
using com.game.module.test;
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game.data;
using Com.Game;
using Com.Game.Utils;


namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuAttackView : BaseView<ZiFuAttackView>
    {

        #region 接口实现
        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuAttackView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
        #endregion



        UILabel txtCount;
        UILabel txtFreshCost;
        GameObject noneGo;

        Button btnRefresh;

        public ZiFuAttackView()
            : base()
        {
            roleList = new List<ZiFuRoleItemView>();
        }

        protected override void Init()
        {
            roleList = new List<ZiFuRoleItemView>();
            // Slot 1 reuses the existing "window/1" object. Slots 2 and 3 are clones of it added
            // under the same parent, moved to the local positions of the "window/2" and "window/3"
            // objects, and scaled to 0.9.
            for (int i = 1; i <= 3 ; i++) {
                if (i == 1) {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.FindChild(gameObject, "window/1"), ZifuRoleItemType.attack));
                } else {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.AddChild(roleList[0].gameObject.transform.parent.gameObject, roleList[0].gameObject),ZifuRoleItemType.attack));
                    roleList[i - 1].gameObject.transform.localPosition = NGUITools.FindChild(gameObject, "window/" + i).transform.localPosition;
                    roleList[i - 1].gameObject.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f);
                }
                // Every slot starts hidden, so nothing shows before the list arrives.
                roleList[i - 1].gameObject.SetActive(false);
            }

            this.FindInChild<Button>("window/btn_close").onClick = ((go1) => { this.CloseView(); });

            btnRefresh = this.FindInChild<Button>("window/btn_refresh");

            txtCount = this.FindInChild<UILabel>("window/count");
            txtCount.text = string.Empty;

            txtFreshCost = this.FindInChild<UILabel>("window/jinbi/num");
            txtFreshCost.text = string.Empty;

            noneGo = FindChild("window/none");
            noneGo.SetActive(false);
            btnRefresh.onClick = onBtnRefreshClick;

        }
        protected override void HandleAfterOpenView()
        {
            Singleton<ZiFuControl>.Instance.RequestAttackList();

        }
        protected override void HandleBeforeCloseView()
        {
            for (int i = 0; i < roleList.Count; i++) {
                roleList[i].destroy();
            }
        }



        #region DataUpdated
        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only updates from the ZiFuMode singleton with UPDATE_CODE_3 refresh this view; any
            // other code from that model is ignored.
            if (sender == Singleton<ZiFuMode>.Instance && code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_3) {
                updateView();
            }
        }
       #endregion

        List<ZiFuRoleItemView> roleList;
        public void updateView() {

            ZifuAttackListMsg_60_8 msg = Singleton<ZiFuMode>.Instance.zifuAttackInfo;
            // The empty-state object shows only when the list has no entries. Slots beyond the
            // list length are hidden: a list of 2 fills slots 0 and 1 and hides slot 2, and
            // entries past the third get no slot.
            noneGo.SetActive(msg.list.Count <= 0);
            for (int i = 0; i < roleList.Count; i++) {
                if (i < msg.list.Count) {
                    roleList[i].updateView(msg.list[i], ZifuRoleItemType.none);
                } else {
                    roleList[i].gameObject.SetActive(false);
                }
            }

            // Remaining attacks are attackMax minus attackNum, so 5 and 2 give 3.
            txtCount.text = (msg.attackMax - msg.attackNum).ToString();
            // The refresh cost is the first gold value of the SysPriceVo entry with id 4402,
            // looked up again on every update.
            txtFreshCost.text = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysPriceVo>(4402).gold[0].ToString();
        }

        private void onBtnRefreshClick(GameObject go)
        {
            Singleton<ZiFuControl>.Instance.RequestRefreshAttackList();
        }
    }
}
