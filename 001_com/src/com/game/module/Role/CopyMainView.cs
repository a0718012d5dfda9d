/*
 * Hosts a tabbed hub of dungeon sub-views. Init shows the tabs whose open-state checks pass and
 * records their keys in ShunXu. It binds each sub-view singleton to a child object and hides it.
 * OpenNavView and OpenPointView store a target id and subtype before opening. HandleAfterOpenView
 * then selects a tab, and that tab's onStateChange callback opens the matching sub-view and sets
 * the title. Events from four mode singletons refresh the tab badges through UpdateHHHD, and
 * closing the hub closes every sub-view.
 */
using System.Collections.Generic;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Main;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
	public class CopyMainView : BaseView<CopyMainView>
	{
		public override string url
		{
			get
			{
				return "UI/CopyMain/CopyMainView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}

		public override int panelID
		{
			get
			{
				return 343;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public UIToggle ckb_materials;

		public UIToggle ckb_exp;

		public UIToggle ckb_gold;

		public UIToggle ckb_FiveRefine;

		public UIToggle ckb_TeamCopy;

		public UIToggle curTab;

		public Button btn_close;

		private int currentId;

		private UILabel txtTitle;

		private UIToggle lastTab;

		private UIToggle currentTab;

		/// <summary>
		/// Maps tab keys 1 to 5 to their toggles, hidden ones included, so TabViewHelp can look up
		/// the default tab by key.
		/// </summary>
		private Dictionary<byte, UIToggle> Buttons;

		/// <summary>
		/// Holds the keys of tabs that passed their open-state check in Init, in the order
		/// materials (1), exp (2), team copy (5); the first entry is the default tab.
		/// </summary>
		private List<byte> ShunXu;

		private int CopySubtype;

		private GameObject hhhd_materials;

		private GameObject hhhd_god;

		private GameObject hhhd_exp;

		private GameObject hhhd_team;

		private GameObject hhhd_FiveRefine;

		protected override void Init()
		{
			// Only the close button sets isClearCached to true; Init sets it back to false.
			isClearCached = false;
			// The materials badge is the "tips" child, while the other four badges are "hhhd"
			// children.
			hhhd_materials = FindChild("left/ckb_materials/tips");
			hhhd_exp = FindChild("left/ckb_exp/hhhd");
			hhhd_god = FindChild("left/ckb_gold/hhhd");
			hhhd_team = FindChild("left/ckb_TeamCopy/hhhd");
			hhhd_FiveRefine = FindChild("left/ckb_FiveRefine/hhhd");
			ShunXu = new List<byte>();
			this.FindInChild<Button>("btn_close").onClick = delegate
			{
				isClearCached = true;
				CloseView();
			};
			txtTitle = FindInChild<UILabel>("bg/title_bg/title");
			ckb_materials = FindInChild<UIToggle>("left/ckb_materials");

			// A tab is shown and queued in ShunXu only when its open-state check passes; the gold
			// and five-refine tabs are hidden unconditionally and never queued.
			if(OpenLevelLimitManager.CheckOpenState(280))
			{
				ckb_materials.gameObject.SetActive(true);
				ShunXu.Add(1);
			}
			else
			{
				ckb_materials.gameObject.SetActive(false);
			}

			ckb_exp = FindInChild<UIToggle>("left/ckb_exp");
			if(OpenLevelLimitManager.CheckOpenState(136))
			{
				ckb_exp.gameObject.SetActive(true);
				ShunXu.Add(2);
			}
			else
			{
				ckb_exp.gameObject.SetActive(false);
			}

			ckb_gold = FindInChild<UIToggle>("left/ckb_gold");
			ckb_gold.gameObject.SetActive(false);
			ckb_FiveRefine = FindInChild<UIToggle>("left/ckb_FiveRefine");
			ckb_FiveRefine.gameObject.SetActive(false);
			ckb_TeamCopy = FindInChild<UIToggle>("left/ckb_TeamCopy");
			if(OpenLevelLimitManager.CheckOpenState(62))
			{
				ckb_TeamCopy.gameObject.SetActive(true);
				ShunXu.Add(5);
			}
			else
			{
				ckb_TeamCopy.gameObject.SetActive(false);
			}
			ckb_materials.onStateChange = onMaterials;
			ckb_exp.onStateChange = onExp;
			ckb_gold.onStateChange = onGold;
			ckb_FiveRefine.onStateChange = onFiveRefine;
			ckb_TeamCopy.onStateChange = onTeamCopy;
			Buttons = new Dictionary<byte, UIToggle>();
			Buttons[1] = ckb_materials;
			Buttons[2] = ckb_exp;
			Buttons[3] = ckb_gold;
			Buttons[4] = ckb_FiveRefine;
			Buttons[5] = ckb_TeamCopy;
			// Binds each sub-view singleton to a child of this view and hides it; the tab
			// callbacks show them later.
			Singleton<CopyPointView>.Instance.gameObject = FindChild("CopyView/CopyPointView");
			Singleton<FastFightView>.Instance.gameObject = FindChild("CopyView/FastFightView");
			Singleton<StarRewardView>.Instance.gameObject = FindChild("CopyView/StarRewardView");
			Singleton<DailyDungeonEnterView>.Instance.gameObject = FindChild("DailyDungeonEnterExpView");
			Singleton<DailyDungeonEnterGoldView>.Instance.gameObject = FindChild("DailyDungeonEnterGoldView");
			Singleton<FiveRefineView>.Instance.gameObject = FindChild("FiveRefineView");
			Singleton<TeamCopyView>.Instance.gameObject = FindChild("TeamCopyView");
			Singleton<CopyPointView>.Instance.gameObject.SetActive(false);
			Singleton<FastFightView>.Instance.gameObject.SetActive(false);
			Singleton<StarRewardView>.Instance.gameObject.SetActive(false);
			Singleton<DailyDungeonEnterView>.Instance.gameObject.SetActive(false);
			Singleton<DailyDungeonEnterGoldView>.Instance.gameObject.SetActive(false);
			Singleton<FiveRefineView>.Instance.gameObject.SetActive(false);
			Singleton<TeamCopyView>.Instance.gameObject.SetActive(false);
		}

		/// <summary>
		/// TabViewHelp later reads currentId. The subtype passes through a byte cast before it is
		/// stored, and onMaterials casts CopySubtype back to CopyPointType.
		/// </summary>
		public void OpenNavView(int type = 0, CopyType subtype = CopyType.Common)
		{
			currentId = type;
			CopySubtype = (byte)subtype;
			base.OpenView();
		}

		public void OpenPointView(int type = 0, CopyPointType subtype = CopyPointType.Mount)
		{
			currentId = type;
			CopySubtype = (int)subtype;
			base.OpenView();
		}

		/// <summary>
		/// Recomputes all five tab badges from the mode flags; every data event handler below ends
		/// here.
		/// </summary>
		public void UpdateHHHD()
		{
			hhhd_god.SetActive(Singleton<DailyDungeonMode>.Instance.ShowRemainGoldTips);
			hhhd_exp.SetActive(Singleton<DailyDungeonMode>.Instance.ShowRemainExpTips);
			hhhd_team.SetActive(Singleton<TeamCopyMode>.Instance.ShowTeamCopyTips);
			hhhd_FiveRefine.SetActive(Singleton<FiveRefineMode>.Instance.ShowFiveRefineTips);
			hhhd_materials.SetActive(Singleton<CopyPointMode>.Instance.ShowMaterialHHHd);
		}

		protected override void HandleAfterOpenView()
		{
			// Tab selection runs through a zero-delay timer rather than inline, and selecting a
			// tab fires its onStateChange callback, which opens the matching sub-view.
			vp_Timer.In(0f, TabViewHelp);
			UpdateHHHD();
		}

		/// <summary>
		/// Closes all seven sub-views bound in Init, whichever tab was selected.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<FastFightView>.Instance.CloseView();
			Singleton<StarRewardView>.Instance.CloseView();
			Singleton<CopyPointView>.Instance.CloseView();
			Singleton<DailyDungeonEnterView>.Instance.CloseView();
			Singleton<DailyDungeonEnterGoldView>.Instance.CloseView();
			Singleton<FiveRefineView>.Instance.CloseView();
			Singleton<TeamCopyView>.Instance.CloseView();
		}

		/// <summary>
		/// Matches currentId against the same ids used in the open-state checks. A value of 0 falls
		/// back to ShunXu[0]; for example, with all checks passing ShunXu is [1, 2, 5] and the
		/// materials tab is chosen. Any other id, or 0 with an empty ShunXu, selects nothing.
		/// </summary>
		private void TabViewHelp()
		{
			if (currentId == 280)
			{
				currentTab = ckb_materials;
				ckb_materials.value = true;
			}
			else if (currentId == 136)
			{
				currentTab = ckb_exp;
				ckb_exp.value = true;
			}
			else if (currentId == 137)
			{
				currentTab = ckb_gold;
				ckb_gold.value = true;
			}
			else if (currentId == 53)
			{
				currentTab = ckb_FiveRefine;
				ckb_FiveRefine.value = true;
			}
			else if (currentId == 62)
			{
				currentTab = ckb_TeamCopy;
				ckb_TeamCopy.value = true;
			}
			else if (currentId == 0 && ShunXu.Count > 0)
			{
				currentTab = Buttons[ShunXu[0]];
				currentTab.value = true;
			}
		}

		private void onMaterials(bool state)
		{
			// The callbacks read UIToggle.current.value rather than state. Deselecting only hides
			// CopyPointView, so its IsOpened stays true and reselecting reactivates it instead of
			// calling OpenTheView again.
			if (!UIToggle.current.value)
			{
				Singleton<FastFightView>.Instance.CloseView();
				Singleton<StarRewardView>.Instance.CloseView();
				Singleton<CopyPointView>.Instance.gameObject.SetActive(false);
				return;
			}

			if(OpenLevelLimitManager.CheckOpenState(280, true))
			{
				curTab = UIToggle.current;
				if(Singleton<CopyPointView>.Instance.IsOpened)
				{
					Singleton<CopyPointView>.Instance.gameObject.SetActive(true);
				}
				else
				{
					Singleton<CopyPointView>.Instance.OpenTheView((CopyPointType)CopySubtype);
				}

				txtTitle.text = LanguageManager.GetWord("CopyMainView_100");
			}
			else
			{
				// When the check fails, the previously selected tab in curTab is selected again.
				// If no tab was selected yet, nothing changes.
				if(curTab)
				{
					curTab.value = true;
				}
			}
		}

		private void onExp(bool state)
		{
			// Unlike the materials and team copy tabs, this sub-view is closed on deselect and
			// reopened with Open(136u) on each selection.
			if (!UIToggle.current.value)
			{
				Singleton<DailyDungeonEnterView>.Instance.CloseView();
				return;
			}

			if(OpenLevelLimitManager.CheckOpenState(136, true))
			{
				curTab = UIToggle.current;
				Singleton<DailyDungeonEnterView>.Instance.Open(136u);
				txtTitle.text = LanguageManager.GetWord("CopyMainView_200");
			}
			else
			{
				if(curTab)
				{
					curTab.value = true;
				}
			}
		}

		private void onGold(bool state)
		{
			if (!UIToggle.current.value)
			{
				Singleton<DailyDungeonEnterGoldView>.Instance.CloseView();
				return;
			}

			if(OpenLevelLimitManager.CheckOpenState(137, true))
			{
				curTab = UIToggle.current;
				Singleton<DailyDungeonEnterGoldView>.Instance.Open(137u);
				txtTitle.text = LanguageManager.GetWord("CopyMainView_300");
			}
			else
			{
				if(curTab)
				{
					curTab.value = true;
				}
			}
		}

		private void onFiveRefine(bool state)
		{
			if (!UIToggle.current.value)
			{
				Singleton<FiveRefineView>.Instance.CloseView();
				return;
			}

			if(OpenLevelLimitManager.CheckOpenState(53, true))
			{
				curTab = UIToggle.current;
				Singleton<FiveRefineView>.Instance.OpenView();
				txtTitle.text = LanguageManager.GetWord("CopyMainView_400");
			}
			else
			{
				if(curTab)
				{
					curTab.value = true;
				}
			}
		}

		private void onTeamCopy(bool state)
		{
			// Only hides the team copy view, so a later selection reactivates it through the
			// IsOpened branch instead of calling OpenView.
			if (!UIToggle.current.value)
			{
				Singleton<TeamCopyView>.Instance.gameObject.SetActive(false);
				return;
			}

			if(OpenLevelLimitManager.CheckOpenState(62, true))
			{
				curTab = UIToggle.current;
				if(Singleton<TeamCopyView>.Instance.IsOpened)
				{
					Singleton<TeamCopyView>.Instance.gameObject.SetActive(true);
				}
				else
				{
					Singleton<TeamCopyView>.Instance.OpenView();
				}

				txtTitle.text = LanguageManager.GetWord("CopyMainView_500");
			}
			else
			{
				if(curTab)
				{
					curTab.value = true;
				}
			}
		}

		/// <summary>
		/// Subscribes to the four modes' events. CancelUpdateHandler removes exactly these four
		/// handlers, so the two lists must stay matched.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
			Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
			Singleton<CopyPointMode>.Instance.dataUpdated += UpdateCopyPointInfo;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
			Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
			Singleton<CopyPointMode>.Instance.dataUpdated -= UpdateCopyPointInfo;
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Only code 2 from DailyDungeonMode refreshes the badges; other codes and senders are
			// ignored.
			if (sender == Singleton<DailyDungeonMode>.Instance && code == 2)
			{
				UpdateHHHD();
			}
		}

		private void UpdateTeamCopyView(object sender, int code)
		{
			if (code != 1)
			{
				return;
			}
			UpdateHHHD();
		}

		private void UpdateInfoHandler(object sender, int code)
		{
			// Energy updates and refine-info updates both lead to the same badge refresh.
			if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
			{
				UpdateHHHD();
			}
			else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
			{
				UpdateHHHD();
			}
		}

		private void UpdateCopyPointInfo(object sender, int code)
		{
			// Requires both the CopyPointMode sender and its UPDATE_COPYS_INFO code before
			// refreshing.
			if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
			{
				UpdateHHHD();
			}
		}
	}
}
