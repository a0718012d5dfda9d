/*
 * Builds a list of friends at level 40 or above from FriendMode's friendsList, to pick one as a
 * proposal target. Online friends come first and offline ones after, and each group is ordered by
 * intimacy from highest to lowest. Init fills a grid by reusing template row "0" for the first
 * entry and cloning that template for each further one. Each row is wrapped in a MarryName that
 * binds its click. Clicking an online row hands its name and roleId to LoveProposeView, then
 * closes this view; offline rows are greyed out and ignore clicks.
 */
using com.game.module.test;
using Com.Game.Module.Friend;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.vo;
using System.Collections.Generic;
using com.game;
using System;
using UnityEngine;
using PCustomDataType;
namespace com.game.module.marry
{
    public class MarryNameListView : BaseView<MarryNameListView>
    {
        private GameObject none;
        private Button btn_add;
        private Button btn_marry;
        private UILabel autotips;

        private int indextime = 5;
        public override string url
        {
            get
            {
                return "UI/Marry/MarryNameList.assetbundle";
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
            autotips = FindInChild<UILabel>("autotips");
            autotips.SetActive(false);
            Button close = FindInChild<Button>("btn_close");
            close.onClick = (GameObject obj) =>
            {
                CloseView();
            };
            none = FindChild("none");
            btn_add = FindInChild<Button>("btn");
            btn_add.onClick = AddOnClick;
            btn_marry = FindInChild<Button>("btn_marry");
            btn_marry.onClick = m =>
            {
                CloseView();
                Singleton<MarryLifeView>.Instance.OpenView();
            };
            List<PCustomDataType.PRelationInfo> onlineList = new List<PCustomDataType.PRelationInfo>();
            List<PCustomDataType.PRelationInfo> outList = new List<PCustomDataType.PRelationInfo>();
            foreach (PCustomDataType.PRelationInfo p in Singleton<FriendMode>.Instance.friendsList)
            {
                // Friends under level 40 are dropped here and never shown.
                if (p.lvl < 40)continue;
                if (p.isOnline == 0)
                {
                    outList.Add(p);
                }else{
                    onlineList.Add(p);
                }
            }
            if (onlineList.Count > 0 || outList.Count > 0)
            {
                none.SetActive(false);
                // The comparer swaps r and l to sort in descending order: intimacy 30, 80, 50
                // becomes 80, 50, 30. List.Sort is not stable, so friends with equal intimacy may
                // appear in any order.
                onlineList.Sort((l, r) => { return r.intimate.CompareTo(l.intimate); });
                outList.Sort((l, r) => { return r.intimate.CompareTo(l.intimate); });
                // Appending the offline list keeps every online row ahead of every offline row.
                onlineList.AddRange(outList);
                UIGrid grid = FindInChild<UIGrid>("list/grid");
                GameObject obj = null;
                // tobj stays the template row for every clone. It has already been filled for the
                // first friend, but MarryName overwrites the labels, click handler, grey state and
                // visibility of each row.
                GameObject tobj = FindChild("list/grid/0");
                foreach (PCustomDataType.PRelationInfo p in onlineList)
                {
                    if (obj == null)
                    {
                        obj = FindChild("list/grid/0");
                    }
                    else
                    {
                        obj = NGUITools.AddChild(grid.gameObject, tobj);
                    }
                    new MarryName(obj, p);
                }
                // Reposition lays the cloned rows out in the grid.
                grid.Reposition();
            }
            // With no candidates the template row is hidden, and "none" is left in whatever state
            // the prefab gives it.
            if (onlineList.Count == 0 && outList.Count == 0)
            {
                FindChild("list/grid/0").SetActive(false);
            }
        }

        /// <summary>
        /// Keeps the friend record for its click handler. Instances are not stored anywhere, so
        /// each one stays reachable only through the delegate on its row.
        /// </summary>
        class MarryName
        {
            private PCustomDataType.PRelationInfo info;
            public MarryName(GameObject obj, PCustomDataType.PRelationInfo info)
            {
                this.info = info;

                // Offline rows get a null handler, so clicking them does nothing.
                if (info.isOnline == 0)
                {
                    obj.GetComponent<UIWidgetContainer>().onClick = null;
                }else{
                    obj.GetComponent<UIWidgetContainer>().onClick = OnClick;
                }
                // The label shows the name, an opening parenthesis and the intimacy value,
                // followed by a localized suffix.
                obj.FindInChild<UILabel>("Label").text = info.name + "(" + info.intimate + LanguageManager.GetWord("MarryNameListView_100");
                obj.FindInChild<UILabel>("lab_type").text = info.isOnline == 0 ? LanguageManager.GetWord("MarryNameListView_600").Red2Text() : LanguageManager.GetWord("MarryNameListView_700").GreenText();
                // Grey is set explicitly both ways, because a cloned row could otherwise carry
                // over its source's state.
                obj.GetComponent<UISprite>().IsGray = info.isOnline == 0;
                obj.SetActive(true);
            }
            private void OnClick(GameObject obj)
            {
                Singleton< LoveProposeView>.Instance.SetMarryName(info.name,info.roleId);
                Singleton<MarryNameListView>.Instance.CloseView();

            }
        }

        private static int time = 0;

        /// <summary>
        /// Sends the player to the friend view's add panel and closes this list.
        /// </summary>
        private void AddOnClick(GameObject go)
        {
            Singleton<FriendView>.Instance.OpenView();
            Singleton<FriendView>.Instance.OpenAdd();
           
            CloseView();
        }
    }
}
