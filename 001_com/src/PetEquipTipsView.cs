/*
 * Shows a tip panel for one pet equipment item. OpenViewById stores the trump id, the item
 * instance id and the config record found by goods id, sets State, then opens the view; Init binds
 * the child widgets and button handlers, and HandleAfterOpenView fills the labels, calls
 * UpdateBtnGroup to pick the visible buttons from State, and runs openCallBack once. Each click
 * handler sends one request through TrumpControl or ContractControl and then closes. Every member
 * first checks its own static XLua bridge and, when one is set, hands the whole call to it instead
 * of running the C# body.
 */
using System;
using System.Collections.Generic;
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
using com.game.utils;
using Proto;
using Com.Game.Utils;
using Com.Game.Module.Trump;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
internal class PetEquipTipsView : com.game.module.test.BaseView<global::PetEquipTipsView>
{
    public PetEquipTipsView()
    {
        XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
        if (bridge != null)
        {
            bridge.__Gen_Delegate_Imp16(this);
        }
    }

	/// <summary>
	/// Config record looked up by goods id in OpenViewById; the click handlers do nothing while it
	/// is null, but HandleAfterOpenView and UpdateBtnGroup read its fields directly, so it must be
	/// set before the view opens.
	/// </summary>
	private com.game.data.SysItemVo _itemVo = null;

	/// <summary>
	/// Item instance id, kept apart from the goods id in _itemVo: only the wear request sends it,
	/// while remove and melting send the goods id.
	/// </summary>
	private uint itemId = default(uint);

	/// <summary>
	/// Chooses the button layout in UpdateBtnGroup; the enum's default value leaves every button in
	/// the grid hidden.
	/// </summary>
	public EquiptTipsState State = default(EquiptTipsState);

	public global::Button btn_equip = null;

	public global::Button btn_remove = null;

	public global::Button btn_melting = null;

	public global::Button btn_close = null;
	
