/*
 * Shows the list of other guilds in a scroll view. OpenView asks GuildMode for other-guild info,
 * with arguments 1 and false, before the base open runs. The list is refreshed after the view
 * opens and whenever GuildMode raises dataUpdated with UPDATE_OTHERGUILD_LIST. Init binds the grid
 * and scroll view and keeps the grid's existing "item" child as the first entry of applyItemList.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using UnityEngine;
using Proto;
using com.game.data;
using Com.Game.Module.Guild;

namespace Com.Game.Module.Guild
{
    public class OtherGuildView : BaseView<OtherGuildView>
    {
        // 公共帮派列表界面的按钮们
        private Button btnClose;

        // 帮派列表界面
        private UIGrid applyListGrid;
        private UIScrollView applyListScrollView;
        private List<GameObject> applyItemList;
        private GameObject applyItemObj;

        public OtherGuildView()
        {
        }

        public override ViewLayer layerType
        {
            // Uses NoneLayer rather than one of the named layers.
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_return");

            applyListGrid = FindInChild<UIGrid>("content/ScrolView/grid");
            applyListScrollView = FindInChild<UIScrollView>("content/ScrolView");

            // Every time the grid repositions its rows, the scroll view's position is reset.
            applyListGrid.onReposition += applyListScrollView.ResetPosition;

            applyItemList = new List<GameObject>();
            // The grid's existing "item" child is stored as element 0 of applyItemList.
            applyItemObj = applyListGrid.transform.Find("item").gameObject;
            applyItemList.Add(applyItemObj);

            btnClose.onClick = CloseOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
        }

        // 更新帮派列表
        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                UpdateOtherGuildList();
            }
        }

        // 更新帮派列表
        private void UpdateOtherGuildList()
        {

        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateOtherGuildList();
        }

        public override void OpenView()
        {
            // The request is sent before base.OpenView, so it is already pending when the open
            // hooks run.
            Singleton<GuildMode>.Instance.GetOtherGuildInfo(1, false);
            base.OpenView();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
    }
}
