/*
 * Report dialog for one post. OpenView stores the post before the base open, and Init then reads
 * it to build the title with the author's name. Report sends the chosen reason index and the typed
 * description, then closes.
 */
namespace com.game.module.Community {
	using com.game.module.test;
	using PCustomDataType;
	using UnityEngine;
	using XLua;

	[Hotfix]
	class CommunityReportView : BaseView<CommunityReportView> {
		UIToggle[] togs;
		PZoneMoment zoneMoment;
		UIInput inputDesc;
		UILabel labTitle;

		public override string url {
			get {
				return "UI/Community/CommunityReportView.assetbundle";
			}
		}
		public override bool isDestroy {
			get {
				return true;
			}
		}
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}

		protected override void Init() {
			labTitle = FindInChild<UILabel>("title");
			GameObject obj = FindChild("togs");
			togs = new UIToggle[obj.transform.childCount];
			for (int i = 0; i < togs.Length; i++) {
				togs[i] = obj.transform.GetChild(i).gameObject.GetComponent<UIToggle>();
			}
			FindInChild<Button>("btn_cancel").onClick = (o) => {
				CloseView();
			};
			FindInChild<Button>("btn_close").onClick = (o) => {
				CloseView();
			};
			FindInChild<Button>("btn_report").onClick = OnReport;
			inputDesc = FindInChild<UIInput>("desc");
			inputDesc.defaultText = LanguageManager.GetWord("CommunityReportView_100");
			labTitle.text = "[5b3818]" + LanguageManager.GetWord("CommunityReportView_200") + "[09C600]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.name, (uint)zoneMoment.servId);
		}

		/// <summary>
		/// The reason is the index of the first checked toggle, so the third toggle gives 2; with
		/// none checked it stays 0.
		/// </summary>
		void OnReport(GameObject go) {
			byte target = 0;
			for (byte i = 0; i < togs.Length; i++) {
				if (togs[i].value) {
					target = i;
					break;
				}
			}

			Singleton<CommunityControl>.Instance.ReportMoments(zoneMoment.id, target, inputDesc.value);
			CloseView();
		}

		public void OpenView(PZoneMoment zone) {
			zoneMoment = zone;
			base.OpenView();
		}
	}
}
