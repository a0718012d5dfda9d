/*
 * Shows one community post in a detail pane: author, text, pictures, quoted forward, likes and
 * comments, with buttons to like, forward, report, delete or reply. Init looks up every widget
 * once, and SetPZoneMoment must run after it to fill them and stack the blocks top-down by adding
 * up heights. DataUpdatedWithParam re-runs SetPZoneMoment when the mode raises code 9 for the post
 * being shown. Likers and comments are written into label text as url links, and SetReply takes
 * ids shaped like those links to open an interaction panel or set replyId. OnReply then sends
 * either a post comment or a reply to that comment.
 */
namespace com.game.module.Community {
	using com.game.module.main;
	using com.game.module.test;
	using com.game.Public.Confirm;
	using com.game.vo;
	using PCustomDataType;
	using UnityEngine;
	using XLua;

	[Hotfix]
	class CommunityReplyView : BaseView<CommunityReplyView> {
		GameObject top_reply;
		GameObject bodys;
		UIInput inputReply;

		UILabel labName;
		UILabel labAge;
		UILabel labSex;
		UILabel labDesc;
		UILabel labTime;
		UILabel labComment;

		UILabel labNames;

		UILabel labXinCount;
		UILabel labLiuyanCount;
		UILabel labZhuanCount;
		UISprite spSex;

		UISprite commentBg;
		UISprite nameBg;
		UISprite descBg;
		UISprite Bg;

		UITexture[] items;
		UIWidgetContainer[] wcItems;
		public GameObject objItem;

		UIWidgetContainer btnXin;
		UIWidgetContainer btnLiuyan;
		UIWidgetContainer btnZhuan;

		PZoneMoment zoneMoment;
		UIWidgetContainer btnReport;
		UIWidgetContainer btnDel;
		IView from;
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        HeadSpriteIcon headSprite;
		QuoteItem quoteItem;
		/// <summary>
		/// Running downward offset used as the negative y of each block placed below the
		/// description; it is reset on every SetPZoneMoment call so a refresh does not pile up.
		/// </summary>
		float curHeight;
		/// <summary>
		/// Height of the variable content only; the outer background adds a fixed 102 to it.
		/// </summary>
		float bgHeight;

		/// <summary>
		/// Rebuilds the whole pane from the post; `from` is kept so BackToDynamics knows which view
		/// to return to.
		/// </summary>
		public void SetPZoneMoment(PZoneMoment zone, IView from) {
			bgHeight = 0f;
			curHeight = 54f;
			zoneMoment = zone;
			this.from = from;

			gameObject.SetActive(true);
			inputReply.defaultText = LanguageManager.GetWord("CommunityReplyView_100");
			inputReply.value = null;
			// Report is offered only on other players' posts with a nonzero role id; delete only
			// on the viewer's own posts.
			btnReport.SetActive(zoneMoment.roleId != 0 && zoneMoment.roleId != MeVo.instance.Id);
			btnDel.SetActive(zoneMoment.roleId == MeVo.instance.Id);
			// A role id of 0 gets a fixed localized name instead of a role lookup, and its age
			// label is hidden below.
			if (zoneMoment.roleId == 0) {
				labName.text = LanguageManager.GetWord("CommunityDynamicsView_300"); 
			} else {
				labName.text = "[5b3818]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.name, (uint)zoneMoment.servId);
			}
			NGUITools.SetActive(labAge, zoneMoment.roleId != 0);
			CommunityView.SetBirthday(labAge, zoneMoment.birthday);
			labSex.text = zoneMoment.sex == 1 ? "♂" : "♀";
			spSex.spriteName = zoneMoment.sex == 1 ? "shequ_boydi" : "shequ_girldi";
			labDesc.text = "[5b3818]" + zoneMoment.content;
			Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText, false, 20);
            labTime.text = com.game.utils.TimeUtil.GetTimeYyyymmddHhmmss(zoneMoment.time);

			labXinCount.text = zoneMoment.likeNum.ToString();
			labLiuyanCount.text = zoneMoment.commentNum.ToString();
			labZhuanCount.text = zoneMoment.forwardNum.ToString();

			// Colour prefix, then one bracketed link per liker with url id "0_0_{id}_{servId}";
			// the second field 0 marks a like for SetReply, so liker 42 on server 3 gives
			// url=0_0_42_3.
			labNames.text = "[5b3818]";

