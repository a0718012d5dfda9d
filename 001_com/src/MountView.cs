/*
 * Hosts three mount sub-views (single list, double, advance) behind three toggles, and stays
 * hidden behind a waiting view until both mount data replies have arrived. OpenView stores the
 * requested tab and subtype before the base open runs. Init binds the toggles and attaches each
 * sub-view singleton to a child object of this panel. HandleAfterOpenView clears the reply flags,
 * requests mount info, hides the panel and selects a tab from MainType; SetVisible reveals it only
 * when both flags are set again. The tip markers on the single and advance toggles are refreshed
 * from MountMode, MountAdvanceMode and GoodsMode update events.
 */
using Assets.Scripts.com.game.module.Love;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Mount;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;
using XLua;

[Hotfix]
public class MountView : BaseView<MountView>
{
	private UIToggle tgSingle;
	private UIToggle tgDouble;
	private UIToggle tgAdvance;
	private GameObject tgSigleHHHD;
	private GameObject tgAdvanceHHHD;

	/// <summary>
	/// Last tab accepted by OnStateChange; if the advance tab is refused, the selection is put back
	/// on this tab.
	/// </summary>
	public UIToggle curTab;

	private bool IsInit;
	/// <summary>
	/// MainType chooses the tab after opening: 1 selects advance, 2 selects single, any other value
	/// selects double. SubType is passed once to the single list's initOpenTips.
	/// </summary>
	private int MainType = 1, SubType = 1;
	public bool isPointShow;

