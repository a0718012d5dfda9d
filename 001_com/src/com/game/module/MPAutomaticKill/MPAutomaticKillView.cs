/*
 * An invite screen that lists online friends as selectable rows. The rows are pooled
 * MPAKSelectItem objects cloned from a hidden template. UpdatePlayerInfo fills them when the view
 * opens, and HandleBeforeCloseView clears them. Row toggles call OnItemSelect, which enforces the
 * selection limit and refreshes the OK button. OnOkClick checks the bag for the required item,
 * then sends the selected role ids through MPAutomaticKillControl.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.Friend;
using com.game;
using com.game.module.map;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;
using UnityEngine;

namespace Com.Game.Module.MPAutomaticKill
{
    public class MPAutomaticKillView : BaseView<MPAutomaticKillView>
    {
        private Button btnClose;
        private UIGrid playerListGrid;
        private UIScrollView playerListScrollView;
        private UIPanel scollPanel;

        private List<MPAKSelectItem> memberItemList;
        private GameObject playerItemObj;

        private GameObject noneObj;

        /// <summary>
        /// The item id checked in the bag before sending. If the player has none while on a city
        /// map, nothing is sent and the guide for getting that item opens instead.
        /// </summary>
        private static uint DUNGEON_ITEM = 100044;

        private Button btnOk;

        private float initClipOffsetY;

        public override string url
        {
            get { return "UI/MPAutomaticKill/MPAutomaticKillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;
            playerListGrid = FindInChild<UIGrid>("scrollView/grid");
            playerListScrollView = FindInChild<UIScrollView>("scrollView");
            scollPanel = playerListScrollView.GetComponent<UIPanel>();
            // Every grid Reposition also resets the scroll view, so the list returns to its start
            // after it is refilled.
            playerListGrid.onReposition += playerListScrollView.ResetPosition;
            memberItemList = new List<MPAKSelectItem>();
            // The template row stays hidden, and only its clones are ever shown.
            playerItemObj = NGUITools.FindChild(gameObject, "scrollView/part1");
            playerItemObj.SetActive(false);
            noneObj = NGUITools.FindChild(gameObject, "none");
            noneObj.SetActive(false);
            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOkClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Passing null sets the OK label and enabled state as for an empty selection.
            ChangeOkBtnName(null);
            UpdatePlayerInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            for (var i = 0; i < memberItemList.Count; i++)
            {
                memberItemList[i].SetItemInfo(null);
            }
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void OnOkClick(GameObject go)
        {
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(DUNGEON_ITEM, -1);
            if (count <= 0 && MapControl.isCityMap)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(DUNGEON_ITEM);
                return;
            }
            // Only rows whose toggle is on add their roleId. Outside IsMPAKMap maps the button
            // stays enabled with no selection, so this list can be empty.
            var list = new List<ulong>();
            foreach (var item in memberItemList)
            {
                if (item.IsSelect)
                    list.Add(item.itemInfo.roleId);
            }
            Singleton<MPAutomaticKillControl>.Instance.SendDungeon(list);
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnOk });
        }

        /// <summary>
        /// Pads the index to three digits: 7 gives "007", 42 gives "042", and 123 stays "123". This
        /// keeps the string order of names the same as index order up to 999.
        /// </summary>
        private string GetName(int i)
        {
            if (i < 10) return "00" + i;
            if (i < 100) return "0" + i;
            return i.ToString();
        }

        private void UpdatePlayerInfo()
        {
            var count = memberItemList.Count;
            // Keeps friends whose isOnline is 1. On an IsMPAKMap map it also drops friends already
            // present as players on the current map.
            var data = Singleton<FriendMode>.Instance.friendsList.FindAll(mb =>
            {
                //不在线
                if (mb.isOnline != 1)
                    return false;
                //当前地图角色
                if (MapParser.Instance.IsMPAKMap)
                {
                    if (AppMap.Instance.GetPlayer(mb.roleId.ToString()) != null)
                        return false;
                }
                return true;
            });
            // The pool only grows. With 3 existing rows and 5 friends, two clones named item003
            // and item004 are added. With at least as many rows as friends, the loop runs zero
            // times.
            for (var i = 0; i < data.Count - count; i++)
            {
                var itemObj = GameObject.Instantiate(playerItemObj);
                itemObj.name = "item" + GetName(count + i);
                itemObj.transform.parent = playerListGrid.transform;
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                itemObj.SetActive(false);
                var item = new MPAKSelectItem();
                item.Init(itemObj);
                memberItemList.Add(item);
            }
            // Rows beyond the friend count receive null, which clears entries left from an earlier
            // opening.
            for (var i = 0; i < memberItemList.Count; i++)
            {
                if (i < data.Count)
                {
                    memberItemList[i].SetItemInfo(data[i]);
                }
                else
                {
                    memberItemList[i].SetItemInfo(null);
                }
            }
            noneObj.SetActive(data.Count == 0);
            playerListGrid.Reposition();
        }

        /// <summary>
        /// Called with the toggled row's new state. Turning on a fifth selection shows an error and
        /// switches the current toggle back off.
        /// </summary>
        public void OnItemSelect(bool state)
        {
            var selects = memberItemList.FindAll(mb => mb.IsSelect);
            if (state && selects != null && selects.Count > 4)
            {
                MessageManager.ShowError(LanguageManager.GetWord("MPAutomaticKillView_100"));
                UIToggle.current.value = false;
            }
            ChangeOkBtnName(selects);
        }

        /// <summary>
        /// Outside IsMPAKMap maps, an empty selection shows the _200 label with the button enabled.
        /// Otherwise the label is _300, and the button is enabled only when at least one row is
        /// selected.
        /// </summary>
        private void ChangeOkBtnName(List<MPAKSelectItem> selects)
        {
            btnOk.isEnabled = true;
            if (!MapParser.Instance.IsMPAKMap)
            {
                if (selects == null || selects.Count <= 0)
                {
                    btnOk.label.text = LanguageManager.GetWord("MPAutomaticKillView_200");
                    return;
                }
            }
            btnOk.label.text = LanguageManager.GetWord("MPAutomaticKillView_300");
            if (selects == null || selects.Count <= 0)
                btnOk.isEnabled = false;
        }
    }
}