			quoteItem.gameObject.SetActive(zoneMoment.forwardMoment.Count > 0);
			foreach (PZoneMomentRole r in zoneMoment.like) {
				labNames.text += string.Format("[[url=0_{0}]{1}[/url]]", "0_" + r.id + "_" + r.servId, string.Format("[09C600]{0}[-]", r.name));
			}
			// AddMissingComponent adds the click handler only if absent, so repeated refreshes do
			// not stack handlers.
			NGUITools.AddMissingComponent<CommunityURLOnClick>(labNames.gameObject);
			NGUITools.SetActive(labNames, zoneMoment.like.Count > 0);

			// Every slot is cleared first, so slots past pictures.Count stay blank and no click
			// handler from a previous post survives.
			for (int i = 0; i < items.Length; i++) {
				items[i].mainTexture = null;
				wcItems[i].onClick = null;
				if (i < zone.pictures.Count) {
					// An empty result from HeadIconCheck means the file is not loaded; the slot
					// then shows the bundled placeholder and has no click handler.
					bool yes = Singleton<Com.Game.Module.Role.RoleMode>.Instance.HeadIconCheck(zone.pictures[i]) != string.Empty;
					if (yes) {
						// fileName is declared inside the loop, so each click closure opens its
						// own picture rather than the last one.
						var fileName = zone.pictures[i];
						AliyunDownImageHelper.LoadImage(fileName, items[i]);
						wcItems[i].onClick = (o) => {
							Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetAvatarImageFilePath(fileName));
						};
					} else {
						var path = "sq/sq";
						var tex = Resources.Load(path) as Texture2D;
						items[i].mainTexture = tex;
					}
				}
			}

