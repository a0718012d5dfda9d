/*
 * Shows the couple from MarryMode's MarryWeddingStateMsg: their names, head icons and a
 * description built from marrySeq. Init wires the buttons and fills the labels once, and
 * HandleAfterOpenView attaches the head icons after the view opens. While the view is registered,
 * only the Join button's enabled state is refreshed, when MarryMode raises dataUpdated with code
 * 2. Send opens MarryPrayChatView, and Join changes the map scene.
 */
using com.game.Public.Message;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.module.main;
using com.game.module.map;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public;

namespace com.game.module.marry
{
	public class MarryPrayView : BaseView<MarryPrayView>
	{
		public MarryPrayView ()
		{
		}

		public override string url {
			get{ return "UI/Marry/MarryPray.assetbundle"; }
		}

		public override ViewLayer layerType {
			get{ return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy {
			get{ return true; }
		}

		private Button btn_send;
		private Button btn_join;
		/// <summary>
		/// Kept so HandleAfterOpenView can attach a HeadSpriteIcon to each head after the view is
		/// open.
		/// </summary>
		private GameObject head;
		private GameObject head2;

		protected override void Init ()
		{
			FindInChild<Button> ("btn_close").onClick = (obj) => {
				CloseView ();
			};
			head = FindChild ("head1");
			head2 = FindChild ("head2");
			btn_send = FindInChild<Button> ("btn_send");
			btn_send.onClick = OnSend;
			btn_join = FindInChild<Button> ("btn_join");
			btn_join.onClick = OnJoin;
			// Join is enabled only for state 2 or 3; DataUpdated repeats this exact test, so the
			// two must stay in sync.
			btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;
			FindInChild<UILabel> ("name1").text = "[009CED]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aName;
			FindInChild<UILabel> ("name2").text = "[009CED]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bName;

			// Each head opens OtherInfoView for that partner, aId for the left head and bId for
			// the right.
			FindInChild<UIWidgetContainer> ("head1").onClick = (obj) => {
				Singleton<OtherInfoView>.Instance.OpenView (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aId);
			};
			FindInChild<UIWidgetContainer> ("head2").onClick = (obj) => {
				Singleton<OtherInfoView>.Instance.OpenView (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bId);
			};

			// The localized format string gets marrySeq as its only argument {0}.
			FindInChild<UILabel> ("desc").text = string.Format (LanguageManager.GetWord ("MarryPrayView_100"), Singleton<MarryMode>.Instance.MarryWeddingStateMsg.marrySeq);
		}

		protected override void HandleAfterOpenView ()
		{
			// AddMissingComponent returns an existing HeadSpriteIcon if one is present, so opening
			// the view again reuses it instead of stacking components.
			var icon = NGUITools.AddMissingComponent<HeadSpriteIcon> (head);
			icon.SetInfo (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aId, Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aJob, Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aCustomIcon, false, false);
			icon = NGUITools.AddMissingComponent<HeadSpriteIcon> (head2);
			icon.SetInfo (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bId, Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bJob, Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bCustomIcon, false, false);
		}

		public override void RegisterUpdateHandler ()
		{
			Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated (object sender, int code)
		{
			// Only code 2 is handled, and only the Join button changes; names, heads and the
			// description keep the values set at Init.
			if(code == 2)
			{
				btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;
			}
		}

		void OnSend (GameObject obj)
		{
			Singleton<MarryPrayChatView>.Instance.OpenView ();
		}

		void OnJoin (GameObject obj)
		{
			// Join always targets scene 41000, whichever couple is shown.
			Singleton<MapMode>.Instance.changeScene (41000u,false,0,0,0u,null);
		}

	}
}
