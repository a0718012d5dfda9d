/*
 * Shows a confirmation dialog for a daily dungeon double reward. OpenView stores the text, a
 * reward map of item id to count, the diamond value and two callbacks, then opens the view.
 * HandleAfterOpenView writes these values to the labels and fills the reward grid, so the view
 * must be opened through this OpenView overload. The confirm button only runs the right callback
 * and leaves the dialog open, while cancel closes the dialog before running the left callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game;
using com.game.module.Team;
using com.game.utils;
using Proto;
using com.net;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.net.debug;
using com.game.module;
using com.game.module;
using PCustomDataType;

//每日副本通用界面
namespace com.game.module.DungeonEnter
{
    public class DailyDoubleAward : BaseView<DailyDoubleAward>
    {
        private UILabel lab_diam;
        private UILabel lab_content;
        private UILabel lab_title;
        private Button btn_queding;
        private Button btn_quxiao;
        private ItemContainer icMode;

        private UIGrid grid;

        System.Action leftCallBack, rightCallBack;
        string contentStr, titleStr;
        uint diamVal;
        Dictionary<uint, uint> reward;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDoubleAward.assetbundle";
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
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            lab_diam = FindInChild<UILabel>("lab_diam");
            lab_content = FindInChild<UILabel>("lab_content");
            lab_title = FindInChild<UILabel>("lab_title");

            btn_queding = FindInChild<Button>("btn_queding");
            btn_queding.onClick = OKHandler;

            btn_quxiao = FindInChild<Button>("btn_quxiao");
            btn_quxiao.onClick = CancelHandler;

            // The grid's first child, named 0, is the template from which extra reward slots are
            // cloned.
            icMode = NGUITools.AddMissingComponent<ItemContainer>(FindChild("storelist/Grid/0")).initContainer();

            grid = FindInChild<UIGrid>("storelist/Grid");

        }

        protected override void HandleAfterOpenView()
        {
            lab_diam.text = diamVal.ToString();
            lab_content.text = contentStr;
            lab_title.text = titleStr;

            ShowReward();
        }

        private void ShowReward()
        {
            int i = 0;
            // reward must not be null, because it is enumerated here. Slots are matched by index:
            // an existing child is reused, or else icMode is cloned and renamed. With three
            // rewards and only child 0 present, 0 is reused and 1 and 2 are added.
            foreach (var item in reward)
            {

                ItemContainer ic;
                if (grid.transform.childCount > i)
                {
                    ic = FindInChild<ItemContainer>("storelist/Grid/" + i);
                }
                else
                {
                    ic = NGUITools.AddChild<ItemContainer>(grid.gameObject, icMode).initContainer();
                }
                ic.name = i.ToString();
                ic.setGoods(item.Key, 0, true);
                ic.setItemCount(item.Value, true);
                ic.updateGoodsSprite();
                i++;
            }
            // Reposition lays out the grid after every slot has been set.
            grid.Reposition();
        }


        public void OpenView(string content, string title, Dictionary<uint, uint> kv, System.Action rightCallBack = null, System.Action leftCallBack = null, uint diamVal = 30)
        {
            contentStr = content;
            titleStr = title;
            this.rightCallBack = rightCallBack;
            this.leftCallBack = leftCallBack;
            // diamVal defaults to 30 and is only displayed in lab_diam.
            this.diamVal = diamVal;
            reward = kv;

            base.OpenView();
        }

        void OKHandler(GameObject go)
        {
            // The dialog stays open here, so closing it is left to the callback.
            if (rightCallBack != null)
                rightCallBack();
        }
        void CancelHandler(GameObject go)
        {
            CloseView();
            if (leftCallBack != null)
                leftCallBack();
        }
    }
}
