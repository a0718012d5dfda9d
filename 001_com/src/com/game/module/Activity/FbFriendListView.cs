/*
 * Shows a paged list of friends for invitation, each row with a checkbox, and hands the checked
 * friends to the SDK. Opening the view sets the page counter on the shared ActivityMode singleton
 * to 1 and rebuilds the rows. The add more row moves to the next page and rebuilds again. Rows are
 * pooled: the hidden template row is the first pool entry, clones are made only when the friend
 * list outgrows the pool, and extra rows are hidden, not destroyed. Each row's name holds its
 * friend index, which the invite handler reads back.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;
using System.IO;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using static com.game.Main;

namespace Com.Game.Module.Activity
{
    public class FbFriendListView : BaseView<FbFriendListView>
    {
        private Button btnOk;
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Row pool in display order: entry i shows friend i. Entry 0 is the template itself, so
        /// the template also serves as the first row.
        /// </summary>
        private List<GameObject> inviteFriends;
        private Button btnClose;
        private Button btnInvite;
        private GameObject addMore;
        /// <summary>
        /// Only the first rebuild after opening scrolls back to the top. Rebuilds from add more
        /// keep the user's scroll position.
        /// </summary>
        private bool resetScrollView;

        public override string url
        {
            get
            {
                return "UI/Activity/FbInviteFriendList.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
            this.btnClose = this.FindInChild<Button>("btn_close");
            UIWidgetContainer.VoidDelegate pfnVoidDelegate1 = (UIWidgetContainer.VoidDelegate)(obj => this.CloseView());
            ((UIWidgetContainer)this.btnClose).onClick = pfnVoidDelegate1;
            this.btnInvite = this.FindInChild<Button>("btn_ok");
            ((UIWidgetContainer)this.btnInvite).onClick = new UIWidgetContainer.VoidDelegate(this.InviteOnClick);
            // The template starts hidden and unchecked. UpdateInviteInfo activates the rows it
            // needs.
            this.baseGridItem = this.FindChild("right_invite/grid/1");
            this.baseGridItem.SetActive(false);
            NGUITools.FindInChild<UIToggle>(this.baseGridItem, "ckbSelect").value = false;
            this.inviteFriends = new List<GameObject>();
            this.inviteFriends.Add(this.baseGridItem);
            this.scrollView = this.FindInChild<UIScrollView>("right_invite");
            this.grid = this.FindInChild<UIGrid>("right_invite/grid");
            this.addMore = this.FindChild("right_invite/grid/z");
            this.addMore.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.AddMoreOnClick);
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        protected override void HandleAfterOpenView()
        {
            this.resetScrollView = true;
            // Paging restarts on every open, so add more counts from page 1 again.
            Singleton<ActivityMode>.Instance.FbInviteCurPage = 1;
            this.UpdateInviteInfo();
        }

        /// <summary>
        /// Grows the pool to the friend count and then shows or hides each row. For example, 25
        /// friends and 10 pooled rows clone 15, while 5 friends hide rows 5 to 9. A null friend
        /// list leaves everything unchanged.
        /// </summary>
        private void UpdateInviteInfo()
        {
            List<InviteFriend> getInviteFriends = Singleton<ActivityMode>.Instance.GetInviteFriends;
            if (getInviteFriends == null)
                return;
            int count1 = getInviteFriends.Count;
            int count2 = this.inviteFriends.Count;
            for (int index = 0; index < count1 - count2; ++index)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.baseGridItem);
                gameObject.transform.parent = ((Component)this.grid).transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                // A clone copies the template's current checkbox, and the template is also row 0,
                // which the user may have checked. This line clears the copy.
                NGUITools.FindInChild<UIToggle>(gameObject, "ckbSelect").value = false;
                this.inviteFriends.Add(gameObject);
            }
            for (int index = 0; index < this.inviteFriends.Count; ++index)
            {
                if (index < count1)
                {
                    this.inviteFriends[index].SetActive(true);
                    // The index is zero-padded to four digits, so index 7 becomes "item_0007".
                    // InviteOnClick strips the prefix to get 7 back.
                    this.inviteFriends[index].name = "item_" + index.ToString().PadLeft(4, '0');
                    NGUITools.FindInChild<UILabel>(this.inviteFriends[index], "ckbSelect/label").text = getInviteFriends[index].name;
                }
                else
                    this.inviteFriends[index].SetActive(false);
            }
            // The add more row stays visible only while pages remain.
            this.addMore.SetActive(Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage);
            // Re-lays out the grid after rows were shown, hidden or added.
            this.grid.Reposition();
            if (!this.resetScrollView)
                return;
            this.scrollView.ResetPosition();
            this.resetScrollView = false;
        }

        private void AddMoreOnClick(GameObject go)
        {
            // At the last page the counter stays put and nothing is rebuilt.
            if (Singleton<ActivityMode>.Instance.FbInviteCurPage >= Singleton<ActivityMode>.Instance.FbInviteTotalPage)
                return;
            ++Singleton<ActivityMode>.Instance.FbInviteCurPage;
            this.UpdateInviteInfo();
        }

        /// <summary>
        /// Walks the grid's children, not the pool, and collects ids and names in the same order.
        /// Inactive rows are skipped, so a check left on a hidden row is ignored. Children without
        /// a ckbSelect child fail the null check.
        /// </summary>
        private void InviteOnClick(GameObject go)
        {
            string path = Application.persistentDataPath + "/fb_to_invite_friend_list.txt";
            List<string> stringList1 = new List<string>();
            List<string> stringList2 = new List<string>();
            for (int index = 0; index < ((Component)this.grid).transform.childCount; ++index)
            {
                Transform child = ((Component)this.grid).transform.GetChild(index);
                if (NGUITools.GetActive(((Component)child).gameObject))
                {
                    GameObject gameObject = NGUITools.FindChild(((Component)child).gameObject, "ckbSelect");
                    if ((UnityEngine.Object)gameObject != (UnityEngine.Object)null && gameObject.GetComponent<UIToggle>().value)
                    {
                        int index1 = int.Parse(((UnityEngine.Object)child).name.Replace("item_", string.Empty));
                        stringList1.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index1].userid);
                        stringList2.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index1].name);
                    }
                }
            }
            // With nothing checked, a message is shown and no file is written.
            if (stringList1.Count == 0)
                MessageManager.Show(LanguageManager.GetWord("FbFriendListView_100"), MessageManager.ShowType.NORMAL);
            else
            {
                // Names are joined with "#@$" and kept on ActivityMode. Ids are joined with commas
                // and overwrite the file, then the SDK call gets an empty argument.
                Singleton<ActivityMode>.Instance.TempInviteUsers = string.Join("#@$", stringList2.ToArray());
                File.WriteAllText(path, string.Join(",", stringList1.ToArray()));
                MySDKManager.extFunc("fb_invite_friends", string.Empty);
            }
        }

        /// <summary>
        /// Creates or truncates fileName and writes all of the bytes. It returns true only after
        /// the write and flush succeed. An IOException is logged and gives false, while other
        /// exceptions propagate. The stream is closed in the finally block either way.
        /// </summary>
        private static bool CreateFile(string fileName, byte[] bytes)
        {
            Stream stream = (Stream)null;
            bool flag = false;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                stream = (Stream)new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.Write);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                flag = true;
            }
            catch (IOException ex)
            {
                Debug.LogError((object)("写文件失败:" + ex.Message));
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return flag;
        }
    }
}
