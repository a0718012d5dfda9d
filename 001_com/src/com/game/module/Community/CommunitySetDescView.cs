/*
 * Edit dialog for the player's note: OpenView keeps the current text, Init puts it in the input,
 * OK sends the edited text through SetNote and closes, and cancel closes without sending.
 */
namespace com.game.module.Community {
	using com.game.module.test;
	using UnityEngine;
	using XLua;

	[Hotfix]
	class CommunitySetDescView : BaseView<CommunitySetDescView> {
		UIInput inputDesc;
		string lastDesc;

		public override string url {
			get {
				return "UI/Community/CommunitySetDescView.assetbundle";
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

		public void OpenView(string desc) {
			lastDesc = desc;
			base.OpenView();
		}

		protected override void Init() {
			inputDesc = FindInChild<UIInput>("desc");
			inputDesc.value = lastDesc;
			FindInChild<Button>("btn_quxiao").onClick = (o) => {
				CloseView();
			};
			FindInChild<Button>("btn_queding").onClick = OnOk;
		}

		void OnOk(GameObject go) {
			Singleton<CommunityControl>.Instance.SetNote(inputDesc.value);
			CloseView();
		}
	}
}
