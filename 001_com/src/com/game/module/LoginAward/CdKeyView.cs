/*
 * Handles typing and claiming an activation code. Clicking the confirm button with non-empty input
 * opens a waiting view and sends the code through LoginAwardMode.ApplyActivationCode. When the
 * mode then raises UPDATE_CODE_SUCCESS, the input is cleared, each goods in MediaGiftGoodsList is
 * queued into the new-items alert, and addComplete shows them. RegisterUpdateHandler and
 * CancelUpdateHandler attach and detach that listener to the mode's dataUpdated event.
 */
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.LoginAward
{
	public class CdKeyView : BaseView<CdKeyView>
	{
		private UIInput inputLabel;

		private Button btn_receive;

		private Button btn_cancel;

		private Button btn_close;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			this.initView();
			this.initClick();
		}

		public override void Destroy()
		{
			base.Destroy();
			this.inputLabel = null;
			this.btn_receive = null;
		}

		private void initView()
		{
			this.inputLabel = NGUITools.FindInChild<UIInput>(this.gameObject, "inp_cdkey");
			this.btn_receive = NGUITools.FindInChild<Button>(this.gameObject, "btn_queding");
			this.inputLabel.defaultText = LanguageManager.GetWord("CdKeyView_100");
			// Limits the code to 100 characters.
			this.inputLabel.characterLimit = 100;
		}

		private void initClick()
		{
			this.btn_receive.onClick = new UIWidgetContainer.VoidDelegate(this.getCodeReceiveOnClick);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<LoginAwardMode>.Instance.dataUpdated += new DataUpateHandler(this.updateGetCodeHandler);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<LoginAwardMode>.Instance.dataUpdated -= new DataUpateHandler(this.updateGetCodeHandler);
		}

		private void updateGetCodeHandler(object sender, int code)
		{
			// Checking the sender ignores updates raised by any other source.
			if (sender == Singleton<LoginAwardMode>.Instance && code == Singleton<LoginAwardMode>.Instance.UPDATE_CODE_SUCCESS)
			{
				this.inputLabel.value = string.Empty;
				List<PGoodsSimple> mediaGiftGoodsList = Singleton<LoginAwardMode>.Instance.MediaGiftGoodsList;
				foreach (PGoodsSimple pgoodsSimple in mediaGiftGoodsList)
				{
					Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pgoodsSimple.id, pgoodsSimple.count, pgoodsSimple.bind, 0);
				}
				Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
			}
		}

		private void getCodeReceiveOnClick(GameObject go)
		{
			// Empty input does nothing: no waiting view is opened and no request is sent.
			if (this.inputLabel.value == string.Empty)
			{
				return;
			}
			Singleton<WaitingView>.Instance.OpenView(true, null);
			Singleton<LoginAwardMode>.Instance.ApplyActivationCode(0x1, this.inputLabel.value);
		}

		public void onCloseClick(GameObject go)
		{
			this.CloseView();
		}
	}
}
