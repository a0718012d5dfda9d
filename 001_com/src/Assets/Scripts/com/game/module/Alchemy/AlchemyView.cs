/*
 * Hosts one window whose tabs switch between sub-panels for strengthen, gem, polish, reborn,
 * refine and soul, each a singleton view that Init binds to a child of this window. Turning a tab
 * on runs its handler, which checks an open-level gate, records the tab and navigation ID, opens
 * the sub-view and, except for reborn, the shared SimpleEquipList, then sets the title. Turning a
 * tab off closes its sub-view. currentClickNavID is shared state: the handlers or
 * OpenStrengthenView set it, and HandleAfterOpenView reads it to switch on the matching tab one
 * frame later. Red-dot markers are set on open and refreshed once per second in Update.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game;
using com.game.module.test;
using com.game.module.Alchemy.Gem;
using game.module.Alchemy.Reborn;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
	internal class AlchemyView : BaseView<AlchemyView>
	{
		/// <summary>
		/// Stored in currentClickNavID; HandleAfterOpenView maps each value to its toggle, and the
		/// values skip 2.
		/// </summary>
		public enum NAVIGATION_TYPE
		{
			NAV_ALCHEMY = 1,
			NAV_Gem = 3,
			NAV_POLISH = 4,
			NAV_REBORN = 5,
			NAV_REFINE = 6,
			NAV_SOUL = 7
		}

		private UILabel txtTitle;

		public Button btnClose;

		private UIToggle chkEquipment;

		public UIToggle chkGem;

		public UIToggle chkPolish;

		public UIToggle chkReborn;

		public UIToggle chkRefine;

		public UIToggle chkSoul;

		private UIGrid functionGrid;

		/// <summary>
		/// The last tab whose gate check passed; a handler whose gate fails switches this tab back
		/// on so the selection returns to it.
		/// </summary>
		private UIToggle curTab;

		private GameObject hhhd_gem;

		private GameObject hhhd_qianghua;

		private GameObject hhhd_reborn;

		private GameObject hhhd_refine;

		private GameObject hhhd_polish;

		private GameObject hhhd_soul;

		/// <summary>
		/// Defaults to NAV_ALCHEMY, so opening the window without choosing a tab selects the
		/// equipment tab.
		/// </summary>
		public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;

		private int currentGoldConsume;

		/// <summary>
		/// Update compares Time.time against this to refresh markers at most once per second.
		/// </summary>
		private float nextShowTipsTime;

		public override string url
		{
			get
			{
				return "UI/Alchemy/Alchemy.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Calls Clear on the sub-view singletons that Init binds to this window's children; Init
		/// binds them anew each time it runs.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			Singleton<EquipmentUpAlert>.Instance.Clear();
			Singleton<PolishView>.Instance.Clear();
			Singleton<GemView>.Instance.Clear();
			Singleton<RebornView>.Instance.Clear();
			Singleton<RefineView>.Instance.Clear();
			Singleton<StrengthenView>.Instance.Clear();
		}

		public override void CloseView()
		{
			// The alert is closed before the base close runs.
			Singleton<EquipmentUpAlert>.Instance.CloseView();
			base.CloseView();
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 2;
			}
		}

		protected override void Init()
		{
			this.txtTitle = this.FindInChild<UILabel>("bg/title_bg/title");

			this.btnClose = this.FindInChild<Button>("btn_close");
			btnClose.onClick = delegate(GameObject go)
			{
				CloseView();
			};

			this.functionGrid = this.FindInChild<UIGrid>("function");

			this.chkEquipment = this.FindInChild<UIToggle>("function/chb_menu_zhuangbei");
			this.chkGem = this.FindInChild<UIToggle>("function/chb_menu_Fuwen");
			this.chkPolish = this.FindInChild<UIToggle>("function/chb_menu_xilian");
			this.chkReborn = this.FindInChild<UIToggle>("function/chb_menu_reborn");
			this.chkRefine = this.FindInChild<UIToggle>("function/chb_menu_refine");
			this.chkSoul = this.FindInChild<UIToggle>("function/ckb_soul");

            // With IS_BANSHU set, the polish, reborn and refine tabs are hidden before the grid
            // repositions, so the remaining tabs close the gaps.
            if (GameConfig.IS_BANSHU)
                chkPolish.SetActive(false);

            if (GameConfig.IS_BANSHU)
                chkReborn.SetActive(false);

            if (GameConfig.IS_BANSHU)
                chkRefine.SetActive(false);

            this.functionGrid.Reposition();

			// Each toggle has a child named "hhhd" used as its marker; all of them start hidden
			// until HandleAfterOpenView or Update sets them.
			this.hhhd_qianghua = NGUITools.FindChild(this.chkEquipment.gameObject, "hhhd");
			this.hhhd_gem = NGUITools.FindChild(this.chkGem.gameObject, "hhhd");
			this.hhhd_reborn = NGUITools.FindChild(this.chkReborn.gameObject, "hhhd");
			this.hhhd_refine = NGUITools.FindChild(this.chkRefine.gameObject, "hhhd");
			this.hhhd_polish = NGUITools.FindChild(this.chkPolish.gameObject, "hhhd");
			this.hhhd_soul = NGUITools.FindChild(this.chkSoul.gameObject, "hhhd");

			this.hhhd_polish.SetActive(false);
			this.hhhd_qianghua.SetActive(false);
			this.hhhd_gem.SetActive(false);
			this.hhhd_reborn.SetActive(false);
			this.hhhd_refine.SetActive(false);
			this.hhhd_soul.SetActive(false);

			// Each sub-view singleton gets its gameObject pointed at a child of this window and
			// starts inactive; the tab handlers open it later.
			Singleton<Com.Game.Module.Soul.SoulView>.Instance.gameObject = this.FindChild("Soul");
			Singleton<Com.Game.Module.Soul.SoulView>.Instance.gameObject.SetActive(false);
			Singleton<StrengthenView>.Instance.gameObject = base.FindChild("EquipmentIntensify");
			Singleton<StrengthenView>.Instance.gameObject.SetActive(false);
			Singleton<PolishView>.Instance.gameObject = base.FindChild("Polish");
			Singleton<PolishView>.Instance.gameObject.SetActive(false);
			Singleton<GemView>.Instance.gameObject = base.FindChild("GemView");
			Singleton<GemView>.Instance.gameObject.SetActive(false);
			Singleton<RebornView>.Instance.gameObject = base.FindChild("Reborn");
			Singleton<RebornView>.Instance.gameObject.SetActive(false);
			Singleton<RefineView>.Instance.gameObject = base.FindChild("Refine");
			Singleton<RefineView>.Instance.gameObject.SetActive(false);
			// The handlers are wired only after the sub-views are bound, so any state change can
			// reach a bound sub-view.
			this.chkEquipment.onStateChange = onEquipmentStateChange;
			this.chkGem.onStateChange = onRuneStateChange;
			this.chkPolish.onStateChange = onPolishStateChange;
			this.chkReborn.onStateChange = onRebornStateChange;
			this.chkRefine.onStateChange = onRefineStateChange;
			this.chkSoul.onStateChange = onSoulStateChange;
		}

		/// <summary>
		/// Turning the tab on checks gate 2 before it opens the strengthen sub-view and the
		/// equipment list; turning it off closes only the sub-view.
		/// </summary>
		private void onEquipmentStateChange(bool state)
		{
			if (state)
			{
				if (OpenLevelLimitManager.CheckOpenState(2, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
					Singleton<StrengthenView>.Instance.OpenView();
					this.openSimpleEquipList(Singleton<StrengthenView>.Instance.gameObject, SimpleEquipParentType.Strength);
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_100");
				}
				else
				{
					// The gate failed, so the previously accepted tab is switched back on and
					// curTab is left unchanged.
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<StrengthenView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Stores pos in SimpleEquipList.preSelectPos and sets the strengthen navigation ID before
		/// opening, so HandleAfterOpenView selects the strengthen tab.
		/// </summary>
		public void OpenStrengthenView(int pos)
		{
			Singleton<SimpleEquipList>.Instance.preSelectPos = pos;
			this.currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
			base.OpenView();
		}

		/// <summary>
		/// Follows the same pattern as the equipment handler, using gate 52 and the gem sub-view.
		/// </summary>
		private void onRuneStateChange(bool state)
		{
			if (state)
			{
				if (OpenLevelLimitManager.CheckOpenState(52, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_Gem;
					Singleton<GemView>.Instance.OpenView();
					this.openSimpleEquipList(Singleton<GemView>.Instance.gameObject, SimpleEquipParentType.Gem);
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_200");
				}
				else
				{
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<GemView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Follows the same pattern, using gate 54 and the polish sub-view.
		/// </summary>
		private void onPolishStateChange(bool state)
		{
			if (state)
			{
				if (OpenLevelLimitManager.CheckOpenState(54, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_POLISH;
					Singleton<PolishView>.Instance.OpenView();
					this.openSimpleEquipList(Singleton<PolishView>.Instance.gameObject, SimpleEquipParentType.Polish);
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_300");
				}
				else
				{
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<PolishView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Follows the same pattern with gate 126, but does not open the SimpleEquipList.
		/// </summary>
		private void onRebornStateChange(bool state)
		{
			if (state)
			{
				if (OpenLevelLimitManager.CheckOpenState(126, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
					Singleton<RebornView>.Instance.OpenView();
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_2100");
				}
				else
				{
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<RebornView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Follows the same pattern with gate 124; here the fallback to curTab runs only when a tab
		/// was accepted before.
		/// </summary>
		private void onRefineStateChange(bool state)
		{
			if (state)
			{
				if (OpenLevelLimitManager.CheckOpenState(124, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_REFINE;
					Singleton<RefineView>.Instance.OpenView();
					this.openSimpleEquipList(Singleton<RefineView>.Instance.gameObject, SimpleEquipParentType.Refine);
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_2400");
				}
				else if (this.curTab != null)
				{
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<RefineView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Uses gate 177 and opens the equipment list before the soul sub-view, the reverse of the
		/// other handlers.
		/// </summary>
		private void onSoulStateChange(bool state)
		{
			if (state)
			{
                if (OpenLevelLimitManager.CheckOpenState(177, true))
				{
					this.curTab = UIToggle.current;
					this.currentClickNavID = NAVIGATION_TYPE.NAV_SOUL;
					this.openSimpleEquipList(Singleton<Com.Game.Module.Soul.SoulView>.Instance.gameObject, SimpleEquipParentType.Soul);
					Singleton<Com.Game.Module.Soul.SoulView>.Instance.OpenView();
					this.txtTitle.text = LanguageManager.GetWord("AlchemyView_2500");
				}
				else
				{
					this.curTab.value = true;
				}
			}
			else
			{
				Singleton<Com.Game.Module.Soul.SoulView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Waits one frame, then marks the toggle as starting active and sets its value, which runs
		/// that tab's state-change handler.
		/// </summary>
		private IEnumerator delayToChangeToggle(UIToggle toggle)
		{
			yield return 0;
			toggle.startsActive = true;
            toggle.value = true;
		}

		/// <summary>
		/// Closes the shared equipment list and every sub-view before the window itself closes.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<SimpleEquipList>.Instance.CloseView();
			Singleton<StrengthenView>.Instance.CloseView();
			Singleton<PolishView>.Instance.CloseView();
			Singleton<GemView>.Instance.CloseView();
			Singleton<RebornView>.Instance.CloseView();
			Singleton<RefineView>.Instance.CloseView();
			Singleton<Com.Game.Module.Soul.SoulView>.Instance.CloseView();
		}

		/// <summary>
		/// Attaches the shared list to the sub-view's UIPanel at the fixed local offset (269, -24);
		/// every caller here passes an explicit type rather than the Alchemy default.
		/// </summary>
		private void openSimpleEquipList(GameObject go, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
		{
			Singleton<SimpleEquipList>.Instance.OpenView(go.GetComponent<UIPanel>(), new Vector3(269f, -24f), type);
		}

		protected override void HandleAfterOpenView()
		{
			// Each coroutine runs on chkEquipment's component whichever toggle it targets, so
			// chkEquipment must stay active for the delayed selection to happen.
			switch (this.currentClickNavID)
			{
			case NAVIGATION_TYPE.NAV_ALCHEMY:
				chkEquipment.StartCoroutine(delayToChangeToggle(this.chkEquipment));
				break;
			case NAVIGATION_TYPE.NAV_Gem:
                chkEquipment.StartCoroutine(delayToChangeToggle(this.chkGem));
				break;
			case NAVIGATION_TYPE.NAV_POLISH:
                chkEquipment.StartCoroutine(delayToChangeToggle(this.chkPolish));
				break;
			case NAVIGATION_TYPE.NAV_REBORN:
                chkEquipment.StartCoroutine(delayToChangeToggle(this.chkReborn));
				break;
			case NAVIGATION_TYPE.NAV_REFINE:
                chkEquipment.StartCoroutine(delayToChangeToggle(this.chkRefine));
				break;
			case NAVIGATION_TYPE.NAV_SOUL:
                chkEquipment.StartCoroutine(delayToChangeToggle(this.chkSoul));
				break;
			}
			// Marker states are read from the mode singletons; refine passes false here and true
			// in Update.
			this.hhhd_gem.SetActive(Singleton<RuneMode>.Instance.ShowTips);
			this.hhhd_reborn.SetActive(Singleton<RebornMode>.Instance.ShowTips);
			this.hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip(false));
			this.hhhd_soul.SetActive(Singleton<Com.Game.Module.Soul.SoulMode>.Instance.ShowSoulTips);
			// Forces the window's local y to -10 while x and z stay as they were.
			Vector3 localPosition = this.gameObject.transform.localPosition;
			localPosition.y = -10f;
			this.gameObject.transform.localPosition = localPosition;
		}

		public override void Update()
		{
			if (Time.time > this.nextShowTipsTime)
			{
				this.nextShowTipsTime = Time.time + 1f;
				// The strengthen marker is updated only while gate 2 is open, and this check
				// passes false where the tab handlers pass true.
				if (OpenLevelLimitManager.CheckOpenState(2, false))
				{
					this.hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.StrenShowTip);
				}
				this.hhhd_gem.SetActive(Singleton<RuneMode>.Instance.ShowTips);
				this.hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip(true));
				this.hhhd_polish.SetActive(Singleton<PolishMode>.Instance.ShowTips);
				this.hhhd_soul.SetActive(Singleton<Com.Game.Module.Soul.SoulMode>.Instance.ShowSoulTips);
			}
		}
	}
}
