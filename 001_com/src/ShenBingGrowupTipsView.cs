/*
 * Shows a growth-item tip for the ShenBing feature: a slider of grow used against its cap, and for
 * each attribute its base value, the bonus so far and the gain per use. OpenView reads the goods
 * id and cap, counts that goods in the bag and loads two item configs before opening;
 * HandleAfterOpenView then draws from ShenBingMode.ShenBinginfo if ShenBingMode.grow is null, or
 * else calls Update, which draws from that grow message. OnUseClick asks ShenBingControl for
 * request4 while goods remain and the cap is not reached. Each member defers to its static XLua
 * bridge when one is set.
 */
using System.Reflection;
using UnityEngine;
using com.game.module.Role;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.consts;
using com.game.Public.Confirm;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ShenBingGrowupTipsView : global::com.game.module.test.BaseView<global::ShenBingGrowupTipsView>
{
    public ShenBingGrowupTipsView()
    {
		XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
		}
    }

    public override bool isDestroy
    {
        get
        {
			XLua.DelegateBridge bridge = __Hotfix0_get_isDestroy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp34(this);
			}
			return true;
		}
	}
	
	private Button btn_close = null;
    
	private Button btn_use = null;
    
	/// <summary>
	/// Bag count of goodsId, refreshed in OpenView and Update; when it is 0 or less, OnUseClick
	/// sends nothing and opens the get-item guide instead.
	/// </summary>
	private int goodsnum = default(int);
    
	private com.game.data.SysItemVo goodsitem = null;
    
	private UILabel name = null;
    
	private UILabel slidernum = null;
    
	private UISprite touxiang = null;
    
	private uint goodsId = default(uint);
    
	/// <summary>
	/// Grow cap from nums[1]; it is the slider's denominator and the value OnUseClick compares grow
	/// against.
	/// </summary>
	private uint goodscanuse = default(uint);
    
	private UISlider slider = null;
    
	private UIGrid grid = null;
    
	/// <summary>
	/// Item config from goodszizhi whose attr gives the rows of property id and base value drawn in
	/// the grid.
	/// </summary>
	private com.game.data.SysItemVo gzizhi = null;
    
	/// <summary>
	/// Latest grow message held by ShenBingMode; null selects the ShenBinginfo path when opening
	/// and in OnUseClick.
	/// </summary>
	private Proto.WeaponGrowUpMsg_69_4 ShenBinginfoGrow = null;
    
    public override string url
    {
        get
        {
			XLua.DelegateBridge bridge = __Hotfix0_get_url;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp31(this);
			}
			return "UI/Tips/WingTips/growuptip.assetbundle";
		}
	}

	public override global::com.game.module.test.ViewLayer layerType
    {
        get
        {
			XLua.DelegateBridge bridge = __Hotfix0_get_layerType;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp33(this);
			}
			return global::com.game.module.test.ViewLayer.TopLayer;
		}
	}

    /// <summary>
    /// nums needs at least two elements: nums[0] is the goods id and nums[1] the cap. Everything is
    /// stored before base.OpenView because HandleAfterOpenView reads it.
    /// </summary>
    public void OpenView(int[] nums, int goodszizhi)
    {
		XLua.DelegateBridge bridge = __Hotfix0_OpenView;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp44(this, nums, goodszizhi);
			return;
		}
		goodsId = (uint)nums[0];
		goodscanuse = (uint)nums[1];
		goodsnum = com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
		goodsitem = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId);
		gzizhi = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>((uint)goodszizhi);
		base.OpenView();
	}

    protected override void Init()
    {
		XLua.DelegateBridge bridge = __Hotfix0_Init;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		this.FindInChild<UIWidgetContainer>("mask").onClick = delegate (UnityEngine.GameObject e)
		{
			CloseView();
		};
		btn_close = this.FindInChild<Button>("close");
		btn_close.onClick = OnCloseClick;
		name = this.FindInChild<UILabel>("touxiang/name");
		touxiang = this.FindInChild<UISprite>("touxiang");
		btn_use = this.FindInChild<Button>("use");
		btn_use.onClick = OnUseClick;
		slider = this.FindInChild<UISlider>("touxiang/zhi");
		grid = this.FindInChild<UIGrid>("attr/Grid");
		slidernum = this.FindInChild<UILabel>("touxiang/zhi/txt");
    }
    
	protected override void HandleAfterOpenView()
	{
		XLua.DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		// Branches on whether a grow message exists; the first branch draws the same layout as
		// Update but from ShenBinginfo.grow and without re-counting the bag.
		ShenBinginfoGrow = com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.grow;
		if (ShenBinginfoGrow == null)
		{
			var info = com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.ShenBinginfo;
			string colorFormat = com.game.consts.GoodsConst.ConvertColorFormat(goodsitem.color, true);
			name.text = string.Format(colorFormat, goodsitem.name) + string.Format(LanguageManager.GetWord("ShenBingGrowupTipsView_100"), goodsnum.ToString());
			ItemContainer icon = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
			icon.setGoods((uint)goodsitem.icon, 0u, true, 0);
			icon.SetBind(0);
			icon.updateGoodsSprite(true);
			// Float ratio of grow to cap: grow 3 with cap 10 gives 0.3 and the text 3/10.
			slider.value = (float)info.grow / goodscanuse;
			slidernum.text = info.grow + "/" + goodscanuse;
			// growRate[0] is read as a per-use rate in units of 1/10000, for example 500 is 0.05,
			// shown as 5%.
			int[] growRate = com.game.utils.StringUtils.GetStringToInt(goodsitem.attr);
			int[][] attrs = com.game.utils.StringUtils.GetArrayStringToInt2(gzizhi.attr);
			// The grid must have at least as many children as attr rows; each child's own label
			// gets the property name followed by a full-width colon.
			for (int i = 0; i < attrs.Length; i++)
			{
				grid.transform.GetChild(i).GetComponent<UILabel>().text = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)attrs[i][0], false) + "：";
			}
			for (int i = 0; i < attrs.Length; i++)
			{
				UnityEngine.GameObject row = grid.transform.GetChild(i).gameObject;
				if (row == null)
				{
					continue;
				}
				// Base is talent times the row value, plus a bonus of grow times rate times that
				// base; addnum shows one use's gain and the rate percent inside NGUI colour tags.
				// With talent 2, value 100, grow 3 and rate 500: base 200, bonus
				// round(3*0.05*200)=30 gives 200+30, and addnum shows 10 and (5%).
				NGUITools.FindInChild<UILabel>(row, "basenum").text = UnityEngine.Mathf.RoundToInt((float)(info.talent * attrs[i][1])) + "+" + UnityEngine.Mathf.RoundToInt(info.grow * (growRate[0] / 10000f) * info.talent * attrs[i][1]);
				NGUITools.FindInChild<UILabel>(row, "addnum").text = "[9D7354]" + UnityEngine.Mathf.RoundToInt(growRate[0] / 10000f * info.talent * attrs[i][1]) + "  [09c600](" + UnityEngine.Mathf.RoundToInt(growRate[0] / 100f) + "%)[-][-]";
			}
		}
		else
		{
			Update();
		}
	}
	
	private void OnCloseClick(UnityEngine.GameObject obj)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OnCloseClick;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, obj);
			return;
		}
		base.CloseView();
	}
	
	/// <summary>
	/// With goods in the bag, the cap check reads ShenBinginfo.grow when no grow message exists and
	/// the message's grow otherwise, each with its own message key; below the cap it sends
	/// request4. With no goods it opens the guide for getting goodsId.
	/// </summary>
	private void OnUseClick(UnityEngine.GameObject obj)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OnUseClick;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, obj);
			return;
		}
		if (goodsnum > 0)
		{
			if (ShenBinginfoGrow == null)
			{
				if (com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.ShenBinginfo.grow == goodscanuse)
				{
					com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ShenBingGrowupTipsView_200"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				else
				{
					com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingControl>.Instance.request4();
				}
			}
			else if (ShenBinginfoGrow.grow == goodscanuse)
			{
				com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ShenBingGrowupTipsView_300"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
			}
			else
			{
				com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingControl>.Instance.request4();
			}
		}
		else
		{
			com.game.module.test.Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
		}
	}
	
	/// <summary>
	/// Refreshes the bag count and grow message, then redraws name, icon, slider and attribute
	/// rows. Slider and bonus use ShenBinginfoGrow.grow while talent still comes from ShenBinginfo,
	/// so ShenBingMode.grow must be non-null when this runs.
	/// </summary>
	public void Update()
	{
		XLua.DelegateBridge bridge = __Hotfix0_Update;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		goodsnum = com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
		ShenBinginfoGrow = com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.grow;
		var info = com.game.module.test.Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.ShenBinginfo;
		string colorFormat = com.game.consts.GoodsConst.ConvertColorFormat(goodsitem.color, true);
		name.text = string.Format(colorFormat, goodsitem.name) + string.Format(LanguageManager.GetWord("ShenBingGrowupTipsView_400"), goodsnum.ToString());
		ItemContainer icon = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
		icon.setGoods((uint)goodsitem.icon, 0u, true, 0);
		icon.SetBind(0);
		icon.updateGoodsSprite(true);
		slider.value = (float)ShenBinginfoGrow.grow / goodscanuse;
		slidernum.text = ShenBinginfoGrow.grow + "/" + goodscanuse;
		int[] growRate = com.game.utils.StringUtils.GetStringToInt(goodsitem.attr);
		int[][] attrs = com.game.utils.StringUtils.GetArrayStringToInt2(gzizhi.attr);
		for (int i = 0; i < attrs.Length; i++)
		{
			grid.transform.GetChild(i).GetComponent<UILabel>().text = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)attrs[i][0], false) + "：";
		}
		for (int i = 0; i < attrs.Length; i++)
		{
			UnityEngine.GameObject row = grid.transform.GetChild(i).gameObject;
			if (row == null)
			{
				continue;
			}
			NGUITools.FindInChild<UILabel>(row, "basenum").text = UnityEngine.Mathf.RoundToInt((float)(info.talent * attrs[i][1])) + "+" + UnityEngine.Mathf.RoundToInt(ShenBinginfoGrow.grow * (growRate[0] / 10000f) * info.talent * attrs[i][1]);
			NGUITools.FindInChild<UILabel>(row, "addnum").text = "[9D7354]" + UnityEngine.Mathf.RoundToInt(growRate[0] / 10000f * info.talent * attrs[i][1]) + "  [09c600](" + UnityEngine.Mathf.RoundToInt(growRate[0] / 100f) + "%)[-][-]";
		}
	}

    /// <summary>
    /// One static XLua hook per member, filled only when a Lua patch replaces it.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge __Hotfix0_get_isDestroy;
    private static XLua.DelegateBridge __Hotfix0_get_url;
    private static XLua.DelegateBridge __Hotfix0_get_layerType;
    
	private static XLua.DelegateBridge __Hotfix0_OpenView;
	private static XLua.DelegateBridge __Hotfix0_Init;
	private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
	private static XLua.DelegateBridge __Hotfix0_OnCloseClick;
	private static XLua.DelegateBridge __Hotfix0_OnUseClick;
	private static XLua.DelegateBridge __Hotfix0_Update;
}
