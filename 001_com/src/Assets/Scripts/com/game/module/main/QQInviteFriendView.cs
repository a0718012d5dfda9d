/*
 * Shows a pop-up listing invite rewards, with two buttons that each pass a fixed link to
 * AppNet.main.GoQQInvite, but only once the package named by YYBPackageName appears in the
 * installed package list. ShowInfo stores the message and opens the view. HandleAfterOpenView then
 * closes the waiting view, fills the text, shows or hides the progress button and clones the
 * hidden grid item once per goods entry. Init must run before that, since it wires the buttons and
 * hides the item template that the cloning copies.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.main
{
	class QQInviteFriendView:BaseView<QQInviteFriendView>
	{
	    private UILabel content;
        private UIGrid grid;
        private GameObject rewardTemp;
        private Button goBtn;
		private Button btnProgress;
		/// <summary>
		/// Read only in HandleAfterOpenView, so it must be set before the view opens to take
		/// effect.
		/// </summary>
		public bool bShowProgress = false;
		public string YYBPackageName="com.tencent.android.qqdownloader";
		/// <summary>
		/// Set by ShowInfo just before OpenView. HandleAfterOpenView renders whatever message was
		/// stored last.
		/// </summary>
		private Proto.GiftQqInviteFriendMsg_29_39 _showData;
		public override string url
		{
			get{ return "UI/Main/QQInviteAlert.assetbundle"; }
		}
	
		public override ViewLayer layerType
		{
			get{ return ViewLayer.MiddleLayer; }
		}
	
		public override bool IsFullUI
		{
			get { return false; }
		}
	
		public override bool isDestroy
		{
			get { return true; }
		}

		protected override void Init()
		{
            FindInChild<Button>("btn_close").onClick = (GameObject go) =>
            {
                this.CloseView();
            };
			
            content = this.FindInChild<UILabel>("name");
            content.text = string.Empty;
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template stays hidden so only the clones, each set active, show in the grid.
            rewardTemp.SetActive(false);
            goBtn = this.FindInChild<Button>("btn_invite");
			btnProgress = this.FindInChild<Button>("btn_progress");
            goBtn.onClick = inviteOnClick;
			btnProgress.onClick = progressOnClick;
		}
		/// <summary>
		/// Scans the installed packages one by one. If the package is missing it shows an error and
		/// the view stays open. Otherwise it closes the view, records the local invite value in
		/// MainTopRightView, then opens the invite link.
		/// </summary>
		private void inviteOnClick(GameObject temp)
		{
			bool installedYYB=false;
			
			List<string> AppISPInfoList=global::com.game.AppNet.main.GetInstalledPackages();
			for(int i=0;i<AppISPInfoList.Count;i++)
			{
				if(AppISPInfoList[i]==YYBPackageName){
					installedYYB=true;
					break;
				}
			}
			if(!installedYYB){
				global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_100"));
				return;
			}
			CloseView();
			Singleton<global::com.game.module.main.MainTopRightView>.Instance.SetQQInviteLocalValue();
			global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fgameopt.qq.com%2fGetMyappInviteForApp%3faction%3dgetInviteList%26pkgname%3dcom.tencent.tmgp.dz");
		}
	    /// <summary>
	    /// Does the same check as inviteOnClick, but uses a different error word key, does not
	    /// record the invite value, and opens a different link.
	    /// </summary>
	    private void progressOnClick(GameObject temp)
		{
			bool installedYYB=false;
			
			List<string> AppISPInfoList=global::com.game.AppNet.main.GetInstalledPackages();
			for(int i=0;i<AppISPInfoList.Count;i++)
			{
				if(AppISPInfoList[i]==YYBPackageName){
					installedYYB=true;
					break;
				}
			}
			
			if(!installedYYB){
				global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_200"));
				return;
			}
			CloseView();
			global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fappicsh.qq.com%2fcgi-bin%2fappstage%2fmyapp_welfare_center%3ftpl%3d1%26cmd%3dinvite%26pkgname%3dcom.tencent.tmgp.dz%26entr%3dyybgameinvite");
		}
		public void ShowInfo(Proto.GiftQqInviteFriendMsg_29_39 msg)
		{
			_showData = msg;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<WaitingView>.Instance.CloseView();
			
            content.text = _showData.content;
		    btnProgress.SetActive(bShowProgress);
            // Each goods entry becomes one clone under grid, and its id, count and bind go to the
            // clone's ItemContainer before the sprite refresh. Three entries give three clones,
            // which Reposition then lays out.
            foreach (var goods in _showData.goodsList)
            {
                var go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                var icon = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                icon.setGoods( goods.id);
                icon.setItemCount(goods.count);
		        icon.SetBind(goods.bind);
                icon.updateGoodsSprite();
            }
			
            grid.Reposition();
		}
	}
}