	public override string url
    {
        get
        {
            XLua.DelegateBridge bridge = __Hotfix0_get_url;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp31(this);
            }
            return "UI/Tips/PetEquipTips/PetEquipTipsView.assetbundle";
        }
	}
	
    private UnityEngine.GameObject baseAttrGo = null;
    private ItemContainer item = null;
    private UILabel lab_name = null;
    private UILabel lab_parts = null;
    private UILabel lab_val = null;
    private UILabel lab_num = null;
    private UILabel lab_cur = null;
    private UILabel lab_desc = null;
    private UIGrid btnGrid = null;

    public override global::com.game.module.test.ViewLayer layerType
    {
        get
        {
            XLua.DelegateBridge bridge = __Hotfix0_get_layerType;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp33(this);
            }
            return global::com.game.module.test.ViewLayer.TopUILabyer;
        }
	}

    /// <summary>
    /// Id of the trump the equipment belongs to, sent with the wear, remove and EquipListShow
    /// melting requests.
    /// </summary>
    private uint trumpId = default(uint);
    /// <summary>
    /// Run at the end of HandleAfterOpenView and then cleared, so it fires for one opening only and
    /// must be set before opening.
    /// </summary>
    public global::System.Action openCallBack = null;

    protected override void Init()
    {
        XLua.DelegateBridge bridge = __Hotfix0_Init;
        if (bridge != null)
        {
            bridge.__Gen_Delegate_Imp16(this);
            return;
        }
        // Lookups by path under the prefab; the three action buttons sit under btnGrid, which lets
        // HideBtns hide them by walking the grid's children.
        btn_close = this.FindInChild<global::Button>("btn_close");
        btn_close.onClick = delegate (UnityEngine.GameObject e)
        {
            CloseView();
        };
        item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
        lab_name = this.FindInChild<UILabel>("lab_name");
        lab_parts = this.FindInChild<UILabel>("lab_parts");
        lab_val = this.FindInChild<UILabel>("baseAttr/lab_value");
        lab_num = this.FindInChild<UILabel>("num");
        lab_cur = this.FindInChild<UILabel>("lab_cur");
        lab_desc = this.FindInChild<UILabel>("desc");
        btnGrid = this.FindInChild<UIGrid>("btnGrid");
        btn_equip = this.FindInChild<global::Button>("btnGrid/btn_equip");
        btn_equip.onClick = OnEquipBtnClick;
        btn_remove = this.FindInChild<global::Button>("btnGrid/btn_remove");
        btn_remove.onClick = OnRemoveBtnClick;
        btn_melting = this.FindInChild<global::Button>("btnGrid/btn_melting");
        btn_melting.onClick = OnMeltingClick;
    }
    
	protected override void HandleAfterOpenView()
	{
		XLua.DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		// Draws the icon from the goods id, then the name wrapped in the colour format for the
		// item's color value, the part name and the description.
		item.setGoods((uint)_itemVo.id, 0u, true, 0);
		item.updateGoodsSprite(true);
		string colorFormat = com.game.consts.GoodsConst.ConvertColorFormat(_itemVo.color, true);
		lab_name.text = string.Format(colorFormat, _itemVo.name);
		lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + com.game.consts.GoodsConst.GetPetEquipPosName(_itemVo.subtype);
		// Only the first parsed row is shown: element 0 is cast to a property id and element 1 is
		// the value, so attr must yield at least one row of two numbers.
		int[][] attrs = com.game.utils.StringUtils.GetArrayStringToInt2(_itemVo.attr);
		lab_val.text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)attrs[0][0], (uint)attrs[0][1], false, true, true, "：", string.Empty, string.Empty, false);
		lab_desc.text = _itemVo.desc;
		int count = com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.GetPetEquipCount((uint)_itemVo.id);
		lab_num.text = count.ToString();
		UpdateBtnGroup();
		if (btn_close != null)
		{
			// In BagShowCompare, while the compare view is open, this view's close button is
			// hidden; in every other case it is shown again, so a hide left from an earlier
			// opening is undone.
			if (State == EquiptTipsState.BagShowCompare && com.game.module.test.Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
			{
				btn_close.SetActive(false);
			}
			else
			{
				btn_close.SetActive(true);
			}
		}
		if (openCallBack != null)
		{
			openCallBack();
			openCallBack = null;
		}
	}
	
	/// <summary>
	/// In EquipListShow, melting goes to TrumpControl with the trump id, the goods id and the
	/// target id mapped to this goods id in the composite relations; in other states it builds a
	/// composite request holding one entry, that target id with count 1, and sends it through
	/// ContractControl. The indexer throws KeyNotFoundException if the goods id has no entry; the
	/// button is only shown when GetPetEquipComposite returns non-null.
	/// </summary>
	private void OnMeltingClick(UnityEngine.GameObject go)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OnMeltingClick;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, go);
			return;
		}
		if (_itemVo != null)
		{
			if (State == EquiptTipsState.EquipListShow)
			{
				Dictionary<uint, uint> relations = com.game.manager.BaseDataMgr.instance.getCompositeRelations();
				com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.SendMelting(trumpId, (uint)_itemVo.id, relations[(uint)_itemVo.id]);
			}
			else
			{
				Dictionary<uint, uint> relations = com.game.manager.BaseDataMgr.instance.getCompositeRelations();
				List<PCustomDataType.POneKeyGemUpgrade> upgrades = new List<PCustomDataType.POneKeyGemUpgrade>();
				PCustomDataType.POneKeyGemUpgrade upgrade = new PCustomDataType.POneKeyGemUpgrade();
				PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
				keyValue.key = relations[(uint)_itemVo.id];
				keyValue.val = 1u;
				upgrade.gems.Add(keyValue);
				upgrades.Add(upgrade);
				com.game.module.test.Singleton<com.game.module.Contract.ContractControl>.Instance.ReqComposite(upgrades);
			}
			CloseView();
		}
	}
	
	private void OnRemoveBtnClick(UnityEngine.GameObject go)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OnRemoveBtnClick;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, go);
			return;
		}
		if (_itemVo != null)
		{
			com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.SendRemovePetEquip(trumpId, (uint)_itemVo.id);
			CloseView();
		}
	}
	
	private void OnEquipBtnClick(UnityEngine.GameObject go)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OnEquipBtnClick;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, go);
			return;
		}
		if (_itemVo != null)
		{
			// Wear sends itemId, the instance id given to OpenViewById, rather than the goods id
			// used by remove.
			com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.SendWearPetEquip(trumpId, itemId);
			CloseView();
		}
	}
	
	/// <summary>
	/// All fields are stored before OpenView because HandleAfterOpenView reads them when the view
	/// opens; goodsId only serves to look up _itemVo.
	/// </summary>
	public void OpenViewById(uint trumpId, uint goodsId, uint itemId, EquiptTipsState state)
	{
		XLua.DelegateBridge bridge = __Hotfix0_OpenViewById;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp197(this, trumpId, goodsId, itemId, state);
			return;
		}
		this.trumpId = trumpId;
		this.itemId = itemId;
		_itemVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId);
		State = state;
		OpenView();
	}
	
	/// <summary>
	/// Hides every grid child, then shows a set per State: EquipListShow shows remove, NoBtns shows
	/// nothing, BagShowCompare shows only the lab_cur label, and any other non-default state shows
	/// equip. Melting appears in EquipListShow and in that fallback state when GetPetEquipComposite
	/// finds a result, queried with false and true respectively. The default state returns early,
	/// skipping the effect handling and the grid reposition.
	/// </summary>
	public void UpdateBtnGroup()
	{
		XLua.DelegateBridge bridge = __Hotfix0_UpdateBtnGroup;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		HideBtns();
		if (State == default(EquiptTipsState))
		{
			return;
		}
		switch (State)
		{
			case EquiptTipsState.EquipListShow:
				btn_equip.SetActive(false);
				btn_remove.SetActive(true);
				NGUITools.SetActive(lab_cur, false);
				btn_melting.SetActive(com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, false) != null);
				break;
			case EquiptTipsState.NoBtns:
				btn_equip.SetActive(false);
				btn_remove.SetActive(false);
				NGUITools.SetActive(lab_cur, false);
				btn_melting.SetActive(false);
				break;
			case EquiptTipsState.BagShowCompare:
				btn_equip.SetActive(false);
				btn_remove.SetActive(false);
				NGUITools.SetActive(lab_cur, true);
				btn_melting.SetActive(false);
				break;
			default:
				btn_equip.SetActive(true);
				btn_remove.SetActive(false);
				NGUITools.SetActive(lab_cur, false);
				btn_melting.SetActive(com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, true) != null);
				break;
		}
		// The melting effect is a child named 30053; it is hidden first and shown again, or loaded
		// if absent, only while melting is visible in EquipListShow.
		UnityEngine.GameObject effect = NGUITools.FindChild(btn_melting.gameObject, "30053");
		if (effect != null)
		{
			effect.SetActive(false);
		}
		if (btn_melting.gameObject.activeSelf && State == EquiptTipsState.EquipListShow)
		{
			if (effect == null)
			{
				loadEffect(btn_melting.gameObject);
			}
			else
			{
				effect.SetActive(true);
			}
		}
		btnGrid.Reposition();
	}
	
	/// <summary>
	/// Loads the effect prefab asynchronously and parents a copy under the given object. The
	/// callback drops the result if the parent was destroyed or the view closed meanwhile, and
	/// destroys any existing 30053 child first so overlapping loads leave one copy.
	/// </summary>
	private void loadEffect(UnityEngine.GameObject parent)
	{
		XLua.DelegateBridge bridge = __Hotfix0_loadEffect;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp29(this, parent);
			return;
		}
		string effectUrl = com.game.utils.UrlUtils.GetUIEffectUrl("30053");
		com.game.manager.AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(effectUrl, new com.game.manager.LoadAssetFinish<UnityEngine.GameObject>(delegate (UnityEngine.GameObject prefab)
		{
			if (!parent || !IsOpened)
			{
				return;
			}
			if (prefab != null)
			{
				UnityEngine.GameObject oldEffect = NGUITools.FindChild(parent, "30053");
				if (oldEffect != null)
				{
					UnityEngine.Object.Destroy(oldEffect);
				}
				UnityEngine.GameObject effect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
				com.game.module.effect.CommonEffectControler.DoGameObject(effect, effectUrl);
				// An NGUI parent puts the effect on the Viewport layer; any other parent layer
				// gives TopUI.
				if (UnityEngine.LayerMask.LayerToName(parent.layer) == "NGUI")
				{
					NGUITools.SetLayer(effect, UnityEngine.LayerMask.NameToLayer("Viewport"));
				}
				else
				{
					NGUITools.SetLayer(effect, UnityEngine.LayerMask.NameToLayer("TopUI"));
				}
				effect.SetActive(false);
				// Named 30053 so UpdateBtnGroup finds it next time and toggles it instead of
				// loading again; it stays inactive while reparented and positioned, with x scaled
				// by 1.3.
				effect.name = "30053";
				effect.transform.parent = parent.transform;
				effect.transform.localPosition = UnityEngine.Vector3.zero;
				effect.transform.localScale = new UnityEngine.Vector3(1.3f, 1f, 1f);
				effect.transform.localEulerAngles = UnityEngine.Vector3.zero;
				effect.SetActive(true);
			}
		}), null, true, true, true);
	}
	
	private void HideBtns()
	{
		XLua.DelegateBridge bridge = __Hotfix0_HideBtns;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		// Walks child indices downward: with 3 children the pre-decrement visits 2, 1 and 0, and
		// with none the loop body never runs.
		int index = btnGrid.transform.childCount;
		while (--index > -1)
		{
			btnGrid.transform.GetChild(index).gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// While the compare view is open, only that view is closed and this one stays open; otherwise
	/// this view closes normally.
	/// </summary>
	public override void CloseView()
	{
		XLua.DelegateBridge bridge = __Hotfix0_CloseView;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		if (com.game.module.test.Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
		{
			com.game.module.test.Singleton<PetEquipTipsCompareView>.Instance.CloseView();
		}
		else
		{
			base.CloseView();
		}
	}
	
	/// <summary>
	/// Closes this view through the base class, skipping the compare-view check in CloseView.
	/// </summary>
	public void BaseCloseView()
	{
		XLua.DelegateBridge bridge = __Hotfix0_BaseCloseView;
		if (bridge != null)
		{
			bridge.__Gen_Delegate_Imp16(this);
			return;
		}
		base.CloseView();
	}

    /// <summary>
    /// One static hook per member; XLua fills it when a Lua patch replaces that member, and a null
    /// value means the C# body runs.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge __Hotfix0_get_url;
    private static XLua.DelegateBridge __Hotfix0_get_layerType;
    
	private static XLua.DelegateBridge __Hotfix0_Init;
	private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
	private static XLua.DelegateBridge __Hotfix0_OnMeltingClick;
	private static XLua.DelegateBridge __Hotfix0_OnRemoveBtnClick;
	private static XLua.DelegateBridge __Hotfix0_OnEquipBtnClick;
	private static XLua.DelegateBridge __Hotfix0_OpenViewById;
	private static XLua.DelegateBridge __Hotfix0_UpdateBtnGroup;
	private static XLua.DelegateBridge __Hotfix0_loadEffect;
	private static XLua.DelegateBridge __Hotfix0_HideBtns;
	private static XLua.DelegateBridge __Hotfix0_CloseView;
	private static XLua.DelegateBridge __Hotfix0_BaseCloseView;
}
