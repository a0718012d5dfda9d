/*
 * Runs the proposal dialog in two layouts chosen by type: type 1 is the proposer side with Propose
 * and the name list, and type 2 is the answer side with Agree and Refuse. OpenView can instead
 * show a confirm alert and return without opening: for type 1 when the player is already married
 * (divorce offer), and for type 2 when requestType is 2. Otherwise it stores type, name and id and
 * opens the view. HandleAfterOpenView then optionally embeds the view in a caller's UIPanel and
 * shows or hides widgets by type. SetMarryName sets the proposal target, which Propose needs
 * before it does anything.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.data;
using com.game.vo;
using System;
using com.game.Public.Message;

namespace com.game.module.marry
{
	public class MarryProposeView : BaseView<MarryProposeView>
	{
		public override string url {
			get{ return "UI/Marry/MarryPropose.assetbundle"; }
		}

		public override ViewLayer layerType {
			get{ return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy {
			get{ return true; }
		}

		public override bool IsShowMoney {
			get{ return true; }
		}

		public override int panelID {
			get {
				return 110;
			}
		}

		private Button btn_propose;
		private Button btn_refuse;
		private Button btn_agree;
		private Button btn_list;
		private Button btn_close;
		/// <summary>
		/// Is 1 or 2 in the handled cases; any other value leaves every widget as the prefab has
		/// it.
		/// </summary>
		private byte type;
		private string marryName;
		/// <summary>
		/// Zero means no target is chosen yet, and Propose ignores clicks until SetMarryName
		/// supplies a nonzero id.
		/// </summary>
		private ulong marryId;
		private UILabel desc;
		/// <summary>
		/// When non-null, HandleAfterOpenView embeds this view under that panel instead of showing
		/// it standalone.
		/// </summary>
		private UIPanel parent;
		private GameObject roleBg;
		private GameObject title;

		protected override void Init ()
		{
			btn_close = FindInChild<Button> ("btn_close");
			btn_close.onClick = (obj) => {CloseView ();};
			btn_propose = FindInChild<Button> ("btn_propose");
			btn_propose.onClick = Propose;
			btn_refuse = FindInChild<Button> ("btn_refuse");
			// Both answer buttons reply to marryId and then close the view, whatever the reply.
			btn_refuse.onClick = (obj) => {AnwserRequest (false);};
			btn_agree = FindInChild<Button> ("btn_agree");
			btn_agree.onClick = (obj) => {AnwserRequest (true);};
			btn_list = FindInChild<Button> ("btn_list");
			btn_list.onClick = (obj) => {Singleton<MarryNameListView>.Instance.OpenView ();};
			desc = FindInChild<UILabel> ("desc");
			roleBg = FindChild ("bgrole");
			title = FindChild ("title");
		}

		void AnwserRequest (bool isAgree)
		{
			// Request kind 1 is used here; the select-one alert in OpenView answers with kind 2.
			Singleton<MarryControl>.Instance.AnwserRequest (1, marryId, isAgree);
			CloseView ();
		}

		void Propose (GameObject obj)
		{
			if(marryId > 0)
			{
				// Only the first diam price of row 4501 is shown in the confirm text.
				SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4501);
				uint[] cost = vo.diam;
				// The proposal is sent only from the OK callback; Cancel sends nothing.
				ConfirmMgr.Instance.ShowOkCancelAlert (string.Format (LanguageManager.GetWord ("MarryProposeView_100"), string.Format ("[009CED]{0}[-]", marryName), string.Format ("[FED600]{0}[-]", cost [0] + LanguageManager.GetWord ("MarryProposeView_200"))), "OK_CANCEL", delegate() {
					Singleton<MarryControl>.Instance.CallPropose (marryId);
				});
			}
		}

		public void SetMarryName (string marryName, ulong marryId)
		{
			// Updates the list button's caption and the target; it does not reopen or re-layout
			// the view.
			btn_list.label.text = marryName;
			this.marryName = marryName;
			this.marryId = marryId;
		}

		protected override void HandleAfterOpenView ()
		{
			// When embedded, the mask and close button are hidden, and the transform is reset so
			// the view sits at the parent's origin at unit scale.
			if(parent != null)
			{
				FindChild ("mask").SetActive (false);
				btn_close.SetActive (false);
				gameObject.transform.parent = parent.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localEulerAngles = Vector3.zero;
				// Includes inactive panels, sorts them by their current depth and renumbers them
				// just above the parent, keeping their relative order; e.g. parent depth 10 with
				// panels at 5, 2 and 7 become 11, 12 and 13 in sorted order.
				UIPanel[] children = gameObject.GetComponentsInChildren<UIPanel> (true);
				Array.Sort (children, delegate(UIPanel a, UIPanel b) {
					return a.depth.CompareTo (b.depth);
				});
				for(int i=0;i<children.Length;i++)
				{
					children [i].depth = parent.depth + i + 1;
				}
			}
			if(type == 1)
			{
				btn_agree.SetActive (false);
				btn_refuse.SetActive (false);
				roleBg.SetActive (true);
				NGUITools.SetActive (desc, false);
				title.SetActive (true);
			}
			else if(type == 2)
			{
				// This shows the close button again even when embedding hid it above.
				btn_close.SetActive (true);
				btn_list.SetActive (false);
				btn_propose.SetActive (false);
				// The description is the colored requester name followed by a localized suffix.
				desc.text = string.Format("[009CED]{0}[-]", marryName) + LanguageManager.GetWord ("MarryProposeView_400");
				roleBg.SetActive (false);
				title.SetActive (false);
			}
		}

		public void OpenView (byte type, string marryName = null, ulong marryId = 0, byte requestType = 0, UIPanel parent = null)
		{
			// The parent is stored even on the early-return paths below, while type, name and id
			// are not.
			this.parent = parent;
			if(type == 1)
			{
				if(MeVo.instance.IsMarry)			//已婚
				{
					// Price row 4507's first gold value is shown, and confirming calls a normal
					// divorce; the proposal view is not opened.
					SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507);
					uint[] cost = vo.gold;
					ConfirmMgr.Instance.ShowOkCancelAlert (string.Format (LanguageManager.GetWord ("MarryProposeView_500"), string.Format ("[009CED]{0}[-]", MeVo.instance.loveName), string.Format ("[FED600]{0}[-]", cost [0] + LanguageManager.GetWord ("MarryProposeView_600"))), "OK_CANCEL", delegate() {
						Singleton<MarryControl>.Instance.CallDivorce (false, MarryControl.DivorceType.Normal);
					});
					return;
				}
			}
			else if(type == 2)
			{
				if(requestType == 2)
				{
					// The message names MeVo's loveName rather than marryName, and the two choices
					// answer kind 2 with true or false for the marryId passed in.
					ConfirmMgr.Instance.ShowSelectOneAlert (string.Format (LanguageManager.GetWord ("MarryProposeView_700"), string.Format ("[009CED]{0}[-]", MeVo.instance.loveName)), "SELECT_ONE", delegate() {
						Singleton<MarryControl>.Instance.AnwserRequest (2, marryId, true);
					}, LanguageManager.GetWord ("MarryProposeView_800"), delegate() {
						Singleton<MarryControl>.Instance.AnwserRequest (2, marryId, false);
					}, LanguageManager.GetWord ("MarryProposeView_900"));
					return;
				}
			}
			// These are set just before base.OpenView so HandleAfterOpenView and the answer
			// handlers read this call's values.
			this.type = type;
			this.marryName = marryName;
			this.marryId = marryId;
			base.OpenView ();
		}
	}
}
