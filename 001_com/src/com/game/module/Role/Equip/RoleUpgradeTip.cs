/*
 * Level-up popup that shows newly unlocked functions one by one. CheckAndOpenTip queues matching
 * function-open entries and opens the view. After opening, showItem displays the first queued
 * entry and removes it, and each click on the know button shows the next one. The view closes once
 * the queue is empty.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using System.Collections.Generic;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.vo;

namespace com.game.module.Role.Equip
{
	internal class RoleUpgradeTip : BaseView<RoleUpgradeTip>
	{
		/// <summary>
		/// known button
		/// </summary>
		private Button btnKnow;
		
		/// <summary>
		/// 提示
		/// </summary>
		private UILabel txtTips;

        /// <summary>
        /// 本次功能开放列表
        /// </summary>
        List<SysFunctionOpen> list = new List<SysFunctionOpen>();


        public override string url
        {
            get
            {
                return "UI/Equip/RoleUpgradeTip.assetbundle";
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
            get { return ViewLayer.TopUILabyer; }
        }

        /// <summary>
        /// 所有池子
        /// </summary>
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            btnKnow = FindInChild<Button>("anchor/btn_know");
            txtTips = FindInChild<UILabel>("anchor/name");
            btnKnow.onClick = knowClick;
        }

        /// <summary>
        /// 检测并打开提示界面
        /// </summary>
        /// <param name="oldlevel">Oldlevel.</param>
        /// <param name="level">Level.</param>
        public void CheckAndOpenTip(int oldlevel, int level)
        {
            var sysOpenFunction = BaseDataMgr.instance.GetSysOpenFunction();
            int count = 0;
            foreach (var pair in sysOpenFunction)
            {
                var vo = pair.Value as SysFunctionOpen;
                // Only entries with hid 0 whose unlock level lies in (oldlevel, level] match. For
                // example, going from 9 to 11 matches levels 10 and 11.
                if (vo.hid == 0 && vo.level > oldlevel && vo.level <= level)
                {
                    // count includes every match, but only the first four are queued per call.
                    if (++count <= 4)
                    {
                        list.Add(vo);
                    }
                }
            }

            // If the view is already open, new entries are only appended and appear on later
            // clicks.
            if (list.Count > 0 && !IsOpened)
            {
                OpenView();
            }
        }

		protected override void HandleAfterOpenView()
		{
			showItem();
		}

		private void showItem()
		{
            // An empty queue, or text not yet built by Init, closes the view.
            if (list.Count <= 0 || txtTips == null)
            {
                CloseView();
                return;
            }
            var tempVo = list[0];
            list.RemoveAt(0);
            // Each '/' in the description is replaced with a backslash before display.
            txtTips.text = tempVo.desc.Replace('/', '\\');
		}

		private void knowClick(GameObject obj)
        {   
            showItem();
        }
	}
}
