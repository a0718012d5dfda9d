/*
 * Full-screen, middle-layer view that closes itself and starts UI guide 110 when its mask is
 * tapped.
 */
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Task
{
	class TaskLoveGuideView : BaseView<TaskLoveGuideView>
	{
		public override string url
		{
			get { return "UI/Task/TaskLoveGuideView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			FindInChild<UIWidgetContainer>("mask").onClick = OnGet;
		}

		/// <summary>
		/// The view starts closing first, and the guide is opened after that.
		/// </summary>
		private void OnGet(GameObject go)
		{
			CloseView();
			UIGuideConst.openByUIGuideID(110,null);
		}
	}
}
