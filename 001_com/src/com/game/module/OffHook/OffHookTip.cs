/*
 * Popup summarising an off-hook session: remaining and elapsed hook time, level and progress
 * before and after, and the goods gained. OffHookMode's HookTip coroutine opens it. The go and
 * close buttons report the inverted remind toggle to OffHookControl before closing. The claim
 * button sends RequestGetGoods and shows a waiting view, which closes together with this popup
 * when the model raises UPDATE_GOODS.
 */
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.module.RoleReborn;

namespace Com.Game.Module.OffHook
{
    public class OffHookTip : BaseView<OffHookTip>
    {
        /// <summary>
        /// Reset to false in Init; the control receives its negation when the popup is left through
        /// the go or close buttons.
        /// </summary>
        private UIToggle isremind;
        public override string url
        {
            get { return "UI/OffHook/OffHookTip.assetbundle"; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }


        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            isremind = FindInChild<UIToggle>("container/isshow");
            isremind.value = false;

            FindInChild<Button>("container/btn_go").onClick = delegate
            {
                OffHookControl.Instance.OffTimeIsRemind(!isremind.value);
                OffHookView.Instance.OpenView();
                CloseView();
            };
            UIWidgetContainer.VoidDelegate delegateHandler = delegate
            {
                OffHookControl.Instance.OffTimeIsRemind(!isremind.value);
                CloseView();
            };
            // Both close buttons share one handler, so they behave the same way.
            FindInChild<Button>("container/btn_close2").onClick = FindInChild<Button>("container/btn_close").onClick = delegateHandler;
            // With no info or no goods there is nothing to claim, so the popup just closes.
            // Otherwise the waiting view stays open until UpdateHandler sees UPDATE_GOODS.
            FindInChild<Button>("container/btn_get").onClick = delegate
            {
                RoleOffHookInfoMsg_3_57 info1 = OffHookMode.Instance.info;
                if (info1 == null || info1.goods.Count <= 0)
                {
                    CloseView();
                    return;
                }
                OffHookControl.Instance.RequestGetGoods();

                Com.Game.Module.Waiting.WaitingView.Instance.OpenView(true, null);
            };
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();
            // Moves the whole view onto the TopUI layer once it has opened.
            NGUITools.SetLayer(this.gameObject,LayerMask.NameToLayer("TopUI"));
        }

        void UpdateInfo()
        {
            RoleOffHookInfoMsg_3_57 info = OffHookMode.Instance.info;
            uint time = 0;
            if (info != null)
            {
                time = info.remainTime;
            }
            // The remaining time label is set even without info, showing 0, while the other labels
            // are left as they were.
            FindInChild<UILabel>("container/time").text = TimeUtil.GetTimeHhmm2(time);
            if (info == null)
            {
                return;
            }
            FindInChild<UILabel>("container/time2").text = TimeUtil.GetTimeHhmm2(info.hookTime);
            // Progress values are divided by 100 and shown as a percentage, so expPre 4550 is
            // shown as 45.5%.
            FindInChild<UILabel>("container/lvl1").text = RoleRebornMode.Instance.GetShowLv(info.lvlPre) + info.expPre / 100.0f + "%";
            FindInChild<UILabel>("container/lvl2").text = RoleRebornMode.Instance.GetShowLv(info.lvlNext) + info.expNext / 100.0f + "%";

            UIGrid grid = FindInChild<UIGrid>("container/scroll/grid");
            // Grid children are reused by index, and child "0" is cloned as a template when there
            // are more goods than children.
            GameObject goChild0 = FindChild("container/scroll/grid/0");
            for (int i = 0; i < info.goods.Count; i++)
            {
                GameObject go;
                if (i < grid.transform.childCount)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid.gameObject, goChild0);
                }
                go.SetActive(true);
                ItemContainer container = go.AddMissingComponent<ItemContainer>().initContainer();
                if (info != null && info.goods != null && info.goods.Count > i)
                {
                    PCustomDataType.PKeyValue kv = info.goods[i];
                    container.setGoods(kv.key, 0, true, 0);
                    container.setItemCount(kv.val, true, false);
                    container.updateGoodsSprite(true);
                    // Sizes the item border sprite to 68 by 68.
                    container.spriteColorBorder.SetDimensions(68, 68);
                }
                else
                {
                    container.Clear();
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Only UPDATE_GOODS, raised after the goods are cleared, closes the waiting view and this
        /// popup; UPDATE_INFO is ignored here.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            switch (code)
            {
                case OffHookMode.UPDATE_GOODS:
                    {
                        Com.Game.Module.Waiting.WaitingView.Instance.CloseView();
                        CloseView();
                        break;
                    }
            }
        }

        /// <summary>
        /// The model's event must be unsubscribed in CancelUpdateHandler, so that a closed view is
        /// no longer called back.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            OffHookMode.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            OffHookMode.Instance.dataUpdated -= UpdateHandler;
        }
    }
}