			// Comments are joined with newlines, and only the first one gets the colour prefix,
			// detected by the label still being empty.
			labComment.text = null;
			foreach (PZoneMomentComment c in zoneMoment.comments) {
				if (string.IsNullOrEmpty(labComment.text)) {
					labComment.text = "[5b3818]";
				} else {
					labComment.text += "\n";
				}
				// Two role names mean a reply to another player, using a localized format with two
				// name links; otherwise the author link is followed by the content as a link whose
				// id starts with "1_".
				if (c.roleName.Count > 1) {
					labComment.text += string.Format(LanguageManager.GetWord("CommunityReplyView_200"), c.id + "_" + c.roleName[0].id + "_" + c.roleName[0].servId, string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(c.roleName[0])), c.id + "_" + c.roleName[1].id + "_" + c.roleName[1].servId, string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(c.roleName[1])), c.content);
				} else {
					// Both links share "{commentId}_{roleId}_{servId}"; the "0_" name link opens
					// the player panel and the "1_" content link arms a reply in SetReply.
					labComment.text += string.Format("[[url=0_{0}]{1}[/url]][url=1_{0}]{2}[/url]", c.id + "_" + c.roleName[0].id + "_" + c.roleName[0].servId, string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(c.roleName[0])), c.content);
				}
			}
			// Printed sizes are read after the text is set. Example: a 40-high description gives
			// bgHeight 40 and curHeight 54+55=109; with pictures the row sits at y=-149, curHeight
			// becomes 203 and bgHeight 134.
			bgHeight += labDesc.printedSize.y;
			curHeight += labDesc.printedSize.y + 15f;
			descBg.SetDimensions(470, (int)labDesc.printedSize.y + 15);
			if (zone.pictures.Count > 0) {
				objItem.transform.localPosition = new Vector3(323, -curHeight - 40, 0);
				curHeight += 94;
				bgHeight += 94;
			}

			if (zone.forwardMoment.Count > 0) {
				quoteItem.gameObject.transform.localPosition = new Vector3(210, -curHeight, 0);
				// SetData takes curHeight by ref and can move it; bgHeight then adds curHeight as
				// returned.
				quoteItem.SetData(zone.forwardMoment[0], ref curHeight);
				bgHeight += curHeight;
				curHeight += 85f;
				bodys.transform.localPosition = new Vector3(147, -curHeight, 0);
			} else {
				bodys.transform.localPosition = new Vector3(147, -curHeight, 0);
			}
			curHeight += 25f;

			// The likes and comments blocks each add their printed height plus a 10 gap, and their
			// backgrounds are 5 taller than the text.
			if (zone.like.Count > 0) {
				bgHeight += (labNames.printedSize.y + 10f);
				nameBg.SetDimensions(460, (int)labNames.printedSize.y + 5);
				labNames.transform.localPosition = new Vector3(113, -curHeight, 0);
				curHeight += (labNames.printedSize.y + 10f);
			}
			if (zone.comments.Count > 0) {
				bgHeight += (labComment.printedSize.y + 10f);
				commentBg.SetDimensions(460, (int)labComment.printedSize.y + 5);
				labComment.transform.localPosition = new Vector3(113, -curHeight, 0);
				curHeight += (labComment.printedSize.y + 10f);
			}

			Bg.SetDimensions(560, (int)bgHeight + 102);
			Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion(labComment, labComment.processedText, false, 20);
			NGUITools.AddMissingComponent<CommunityURLOnClick>(labComment.gameObject);
			NGUITools.SetActive(labComment, zoneMoment.comments.Count > 0);
			objItem.SetActive(zoneMoment.pictures.Count > 0);

			headSprite.SetInfo(zoneMoment.roleId, zoneMoment.job, zoneMoment.customIcon, true, false);

		}

		protected override void Init() {
			top_reply = FindChild("top_reply");
			inputReply = top_reply.FindInChild<UIInput>("desc");
			top_reply.FindInChild<Button>("btn_biaoqing").onClick = (go) => {
				Singleton<CommunityView>.Instance.OpenEmotions(inputReply, null);
			};

			top_reply.FindInChild<Button>("btn_back").onClick = OnDynamics;
			top_reply.FindInChild<Button>("btn_reply").onClick = OnReply;

			var dynamic = FindChild("dynamic/0");
			labName = dynamic.FindInChild<UILabel>("base/name");
			labAge = dynamic.FindInChild<UILabel>("base/age");
			labSex = dynamic.FindInChild<UILabel>("base/age/sex");
			spSex = dynamic.FindInChild<UISprite>("base/age/Sprite");
			labDesc = dynamic.FindInChild<UILabel>("base/desc");
			descBg = dynamic.FindInChild<UISprite>("base/desc/bg");
			commentBg = dynamic.FindInChild<UISprite>("comment/bg");
			Bg = dynamic.FindInChild<UISprite>("bg");

			labTime = dynamic.FindInChild<UILabel>("base/time");
			headSprite = dynamic.FindChild("base/head").AddMissingComponent<com.game.module.main.HeadSpriteIcon>();
			labComment = dynamic.FindInChild<UILabel>("comment");
			nameBg = dynamic.FindInChild<UISprite>("names/Sprite");
			labComment.text = null;
			labNames = dynamic.FindInChild<UILabel>("names");
			bodys = dynamic.FindChild("body");
			labXinCount = dynamic.FindInChild<UILabel>("body/xin/count");
			labLiuyanCount = dynamic.FindInChild<UILabel>("body/liuyan/count");
			labZhuanCount = dynamic.FindInChild<UILabel>("body/zhuan/count");
			btnXin = dynamic.FindInChild<UIWidgetContainer>("body/xin");
			btnXin.onClick = OnXin;
			btnLiuyan = dynamic.FindInChild<UIWidgetContainer>("body/liuyan");
			btnLiuyan.onClick = OnEvdevanYan;
			btnZhuan = dynamic.FindInChild<UIWidgetContainer>("body/zhuan");
			btnZhuan.onClick = OnZhuan;
			btnReport = dynamic.FindInChild<UIWidgetContainer>("body/report");
			btnReport.onClick = OnReport;
			btnDel = dynamic.FindInChild<UIWidgetContainer>("body/del");
			btnDel.onClick = OnDel;
			quoteItem = new QuoteItem(dynamic.FindChild("quote"));

			objItem = dynamic.FindChild("item");
			items = new UITexture[objItem.transform.childCount];
			wcItems = new UIWidgetContainer[objItem.transform.childCount];
			for (int i = 0; i < items.Length; i++) {
				items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
				wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
			}
		}

		void OnZhuan(GameObject go) {
			Singleton<CommunityForwardView>.Instance.OpenView(zoneMoment);
		}

		public override void RegisterUpdateHandler() {
			Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler() {
			Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		/// <summary>
		/// Only code 9 is handled; the param is cast to a post and applied only while the pane is
		/// visible and showing the same post id, keeping the original `from`.
		/// </summary>
		void DataUpdatedWithParam(object sender, int code, object param) {
			switch (code) {
				case 9:
					var p = (PZoneMoment)param;
					if (gameObject.activeSelf && zoneMoment != null && p.id == zoneMoment.id) {
						SetPZoneMoment(p, from);
					}
					break;
			}
		}

		void OnReport(GameObject go) {
			Singleton<CommunityReportView>.Instance.OpenView(zoneMoment);
		}

		void OnDel(GameObject go) {
			// The delete request is sent only from the OK callback of the confirmation dialog.
			ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CommunityReplyView_400"), "OK_CANCEL", () => {
				Singleton<CommunityControl>.Instance.DelMoments(zoneMoment.id);
			}, string.Empty, null, string.Empty);
		}

		void OnEvdevanYan(GameObject go) {
			// Clearing replyId makes the next send comment on the post itself rather than on a
			// comment.
			replyId = 0;
			inputReply.isSelected = true;
		}

		void OnXin(GameObject go) {
			Singleton<CommunityControl>.Instance.Like(zoneMoment.id);
		}

		/// <summary>
		/// 0 means the reply goes to the post; otherwise it is the comment id set by SetReply.
		/// </summary>
		uint replyId;
		/// <summary>
		/// Empty input sends nothing. After a send replyId returns to 0, but the input text is not
		/// cleared here.
		/// </summary>
		void OnReply(GameObject go) {
			if (string.IsNullOrEmpty(inputReply.value)) {
				return;
			}

			if (replyId == 0) {
				Singleton<CommunityControl>.Instance.RepZoneComment(zoneMoment.id, inputReply.value);
			} else {
				Singleton<CommunityControl>.Instance.RepZoneRepComment(replyId, inputReply.value);
			}
			replyId = 0;
		}

		void OnDynamics(GameObject go) {
			BackToDynamics();
		}

		public void BackToDynamics() {
			// Unity's bool conversion on gameObject is false once the object is destroyed, so
			// nothing is touched then.
			if (!gameObject) {
				return;
			}
			gameObject.SetActive(false);
			// Reference comparison through object picks the tips view as the return target; any
			// other opener goes back to the dynamics list.
			if ((object)from == Singleton<CommunityTipsView>.Instance) {
				Singleton<CommunityTipsView>.Instance.gameObject.SetActive(true);
				Singleton<CommunityTipsView>.Instance.UpdateTips();
			} else {
				Singleton<CommunityDynamicsView>.Instance.LayoutRepositionAndSetActive(true);
			}
		}

		/// <summary>
		/// Example "1_7_42_3": cid 7, uid 42, server 3; the "1_" prefix sets replyId to 7 and shows
		/// the reply hint plus the name. "0_7_42_3" opens the interaction panel with comment 7's
		/// text, and "0_0_42_3" opens it for liker 42. The viewer's own id, or 0, does nothing.
		/// </summary>
		public void SetReply(string replyRole) {
			if (string.IsNullOrEmpty(replyRole)) {
				return;
			}
			replyId = 0;
			string[] strs = replyRole.Split('_');
			uint cid = uint.Parse(strs[1]);
			ulong uid = ulong.Parse(strs[2]);
			ushort servId = ushort.Parse(strs[3]);

			if (uid == MeVo.instance.Id || uid == 0) {
				return;
			}
			if (cid == 0) {
				string name = zoneMoment.like.Find(l=>l.id==uid).name;
				Singleton<CommunityInteractiveView>.Instance.SetData(uid, name, servId, string.Empty, 0, string.Empty, string.Empty, 0);
				Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
			} else {
				PZoneMomentComment comment = zoneMoment.comments.Find(c => c.id == cid);
				string name = Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName.Find(r => r.id == uid));
				if (replyRole.StartsWith("1_")) {
					replyId = cid;
					inputReply.defaultText = LanguageManager.GetWord("CommunityReplyView_300") + name;
					inputReply.isSelected = true;
				} else {
					Singleton<CommunityInteractiveView>.Instance.SetData(uid, name, servId, comment.content, 0, string.Empty, string.Empty, 0);
					Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
				}
			}
		}

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

        }
	}
}
