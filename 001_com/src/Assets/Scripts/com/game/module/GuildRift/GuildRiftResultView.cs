/*
 * Shows the end-of-battle screen for the guild rift: kill count against its maximum, score and the
 * reward items from the result message. It must be opened through OpenView with the message,
 * because the parameterless OpenView throws. Closing, which BattleResultAutoGoCity also triggers,
 * runs the optional callback, then either revives and returns to town when the player's HP is 0 or
 * leaves the copy, and closes the view.
 */
using System;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.GuildRift
{
    public class GuildRiftResultView : BaseView<GuildRiftResultView>
    {
        public UILabel lab_1;
        public UILabel lab_3;
        public Action closeCallBack;

        UIGrid grid;
        GameObject rewardTemp;

        private BattleResultAutoGoCity autoGoCity;
        /// <summary>
        /// Result message stored by OpenView before the base open, so HandleAfterOpenView can read
        /// it.
        /// </summary>
        private GuildRiftResultMsg_103_7 resultVo;
        
        #region 基类

        public override string url
        {
            get { return "UI/GuildRift/GuildRiftResultView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
		public override bool IsFullUI
		{
			get{return false;}
		}
        public override bool isDestroy
        {
            get { return true; }
        }
        #endregion

        #region 控制元素
        protected override void Init()
        {
            lab_1 = FindInChild<UILabel>("lab_1");
            lab_3 = FindInChild<UILabel>("lab_3");

            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            rewardTemp.SetActive(false);

            // The auto-return component calls the same close handler as a manual close.
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            autoGoCity.callBack = OnCloseBtnClick;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            lab_1.text = string.Format( LanguageManager.GetWord("GuildRiftResultView_100"), resultVo.num, resultVo.max);
            lab_3.text = string.Format(LanguageManager.GetWord("GuildRiftResultView_200"), resultVo.score);

            // Each reward becomes a child cloned from the hidden template, with goods id from key
            // and count from val.
            foreach (var v in resultVo.reward)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);

                ItemContainer newItem = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();

                newItem.setGoods(v.key);
                newItem.setItemCount(v.val);
                newItem.updateGoodsSprite();
            }

            grid.Reposition();

            if (resultVo.reward != null&& resultVo.reward.Count != 0)
            {
                // Shifts the grid left by 45 for each reward after the first, so 3 rewards put it
                // at x = -90.
                grid.transform.localPosition = new Vector3((resultVo.reward.Count - 1)*(-45), grid.transform.localPosition.y, 0);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Blocks opening without a result message, since the view cannot draw without one.
        /// </summary>
        public override void OpenView()
        {
            throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
        }

        public void OpenView(GuildRiftResultMsg_103_7 vo,Action closeCallBack = null)
        {
            resultVo = vo;
            this.closeCallBack = closeCallBack;
            base.OpenView();
        }

        private void OnCloseBtnClick()
        {
            if (closeCallBack != null)
            {
                closeCallBack();
            }

            if (MeVo.instance.CurHp == 0)
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            else
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }

            CloseView();
        }
        #endregion
    }
}
