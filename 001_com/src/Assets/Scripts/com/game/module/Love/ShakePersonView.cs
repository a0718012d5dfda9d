/*
 * Lists the players returned by a shake as a grid of rows, one ShakeItem per entry. OpenView(list)
 * stores the list, closes the shake screen and opens this view. After opening, updateInfo brings
 * the grid in line with the list: it rebinds existing rows, clones the template row for extra
 * entries and hides surplus rows. listItems mirrors the grid's children by index, starting with
 * the template row created in Init. Each row keeps the role id of its entry, so its zone and
 * request buttons act on whichever player it currently shows.
 */
using com.game.module.Love;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.cmd;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Friend;
using com.game.module.RoleReborn;
using com.game.manager;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;


namespace Assets.Scripts.com.game.module.Love
{
    class ShakePersonView : BaseView<ShakePersonView>
    {
        private GameObject goTemplate;
        private GameObject goNoItem;
        private UIGrid gridItems;
        /// <summary>
        /// Row wrappers in the same order as the grid's children; index n must match child n for
        /// updateInfo to reuse rows.
        /// </summary>
        private List<ShakeItem> listItems;
        /// <summary>
        /// Entries to show; set only by OpenView(list) and read after opening.
        /// </summary>
        private List<PCustomDataType.PZoneShake> list;

        public ShakePersonView()
        {
            this.listItems = new List<ShakeItem>();
        }

        public override string url
        {
            get
            {
                return "UI/Love/ShakePersonView.assetbundle";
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
                return ViewLayer.HighLayer;
            }
        }


        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = (UIWidgetContainer.VoidDelegate)((o) => { CloseView(); });
            // The first grid child is both the template that later rows are cloned from and the
            // first visible row.
            goTemplate = FindChild("items/0");
            ShakeItem item = new ShakeItem();
            item.Init(goTemplate);
            listItems.Add(item);
            gridItems = FindInChild<UIGrid>("items");
            goNoItem = FindChild("no");
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo();
        }

        private void updateInfo()
        {
            // Existing rows are reused and the rest are added or hidden. For example, 3 rows and 5
            // entries makes n=0..2 rebind and n=3,4 clone new rows; 3 rows and 1 entry shows row 0
            // and hides rows 1 and 2.
            int countOld = gridItems.transform.childCount;
            int countNew = list.Count;

            // With an empty list every existing row, the template included, is hidden and the "no"
            // node is shown instead.
            goNoItem.SetActive(countNew == 0);
            int max = countOld > countNew ? countOld : countNew;
            for (int n = 0; n < max; n++)
            {
                if (n + 1 > countOld)
                {
                    GameObject go = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    ShakeItem item = new ShakeItem();
                    item.Init(go);
                    item.SetInfo(list[n]);
                    listItems.Add(item);

                }
                else
                {
                    if (n + 1 > countNew)
                    {

                        listItems[n].SetActive(false);
                    }
                    else
                    {
                        listItems[n].SetActive(true);
                        listItems[n].SetInfo(list[n]);
                    }

                }

            }
            // Rows were added or toggled, so the grid must recompute its layout.
            gridItems.Reposition();

        }


        public override void Clear()
        {
            listItems.Clear();
        }

        /// <summary>
        /// The list must be set before base.OpenView runs, because HandleAfterOpenView calls
        /// updateInfo, which reads it.
        /// </summary>
        public void OpenView(List<PCustomDataType.PZoneShake> list)
        {
            this.list = list;
            Singleton<ShakeView>.Instance.CloseView();
            base.OpenView();
        }
        /// <summary>
        /// Left empty so the view cannot be opened without a list; OpenView(list) calls the base
        /// version directly.
        /// </summary>
        public override void OpenView()
        {

        }



    }

    /// <summary>
    /// One row of the grid: Init binds its widgets once, and SetInfo can then rebind it to another
    /// entry any number of times.
    /// </summary>
    class ShakeItem
    {
        private UISprite spHead;
        private UISprite spVip;
        private UILabel labelName;
        private UILabel labelInfo;
        private ulong roleId;
        private string roleName;
        private GameObject go;
        private Button btnSayLove;
        public ShakeItem()
        {
        }

        public void Init(GameObject go)
        {
            this.go = go;
            spHead = NGUITools.FindInChild<UISprite>(go, "head");
            spVip = NGUITools.FindInChild<UISprite>(go, "vip");
            labelName = NGUITools.FindInChild<UILabel>(go, "name");
            labelInfo = NGUITools.FindInChild<UILabel>(go, "info");
            // Both handlers read roleId when clicked, not when bound, so they follow the latest
            // SetInfo call.
            NGUITools.FindInChild<Button>(go, "btnZone").onClick = (UIWidgetContainer.VoidDelegate)((o) => {
                ViewManager.CloseAllView();
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, roleId);

            });

            btnSayLove = NGUITools.FindInChild<Button>(go, "btnSayLove");
            btnSayLove.onClick = (UIWidgetContainer.VoidDelegate)((o) =>
            {
                Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);

            });

        }

        public void SetInfo(PCustomDataType.PZoneShake info)
        {
            roleId = info.roleId;
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
            spVip.spriteName = UIUtils.GetVipSpriteName(info.vip);
            labelName.text = roleName = info.name;
            // Builds the reborn/level text, three spaces, then the localized label followed by the
            // fight points.
            labelInfo.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)info.lvl) + "   " + LanguageManager.GetWord("ShakePersonView_100") + info.fightPoint;
            // The request button shows only while MeVo.instance.IsSingleDog is true; this is
            // rechecked on each SetInfo.
            btnSayLove.SetActive(MeVo.instance.IsSingleDog);


        }


        internal void SetActive(bool value)
        {
            this.go.SetActive(value);
        }
    }
}