	public override string url
	{
		get
		{
			return "UI/Mount/MountView.assetbundle";
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}

	public override bool IsShowMoney
	{
		get
		{
			return true;
		}
	}

	public override bool isDestroy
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
			return 125;
		}
	}

	protected override void Init()
	{
		FindInChild<Button>("btn_close").onClick = delegate
		{
			CloseView();
		};
		tgSingle = FindInChild<UIToggle>("function/menu_d");
		tgSingle.onStateChange = OnStateChange;
		tgDouble = FindInChild<UIToggle>("function/menu_s");
		tgDouble.onStateChange = OnStateChange;
		tgAdvance = FindInChild<UIToggle>("function/menu_h");
		tgAdvance.onStateChange = OnStateChange;
		tgSigleHHHD = tgSingle.gameObject.FindChild("tips");
		tgAdvanceHHHD = tgAdvance.gameObject.FindChild("tips");
		tgSigleHHHD.SetActive(false);
		tgAdvanceHHHD.SetActive(false);
		if (MountAdvanceMode.Instance.WingAdvancedIdList.Count > 0) { tgAdvance.value = true; }
		else { tgSingle.value = true; }
		DoubleMountView.Instance.gameObject = FindChild("double");
		DoubleMountView.Instance.OpenView();
		MountSingleListView.Instance.gameObject = FindChild("single");
		MountSingleListView.Instance.OpenView();
		MountAdvanceView.Instance.gameObject = FindChild("Advance");
		MountAdvanceView.Instance.CloseView();
        tgAdvance.value = true;
    }

	protected override void HandleAfterOpenView()
	{
		// Both flags are reset so SetVisible waits for fresh replies to the two GetMountInfo
		// requests that follow; meanwhile the panel is hidden and the waiting view is shown.
		MountMode.Instance.DoubleMountDataReps = MountMode.Instance.SingleMountDataReps = false;
		MountControl.Instance.GetMountInfo();
		LoveControl.Instance.GetMountInfo();
		WaitingView.Instance.OpenView();
		this.gameObject.SetActive(false);
		DoubleMountView.Instance.gameObject.SetActive(false);
		MountSingleListView.Instance.gameObject.SetActive(true);
		MountAdvanceView.Instance.gameObject.SetActive(false);
		// For example, OpenView(2) leaves MainType at 2, so tgSingle is turned on and
		// OnStateChange shows the single list.
		if (MainType == 1)
		{
			tgAdvance.value = true;
		}
		else if (MainType == 2)
		{
			tgSingle.value = true;
		}
		else
		{
			tgDouble.value = true;
		}
	}

	public void SetVisible()
	{
		// If either flag is still false, nothing happens and the panel stays hidden with the
		// waiting view open.
		if (MountMode.Instance.DoubleMountDataReps && MountMode.Instance.SingleMountDataReps)
		{
			this.gameObject.SetActive(true);
			WaitingView.Instance.CloseView();
		}
	}

	private void subtype()
	{
		MountSingleListView.Instance.initOpenTips(SubType);
	}
    
    /// <summary>
    /// All three toggles share this handler; only the toggle being turned on acts, and
    /// UIToggle.current identifies which one it is.
    /// </summary>
    private void OnStateChange(bool state)
	{
		if (state)
		{
			if (UIToggle.current == tgSingle)
			{
                curTab = UIToggle.current;
                DoubleMountView.Instance.gameObject.SetActive(false);
				MountSingleListView.Instance.gameObject.SetActive(true);
				// IsInit limits the delayed subtype call to the first time the single tab is
				// shown, 0.2 seconds later, for the life of this instance.
				if (!IsInit)
				{
					vp_Timer.In(0.2f, subtype);
					IsInit = true;
				}
				MountAdvanceView.Instance.CloseView();
			}
			else if (UIToggle.current == tgAdvance)
			{
				// The advance tab is accepted only when WingAdvancedIdList has entries. Otherwise
				// a message is shown and the previous tab is turned back on; if no tab has been
				// accepted yet, curTab is null and nothing is restored.
				if (MountAdvanceMode.Instance.WingAdvancedIdList.Count > 0)
				{
                    curTab = UIToggle.current;
                    DoubleMountView.Instance.gameObject.SetActive(false);
					MountSingleListView.Instance.gameObject.SetActive(false);
					// When leaving the single list, its selection-change callback is invoked if
					// one is set.
					if (MountSingleListView.Instance.m_OnSelectChange != null) { MountSingleListView.Instance.m_OnSelectChange(); }
					MountAdvanceView.Instance.OpenView(MountAdvanceView.MountViewType.Advanced);
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("MountView_100"), MessageManager.ShowType.NORMAL);
					if (curTab) { curTab.value = true;}
				}
			}
			else
			{
				if (MountSingleListView.Instance.m_OnSelectChange != null) { MountSingleListView.Instance.m_OnSelectChange(); }
                curTab = UIToggle.current;
                DoubleMountView.Instance.gameObject.SetActive(true);
				MountSingleListView.Instance.gameObject.SetActive(false);
				MountAdvanceView.Instance.CloseView();
			}
		}
	}

	/// <summary>
	/// All three sub-views are closed, and the advance view is also cleared, before the base close
	/// runs.
	/// </summary>
	public override void CloseView()
	{
		isPointShow = false;
		MountSingleListView.Instance.CloseView();
		DoubleMountView.Instance.CloseView();
		MountAdvanceView.Instance.CloseView();
		MountAdvanceView.Instance.Clear();
		base.CloseView();
	}

	public override void Clear()
	{
		MountSingleListView.Instance.Clear();
		base.Clear();
	}

	/// <summary>
	/// The double tab has no marker; each marker simply mirrors its mode's ShowTips flag.
	/// </summary>
	public void UpdateTips()
	{
		tgSigleHHHD.SetActive(MountMode.Instance.ShowTips);
		tgAdvanceHHHD.SetActive(MountAdvanceMode.Instance.ShowTips);
	}

	public override void RegisterUpdateHandler()
	{
		// These three subscriptions must match the removals in CancelUpdateHandler, or handlers
		// stay attached after the view closes.
		GoodsMode.Instance.dataUpdated += UpdatedData;
		MountMode.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
		MountAdvanceMode.Instance.dataUpdated += DataUpdatedAdvance;
	}

	public override void CancelUpdateHandler()
	{
		GoodsMode.Instance.dataUpdated -= UpdatedData;
		MountMode.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
		MountAdvanceMode.Instance.dataUpdated -= DataUpdatedAdvance;
	}

	private void DataUpdatedAdvance(object sender, int code)
	{
		if (code == MountAdvanceMode.Instance.UPDATE_CODE_12)
		{
			this.UpdateTips();
		}
	}

	private void UpdatedData(object sender, int code)
	{
		if (code == GoodsMode.Instance.UPDATE_GOODS)
		{
			// A goods change recomputes MountMode's tips before they are shown.
			MountMode.Instance.CheckMountTips();
			this.UpdateTips();
		}
	}

	private void UpdatedDataWithParam(object sender, int code, object param)
	{
		if (sender == MountMode.Instance)
		{
			// Only codes 1 and 3, and only when raised by MountMode itself, refresh the tips.
			if (code == 1 || code == 3)
			{
				this.UpdateTips();
			}
		}
	}

	public void OpenView(int MainType = 1, int SubType = 1, bool isPointShow = false)
	{
		// The parameters shadow the fields, so this is needed. They are stored before
		// base.OpenView so that HandleAfterOpenView reads the new values.
		this.MainType = MainType;
		this.SubType = SubType;
		this.isPointShow = isPointShow;
		base.OpenView();
	}
}
