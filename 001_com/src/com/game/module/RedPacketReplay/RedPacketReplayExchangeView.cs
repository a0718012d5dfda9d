/*
 * Dialog that converts between diamonds and the red-packet ingot currency in steps of 100 and
 * sends the chosen amount to RedPacketReplayControl.Exchange. The amounts are held as text in
 * labelIngot and labelDiam. Plus and minus buttons change them through setLabelInfo, which caps
 * them at what the player holds, and updateExchanged shows the resulting amount of the other
 * currency. Callers must open it through Open(bool), which sets whether ingot-to-diamond exchange
 * is enabled. Balance updates from RoleMode or RedPacketReplayMode refresh the labels and buttons.
 */
using com.game.module.test;
using System;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
	internal class RedPacketReplayExchangeView : BaseView<RedPacketReplayExchangeView>
	{
		/// <summary>
		/// Set only by Open; decides whether the ingot-to-diamond button is enabled.
		/// </summary>
		private bool canExchangeDiam;

		/// <summary>
		/// Diamond amount to turn into ingots; its text is parsed as the request amount.
		/// </summary>
		private UILabel labelDiam;
		/// <summary>
		/// Ingot amount to turn into diamonds; its text is parsed as the request amount.
		/// </summary>
		private UILabel labelIngot;

		private UILabel labelIngotExchanged;
		private UILabel labelDiamExchanged;

		private UILabel labelDiamHas;
		private UILabel labelIngotHas;

		private Button btnExchangeIngot;
		private Button btnExchangeDiam;

		/// <summary>
		/// Invoked with null after update code 10 once the ingot balance is at least 100; cleared
		/// on close.
		/// </summary>
		public UIWidgetContainer.VoidDelegate ExchangeCallBack;

		public override string url
		{
			get { return "UI/RedPacketReplay/IngotExchangeView.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		protected override void Init()
		{
			base.Init();
			labelDiamHas = FindInChild<UILabel>("diam");
			labelIngotHas = FindInChild<UILabel>("ingot");
			var icon1 = FindInChild<UISprite>("iconIngot1");
			var icon2 = FindInChild<UISprite>("iconIngot2");
			var icon3 = FindInChild<UISprite>("iconIngot3");
			icon1.atlas = icon2.atlas = icon3.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			icon1.spriteName = icon2.spriteName = icon3.spriteName = 900035u.ToString();
			labelIngot = FindInChild<UILabel>("ingot2diam/num");
			labelDiam = FindInChild<UILabel>("diam2ingot/num");
			labelIngotExchanged = FindInChild<UILabel>("ingotNum");
			labelDiamExchanged = FindInChild<UILabel>("diamNum");
			FindInChild<Button>("ingot2diam/btnR").onClick = onIngot2DiamBtnR;
			FindInChild<Button>("ingot2diam/btnA").onClick = onIngot2DiamBtnA;
			FindInChild<Button>("diam2ingot/btnR").onClick = onDiam2IngotBtnR;
			FindInChild<Button>("diam2ingot/btnA").onClick = onDiam2IngotBtnA;
			btnExchangeDiam = FindInChild<Button>("btnExchangeDiam");
			btnExchangeDiam.onClick = onBtnExchangeDiam;
			btnExchangeIngot = FindInChild<Button>("btnExchangeIngot");
			btnExchangeIngot.onClick = onBtnExchangeIngot;
			FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
		}

		private void onBtnExchangeIngot(GameObject go)
		{
			// The diamond-to-ingot request sends the amount shown in labelDiam.
			Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Diam2Ingot, uint.Parse(labelDiam.text));
		}

		private void onBtnExchangeDiam(GameObject go)
		{
			Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Ingot2Diam, uint.Parse(labelIngot.text));
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			if (sender == Singleton<RoleMode>.Instance)
			{
				if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
				{
					updateMoney();
				}
			}
			else if (sender == Singleton<RedPacketReplayMode>.Instance)
			{
				if (code == 9)
				{
					updateMoney();
				}
				else if (code == 10)
				{
					// The callback fires only when one is set and at least 100 ingots are held.
					if (ExchangeCallBack != null && Singleton<RedPacketReplayMode>.Instance.Ingot >= 100)
					{
						ExchangeCallBack(null);
					}
				}
                else if (code == 13)
                {
                    // Code 13 lowers the entered diamond amount when the diamond balance or the
                    // remaining exchange allowance has dropped below it. With 500 entered, 800
                    // diamonds and 300 left, the label becomes 300.
                    var diamExchange = Math.Min(MeVo.instance.diamond, (ulong)Singleton<RedPacketReplayMode>.Instance.IngotExchangeLeft);
                    if (uint.Parse(labelDiam.text) > diamExchange)
                    {
                        labelDiam.text = diamExchange.ToString();
                        updateExchanged();
                    }
                }
			}
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			updateMoney();
			updateExchanged();
			btnExchangeDiam.isEnabled = canExchangeDiam;
		}

		private void updateExchanged()
		{
			// Ingots convert to 95% diamonds rounded down, so 300 ingots show 285; diamonds
			// convert to ingots one to one. Both labels are parsed as ushort.
			var numIngot = ushort.Parse(labelIngot.text);
			float numDiam = numIngot * 0.95f;
			labelDiamExchanged.text = Math.Floor(numDiam).ToString();
			var xNumDiam = ushort.Parse(labelDiam.text);
			labelIngotExchanged.text = xNumDiam.ToString();
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			// Cleared so a later Open without a callback does not fire an old one.
			ExchangeCallBack = null;
		}

		private void updateMoney()
		{
			labelDiamHas.text = MeVo.instance.diamond.ToString();
			labelIngotHas.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();
			btnExchangeDiam.isEnabled = canExchangeDiam;
			// Diamond-to-ingot needs at least one step of 100 diamonds.
			btnExchangeIngot.isEnabled = MeVo.instance.diamond >= 100;
		}

		private void onDiam2IngotBtnA(GameObject go)
		{
			setLabelInfo(labelDiam);
		}

		private void onDiam2IngotBtnR(GameObject go)
		{
			setLabelInfo(labelDiam, false);
		}

		private void onIngot2DiamBtnA(GameObject go)
		{
			setLabelInfo(labelIngot);
		}

		private void onIngot2DiamBtnR(GameObject go)
		{
			setLabelInfo(labelIngot, false);
		}

		private void setLabelInfo(UILabel label, bool isAdd = true)
		{
			// The diamond amount is capped by both the diamond balance and IngotExchangeLeft; the
			// ingot amount is capped only by the ingot balance.
			ulong max = (label == labelDiam) ? MeVo.instance.diamond : Singleton<RedPacketReplayMode>.Instance.Ingot;
            max = (label == labelDiam) ? Math.Min(max, (ulong)Singleton<RedPacketReplayMode>.Instance.IngotExchangeLeft) : max;
			var num = ulong.Parse(label.text);
			if (isAdd)
			{
				// Adding clamps to the cap, so with a cap of 250 and 200 entered the result is
				// 250, not 300.
				label.text = Math.Min(num + 100, max).ToString();
			}
			else
			{
				// Subtracting never goes below 100: 300 becomes 200, and 100 or 150 becomes 100.
				label.text = (Math.Max(num, 200UL) - 100).ToString();
			}
			updateExchanged();
		}

		/// <summary>
		/// Opening without the flag is refused with an error log; Open(bool) calls the base
		/// OpenView instead.
		/// </summary>
		public override void OpenView()
		{
			Debug.LogError("请用Open(bool)");
		}

		public void Open(bool canExchangeDiam = true)
		{
			// Stored before base.OpenView so HandleAfterOpenView and updateMoney read the new
			// value.
			this.canExchangeDiam = canExchangeDiam;
			base.OpenView();
		}
	}
}
