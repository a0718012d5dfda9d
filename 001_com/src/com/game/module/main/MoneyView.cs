/*
 * Shows the player's gold, diamond and bound diamond in a top-layer bar and refreshes them when
 * RoleMode reports a fortune update. The OpenView overload records the panel it serves before
 * opening, CloseView clears it, and Panel exposes it. One add button opens a level-gated panel and
 * the other opens the mall's pay page.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.Fortunecat;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.vo;

namespace com.game.module.main
{
	public class MoneyView:BaseView<MoneyView>
	{
		public override string url {
			get {
				return "UI/Main/MoneyView.assetbundle";
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.TopLayer;
			}
		}
		
		public override bool waiting {
			get {
				return false;
			}
		}
		private Button _btnAddJinbi;
		private Button _btnAddLingshi_bd;
		
		private UILabel _labJinbi;
		private UILabel _labLingshi_bd;
		private UILabel _labLingshi;
		private bool isOpen = false;
		protected override void Init ()
		{
			_btnAddJinbi = this.FindInChild<Button>("huangjin/btn_add");
			_btnAddLingshi_bd = this.FindInChild<Button>("lingshi_bd/btn_add");
		
			_labJinbi = this.FindInChild<UILabel>("huangjin/value");
			_labLingshi_bd = this.FindInChild<UILabel>("lingshi_bd/value");
			_labLingshi = this.FindInChild<UILabel>("lingshi/value");
		
			_btnAddJinbi.onClick = GoldBoxBtnClick;
			_btnAddLingshi_bd.onClick = AddLsbdBtnClick;
		}
		
		private GameObject panel;

		/// <summary>The view this bar was opened with.</summary>
		public GameObject Panel { get { return panel; } }
		
		/// <summary>
		/// The panel is stored before Adaptive and the base open run, so both already see it.
		/// </summary>
		public void OpenView (GameObject panel)
		{
			isOpen = true;
			this.panel = panel;
			Adaptive ();
			OpenView ();
		}
		public override void CloseView ()
		{
			isOpen = false;
			panel = null;
			base.CloseView ();
		}
		
		public override void RegisterUpdateHandler ()
		{
			Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
		}
		
		public override void CancelUpdateHandler ()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
		}
		
		protected override void HandleAfterOpenView ()
		{
			base.HandleAfterOpenView ();
		
			updateWealth ();
		
			// The bar is moved to this fixed spot after every open.
			gameObject.transform.localPosition = new Vector3 (-290, 260, 0);
		}
		
		private void Adaptive ()
		{
			if (Singleton<GoodsView>.Instance.gameObject == panel) {
				return;
			}
		}
		
		public void SetLayer (int layer)
		{
			if (gameObject != null) {
				NGUITools.SetLayer (gameObject, layer);
			}
		}
		
		/// <summary>
		/// The first branch catches code 1 sent by RoleMode and does nothing. Labels refresh only
		/// when the code equals UPDATE_FORTUNE and that first branch did not match.
		/// </summary>
		void updateDataHandler (object sender, int code)
		{
			if (sender == Singleton<RoleMode>.Instance && code == 1) {
			} else if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE) {
				updateWealth ();
			}
		}
		
		private void updateVigour ()
		{
		}

		
		private void updateWealth ()
		{
			// A value of 999999 shows as "999999", while 1000000 or more shows
			// MeVo.instance.DiamStr instead of the raw number.
			_labJinbi.text = MeVo.instance.gold >= 1000000 ? MeVo.instance.DiamStr : MeVo.instance.gold.ToString();
			_labLingshi.text = MeVo.instance.diamond.ToString();
			_labLingshi_bd.text = MeVo.instance.bindingDiamond.ToString();
		}
		
		
		private void GoldBoxBtnClick (GameObject go)
		{
			// Panel 389 opens only when Fortunecatview is not open and the open-state check for
			// 389 passes.
			if(!Singleton<Fortunecatview>.Instance.IsOpened && OpenLevelLimitManager.CheckOpenState(389))
				Singleton<CommonMode>.Instance.OpenPanel(389);
		}
		
		public void AddLsbdBtnClick (GameObject go)
		{			
			// Outside a material copy, gold copy 2 or the copy main view, every view is closed and
			// MainView is reactivated if its object exists but is inactive. Inside those, the mall
			// simply opens over the current views.
			if (!MapParser.Instance.isMaterialCopy && !MapParser.Instance.IsGoldCopy2 && !Singleton<CopyMainView>.Instance.IsOpened) {
				ViewManager.CloseAllView (false);
				if (Singleton<MainView>.Instance.gameObject != null &&
					!Singleton<MainView>.Instance.gameObject.activeSelf) {
					Singleton<MainView>.Instance.OpenView ();
				}
			}
				
			Singleton<MallMainView>.Instance.OpenView (MallMainView.OpenType.onlyPay);
		}
	}
}
