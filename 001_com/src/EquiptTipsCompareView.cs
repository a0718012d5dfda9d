/*
 * Shows a side-by-side equipment comparison. The shared tips panel holds the bag item on the left,
 * and a private tips panel on the right holds what the role wears in the same slot and set.
 * OpenView(PGoods, byte) stores the bag item and the set before opening. After opening, the worn
 * item is fetched, copied and given the bag item's attributes, and each panel moves itself into
 * its side when it opens. Closing or clearing runs ClearAll, which tears down the private panel
 * and hands the shared one back to its earlier parent.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
internal class EquiptTipsCompareView : BaseView<EquiptTipsCompareView>
{
    private EquiptTipsView bagEquipTips;

    private EquiptTipsView roleEquipTips;

    private PGoods bagGoodsSource;

    private PGoods bagGoods;

    private PGoods roleGoods;

    private byte curSet;

    private Transform bagTipsParent;

    public override string url
    {
        get
        {
            return "UI/Tips/EquipmentTips/EquiptTipsCompareView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        bagEquipTips = Singleton<EquiptTipsView>.Instance;
        roleEquipTips = new EquiptTipsView();
    }

    public void OpenView(PGoods _bagGoods, byte set)
    {
        bagGoodsSource = _bagGoods;
        curSet = set;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        // The slot comes from the bag item's equipment config and the set from curSet, so both
        // must be stored by OpenView(PGoods, byte) before the view opens.
        roleGoods = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(bagGoodsSource).pos, curSet);
        // bagGoods starts from the worn item rather than from the source, and the next line
        // overlays the bag item's equipment attributes on it.
        bagGoods = roleGoods.DeepCopy();
        GoodsConst.CopyEquipAttr(bagGoods, bagGoodsSource);
        bagEquipTips.openCallBack = delegate
        {
            Transform left = FindChild("left").transform;
            // The old parent is saved only when the panel is not already under "left", so opening
            // a second time cannot save "left" itself as the parent to return to.
            if (bagEquipTips.gameObject.transform.parent != left)
            {
                bagTipsParent = bagEquipTips.gameObject.transform.parent;
            }
            bagEquipTips.gameObject.transform.parent = left;
            bagEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        // Both callbacks are assigned before the OpenViewByVo calls below, so they are in place
        // when each panel opens and can be reparented.
        roleEquipTips.openCallBack = delegate
        {
            roleEquipTips.gameObject.transform.parent = FindChild("right").transform;
            roleEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        // The right-hand panel, which shows the worn item, hides its fight label.
        roleEquipTips.IsShowLabFight = false;
        roleEquipTips.OpenViewByVo(roleGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule);
        bagEquipTips.OpenViewByVo(bagGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule);
    }

    protected override void HandleBeforeCloseView()
    {
        ClearAll();
    }

    public override void Clear()
    {
        ClearAll();
        base.Clear();
    }

    private void ClearAll()
    {
        // The private panel is closed, cleared and destroyed. The singleton is only closed and put
        // back under its own parent, since other views may still use it.
        if (roleEquipTips != null)
        {
            if (roleEquipTips.IsOpened)
            {
                roleEquipTips.BaseCloseView();
            }
            roleEquipTips.Clear();
            roleEquipTips.Destroy();
            roleEquipTips.DestoryHelp();
            roleEquipTips = null;
        }
        if (bagEquipTips != null)
        {
            if (bagEquipTips.IsOpened)
            {
                bagEquipTips.BaseCloseView();
            }
            if (bagEquipTips.gameObject != null)
            {
                // Returns the shared panel to the parent saved in the open callback; bagTipsParent
                // is null if that callback never saved one.
                bagEquipTips.gameObject.transform.parent = bagTipsParent;
            }
            bagTipsParent = null;
            bagEquipTips = null;
        }
        bagGoodsSource = null;
        bagGoods = null;
        roleGoods = null;
    }

    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }
}
