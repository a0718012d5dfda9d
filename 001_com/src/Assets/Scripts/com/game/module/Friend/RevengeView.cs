/*
 * Shows a scrolling list of the revenge entries (PRelationEnemy) held in FriendMode.revengeList.
 * Show hides all rows and calls FriendControl.RequestRevengeInfo. While registered, the view
 * listens to FriendMode.dataUpdated, and on codes 7 and 8 it refills the rows from revengeList and
 * repositions the grid; only code 7 also resets the scroll. Rows are pooled: grid children are
 * reused by index, and new ones are cloned from the template. Each row's button asks for
 * confirmation before requesting deletion of that role. Every method first checks its static
 * DelegateBridge and, if one is set, forwards the call to it instead of running its own body.
 */
namespace Assets.Scripts.com.game.module.Friend
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.main;
    using global::com.game.module.RoleReborn;
    using global::com.game.module.test;
    using global::com.game.Public.Confirm;
    using Com.Game.Module.Friend;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class RevengeView : SimpleView
    {
        /// <summary>
        /// Row prototype found under the grid itself, so the index-based reuse in UpdateList also
        /// picks it up as one of the rows.
        /// </summary>
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Each bridge is checked at the top of its matching method; when non-null the method
        /// forwards to it and skips its own body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_Show;
        private static DelegateBridge __Hotfix0_HideAllItems;
        private static DelegateBridge __Hotfix0_OnRegiest;
        private static DelegateBridge __Hotfix0_OnRemove;
        private static DelegateBridge __Hotfix0_DataUpdate;
        private static DelegateBridge __Hotfix0_UpdateList;

        public RevengeView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Deactivated at once so the prototype does not show as an empty row before data
                // arrives.
                this.template = this.FindChild("panel/grid/0");
                this.template.SetActive(false);
                this.grid = base.FindInChild<UIGrid>("panel/grid");
                this.scrollView = base.FindInChild<UIScrollView>("panel");
            }
        }

        public override void Show()
        {
            DelegateBridge bridge = __Hotfix0_Show;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Rows left over from an earlier opening are hidden before the request goes out;
                // they are filled again only when FriendMode raises dataUpdated and DataUpdate
                // runs.
                base.Show();
                this.HideAllItems();
                Singleton<FriendControl>.Instance.RequestRevengeInfo();
            }
        }

        private void HideAllItems()
        {
            DelegateBridge bridge = __Hotfix0_HideAllItems;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Covers every child, including the template, but destroys none, so UpdateList can
                // reuse them by index.
                for (int i = 0; i < this.grid.transform.childCount; i++)
                {
                    this.grid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        protected override void OnRegiest()
        {
            DelegateBridge bridge = __Hotfix0_OnRegiest;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Paired with the removal in OnRemove; without it the view would keep receiving
                // updates after it is removed.
                base.OnRegiest();
                Singleton<FriendMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
            }
        }

        protected override void OnRemove()
        {
            DelegateBridge bridge = __Hotfix0_OnRemove;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                base.OnRemove();
                // A new delegate over the same instance and method compares equal to the one
                // added, so this removes the earlier subscription.
                Singleton<FriendMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
            }
        }

        private void DataUpdate(object send, int code)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdate;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp44(this, send, code);
            }
            else
            {
                // Any code other than 7 or 8 is ignored.
                switch (code)
                {
                    case 7:
                        this.UpdateList();
                        // The grid is laid out again after rows are activated or added; code 7
                        // also moves the scroll view back to its start.
                        this.grid.Reposition();
                        this.scrollView.ResetPosition();
                        break;

                    case 8:
                        // Code 8 refills and lays out the rows but keeps the current scroll
                        // offset.
                        this.UpdateList();
                        this.grid.Reposition();
                        break;
                }
            }
        }

        private void UpdateList()
        {
            DelegateBridge bridge = __Hotfix0_UpdateList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                List<PRelationEnemy> enemyList = Singleton<FriendMode>.Instance.revengeList;
                for (int i = 0; i < enemyList.Count; i++)
                {
                    PRelationEnemy _item = enemyList[i];
                    GameObject item = null;
                    // Reuses child i if it exists, otherwise clones the template under the grid;
                    // e.g. with 2 children and 4 enemies, rows 2 and 3 are new clones.
                    if (this.grid.transform.childCount <= i)
                    {
                        item = NGUITools.AddChild(this.grid.transform.gameObject, this.template);
                    }
                    else
                    {
                        item = this.grid.transform.GetChild(i).gameObject;
                    }
                    item.SetActive(true);
                    item.FindInChild<UILabel>("name").text = _item.name;
                    // An empty or null guild name shows the localized placeholder instead.
                    item.FindInChild<UILabel>("guilde").text = string.IsNullOrEmpty(_item.guildName) ? LanguageManager.GetWord("RevengeView_100") : _item.guildName;
                    item.FindInChild<UILabel>("value").text = _item.hate.ToString();
                    item.FindInChild<UILabel>("grade").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int) _item.lvl) + LanguageManager.GetWord("RevengeView_200");
                    item.FindInChild<UILabel>("powervalue").text = _item.fightpoint.ToString();
                    // _item is declared inside the loop, so each row's handler captures its own
                    // entry; assigning onClick replaces any handler left on a reused row rather
                    // than stacking them.
                    item.FindInChild<Button>("btn").onClick = delegate (GameObject obj) {
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("RevengeView_300"), _item.name), "SELECT_ONE", delegate {
                            Singleton<FriendControl>.Instance.RequestDeleteRevenge(_item.roleId);
                        }, string.Empty, null, string.Empty);
                    };
                    // Alternates the background by index: rows 0, 2, 4 use liebiaodi1, rows 1, 3,
                    // 5 use liebiaodi2.
                    item.GetComponent<UISprite>().spriteName = (i % 2) == 0 ? "liebiaodi1" : "liebiaodi2";
                    // AddMissingComponent keeps a reused row from getting a second HeadSpriteIcon.
                    HeadSpriteIcon addMissingComponent = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "btn_head/background"));
                    addMissingComponent.SetInfo(_item.roleId, _item.job, _item.customIcon, false, false);
                    UISprite frameSprite = item.FindInChild<UISprite>("btn_head/touxiangdi");
                    // A photo frame id with no SysWardrobeVo entry falls back to passing 0.
                    SysWardrobeVo dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint) _item.photoFrame);
                    frameSprite.SetPhotoFrameIcon((dataById != null) ? dataById.resource_id : 0);
                }
                // Deactivates the child right after the last filled row; with 3 enemies and 4
                // children, child 3 is hidden here.
                if (this.grid.transform.childCount > enemyList.Count)
                {
                    this.grid.transform.GetChild(enemyList.Count).gameObject.SetActive(false);
                }
            }
        }
    }
}
