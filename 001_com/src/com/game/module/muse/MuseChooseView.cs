/*
 * Drives the muse selection list. Init binds the search, one-key and refresh buttons and hides the
 * template row, UpdateRank rebuilds the rows from a list of PMuseInfo, and the click handlers pass
 * requests on to the MuseMode singleton. OpenTheView stores an optional search text, and
 * HandleAfterOpenView copies it into the input and searches with it. Closing the view clears the
 * input and asks for a fresh list. Apply buttons appear only while MuseMode reports a museState
 * other than 3 and a museID of 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using System.Linq;
using com.game.module.main;

namespace com.game.module.muse
{
    public class MuseChooseView : BaseView<MuseChooseView>
    {
        UIInput input;
        Button btn_refresh;
        Button btn_onekey;
        Button btn_find;
        UIGrid grid;
        GameObject item;
        GameObject none;
        UIScrollView scrollView;
        /// <summary>
        /// Search text handed to OpenTheView; it is empty by default, and then opening the view
        /// runs no search.
        /// </summary>
        string openBy;

        /// <summary>
        /// 添加界面功能
        /// </summary>
        protected override void Init()
        {
            input = FindInChild<UIInput>("inp_account");
            btn_find = FindInChild<Button>("find");
            btn_find.onClick = FindOnClick;
            btn_onekey = FindInChild<Button>("onekey");
            btn_onekey.onClick = OnekeyOnClick;
            btn_refresh = FindInChild<Button>("refresh");
            btn_refresh.onClick = RefreshOnClick;
            grid = FindInChild<UIGrid>("scrollView/grid");
            // Row template named "0"; it stays a grid child, so UpdateRank finds it by name and
            // reuses it as row 0.
            item = FindChild("scrollView/grid/0");
            item.SetActive(false);
            none = FindChild("none");
            none.SetActive(false);
            scrollView = FindInChild<UIScrollView>("scrollView");
        }

        public void UpdateRank(List<PCustomDataType.PMuseInfo> list)
        {
            // Runs to the larger of the child count and the list length, so rows left from a
            // longer earlier list get hidden rather than left showing, e.g. 5 existing rows and 3
            // entries fill rows 0 to 2 and hide rows 3 and 4.
            for (int i = 0; i < grid.transform.childCount || i < list.Count; i++)
            {
                GameObject go = NGUITools.FindChild(grid.gameObject, i.ToString());
                if (go == null)
                {
                    // A missing row is cloned from the template; the name set below to the index
                    // lets later calls find it again.
                    go = NGUITools.AddChild(grid.gameObject, item);
                }
                if (i < list.Count)
                {
                    var muse = list[i];
                    go.SetActive(true);
                    go.name = i.ToString();
                    NGUITools.FindInChild<UILabel>(go, "name").text = list[i].name;
                    // Shows knightNum over the nub of the SysMuseList entry whose lvl equals
                    // hotLvl, e.g. knightNum 3 and nub 10 give "3/10".
                    NGUITools.FindInChild<UILabel>(go, "num").text = list[i].knightNum + "/" + Singleton<MuseMode>.Instance.SysMuseList.Find(j => j.lvl == list[i].hotLvl).nub;
                    NGUITools.FindInChild<UILabel>(go, "lvl").text = list[i].hotLvl.ToString();
                    HeadSpriteIcon headSpriteIcon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(go, "item"));
                    headSpriteIcon.SetInfo(list[i].id, list[i].job, list[i].customIcon, true);
                    // Copied into locals because the for variable i is shared by every iteration,
                    // so lambdas reading list[i] would see its value after the loop ends.
                    ulong id = list[i].id;
                    Button btn = NGUITools.FindInChild<Button>(go, "apply");
                    // Same condition as the one-key button in HandleAfterOpenView, so per-row and
                    // one-key applying are offered together.
                    btn.SetActive(Singleton<MuseMode>.Instance.museState != 3 && Singleton<MuseMode>.Instance.museID == 0);
                    btn.onClick = o =>
                    {
                        Singleton<MuseMode>.Instance.ApplyKnight(id);
                    };
                    NGUITools.FindInChild<Button>(go, "check").onClick = o =>
                    {
                        Singleton<MuseMode>.Instance.checkMuseID = muse.id;
                        Singleton<MuseMode>.Instance.checkMuse = muse;
                        Singleton<MuseView>.Instance.tog_muse.value = true;
                    };
                }
                else
                {
                    NGUITools.FindChild(grid.gameObject, i.ToString()).SetActive(false);
                }
            }
            grid.Reposition();
            // The none placeholder shows only for an empty list.
            if (list.Count == 0)
            {
                none.SetActive(true);
            }
            else
            {
                none.SetActive(false);
            }

        }

        void OnekeyOnClick(GameObject go)
        {
            // Sends 0 as the id, where a row's apply button sends that muse's id.
            Singleton<MuseMode>.Instance.ApplyKnight(0);
        }

        void RefreshOnClick(GameObject go)
        {
            input.value = string.Empty;
            Singleton<MuseMode>.Instance.RefreshMuseList();
        }

        void FindOnClick(GameObject go)
        {
            Singleton<MuseMode>.Instance.FindMuse(input.value);
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the search text and requests the full list, so a later open does not start
            // from old search results.
            RefreshOnClick(null);
        }

        protected override void HandleAfterOpenView()
        {
            input.value = openBy;
            // Only a non-empty preset text starts a search; otherwise the list shown stays as it
            // is.
            if (input.value!= string.Empty)
            {
                FindOnClick(null);
            }
            btn_onekey.SetActive(Singleton<MuseMode>.Instance.museState != 3 && Singleton<MuseMode>.Instance.museID == 0);
            grid.Reposition();
            scrollView.ResetPosition();
            base.HandleAfterOpenView();
        }
        public void OpenTheView(string openBy = "")
        {
            this.openBy = openBy;
            OpenView();
        }
    }
}
