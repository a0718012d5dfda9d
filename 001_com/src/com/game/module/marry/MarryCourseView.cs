/*
 * Three course buttons: the first two switch MarryLifeView to its seek or propose tab, and the
 * third pathfinds to NPC 100002, then closes MarryLifeView.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Friend;
using com.game.autoroad;

namespace com.game.module.marry {
	public class MarryCourseView : BaseView<MarryCourseView>
	{
		private Button btn_1;//浪漫定制
		private Button btn_2;//告白之约
		private Button btn_3;//携手终生
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer;} }
		public override int panelID { get { return 340;} }

		protected override void Init()
		{
			btn_1 = this.FindInChild<Button>("btn_1");
			btn_1.onClick = (GameObject o)=>{
				Singleton<MarryLifeView>.Instance.tabMarrySeek.value = true;
			};
			btn_2 = this.FindInChild<Button>("btn_2");
			btn_2.onClick = (GameObject o)=>{
				Singleton<MarryLifeView>.Instance.tabLovePropose.value = true;
			};
			btn_3 = this.FindInChild<Button>("btn_3");
			btn_3.onClick = (GameObject o)=>{
				AutoRoad.intance.MoveToNpc(100002, false);
				Singleton<MarryLifeView>.Instance.CloseView();
			};
		}
	}
}
