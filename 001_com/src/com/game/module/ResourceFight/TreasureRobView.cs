/*
 * Shows a small popup whose title and rules come from the SysGuideLimitVo row for the given panel
 * id. Its go button either runs a caller-supplied action or pathfinds to a stored map, then closes
 * all views. Callers open it through one of the two OpenView overloads, which store the panel id
 * and the target before the base OpenView runs. Closing clears this state.
 */
using System;
using UnityEngine;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;

namespace com.game.module.ResourceFight
{
    class TreasureRobView : BaseView<TreasureRobView>
    {
        private Button btnGo;
        private uint mapId;                             //跳转地图
        private UILabel lbl_title;                      //标题
        private UILabel lbl_desc;                       //描述
        private int panelId;
        private Action goBack;
        public override string url
        {
            get { return "UI/ResourceFight/TreasureRobView.assetbundle"; }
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
            // Comes from the OpenView call, not from a fixed value, so one view class serves
            // several panels.
            get { return this.panelId; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = (o) =>
            {
                this.CloseView();
            };
            this.lbl_title = this.FindInChild<UILabel>("bgs/Sprite/Label");
            this.lbl_desc = this.FindInChild<UILabel>("Label");
            this.btnGo = this.FindInChild<Button>("btnGo");
            btnGo.onClick = OnGo;
        }

        protected override void HandleAfterOpenView()
        {
            // If no row is found, the labels keep their prefab text.
            var mo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelId);
            if (mo != null)
            {
                lbl_desc.text = mo.rules;
                lbl_title.text = mo.name;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Reset on close so the next opening does not reuse an old map or callback.
            mapId = 0;
            panelId = 0;
            goBack = null;
        }

        private void OnGo(GameObject obj)
        {
            // When CheckShowQuitTips returns true, the go action is passed to it as a callback and
            // not run here. Otherwise the same steps run directly below.
            if(com.game.module.Experience.ExperienceMode.CheckShowQuitTips(() =>
            {
                if (goBack != null)
                    goBack();
                else if (mapId == 0)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TreasureRobView_200"));
                }
                else
                {
                    AutoRoad.intance.moveTo(new RunPathVo(mapId, 0f, 0f, string.Empty, string.Empty, 1, false));
                }
                ViewManager.CloseAllView();
            })) return;
            // A goBack callback wins over mapId. With neither set, an error message shows, but all
            // views are still closed.
            if (goBack != null)
                goBack();
            else if (mapId == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("TreasureRobView_200"));
            }
            else
            {
                AutoRoad.intance.moveTo(new RunPathVo(mapId, 0f, 0f, string.Empty, string.Empty, 1, false));
            }

            ViewManager.CloseAllView();
        }
        public void OpenView(uint panelId , uint mapId)
        {
            // Sets the state before the base OpenView, so HandleAfterOpenView reads the new
            // panelId.
            this.panelId = (int)panelId;
            this.mapId = mapId;
            this.OpenView();
        }

        public void OpenView(uint panelId , Action goBack)
        {
            // mapId is left as it is; goBack takes priority over it in OnGo.
            this.goBack = goBack;
            this.panelId = (int)panelId;
            this.OpenView();
        }
    }
}
