/*
 * Shows two pet equipment tips side by side to compare a bag item with the item already worn in
 * the same subtype slot. OpenView records the bag item, its item id and the trump id, looks up the
 * worn item through TrumpEquipMode, and opens the view. HandleAfterOpenView gives each tip an open
 * callback that moves it under this view's left or right anchor, then opens both tips. The bag tip
 * is the shared PetEquipTipsView singleton and the worn tip is a private instance made in Init, so
 * cleanup treats the two differently.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Spellbook;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using com.u3d.bases.consts;
using Com.Game.Module.Trump;

/// <summary>
/// 灵灵选择装备
/// </summary>
[XLua.HotfixAttribute]
class PetEquipTipsCompareView : BaseView<PetEquipTipsCompareView>
{
    public override string url
    {
        get
        {
            return "UI/Tips/PetEquipTips/PetEquipTipsCompareView.assetbundle";
        }
    }

    public override ViewLayer  layerType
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

    PetEquipTipsView bagEquipTips; 
    PetEquipTipsView petEquipTips; 

    SysItemVo bagGood;
    uint itemId;

    uint petGoodsId;
    uint trumpId;
    /// <summary>
    /// This holds the parent the singleton tip had before it was moved under the left anchor, so
    /// ClearAll can move it back.
    /// </summary>
    Transform bagTipsParent;


    protected override void Init()
    {
        bagEquipTips = Singleton<PetEquipTipsView>.Instance;
        petEquipTips = new PetEquipTipsView();
    }

    public void OpenView(SysItemVo _bagGood, uint itemId, PCustomDataType.PTrump _curTrump)
    {
        bagGood = _bagGood;
        this.trumpId = _curTrump.trumpId;
        this.itemId = itemId;
        // The worn item is looked up by the bag item's subtype, so the right-hand tip shows
        // whatever the trump has in that slot.
        this.petGoodsId = (uint)Singleton<TrumpEquipMode>.Instance.GetPetEquip(_curTrump, bagGood.subtype).id;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        bagEquipTips.openCallBack = delegate
        {
            Transform left = FindChild("left").transform;
            // The parent is saved only when the tip is not already under left, so a repeated
            // callback cannot record left as the original parent.
            if (bagEquipTips.gameObject.transform.parent != left)
                bagTipsParent = bagEquipTips.gameObject.transform.parent;
            bagEquipTips.gameObject.transform.parent = left; bagEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        petEquipTips.openCallBack = delegate { petEquipTips.gameObject.transform.parent = FindChild("right").transform; petEquipTips.gameObject.transform.localPosition = Vector3.zero; };

        // The worn tip gets item id 0 and the compare state, while the bag tip gets the real item
        // id and the bag state.
        petEquipTips.OpenViewById(trumpId, petGoodsId, 0, EquiptTipsState.BagShowCompare);
        bagEquipTips.OpenViewById(trumpId, (uint)bagGood.id, itemId, EquiptTipsState.BagShow);
    }

    protected override void HandleBeforeCloseView()
    {
        // Cleanup runs before close and again from Clear. ClearAll nulls each reference it
        // releases, so a second run skips both tips.
        ClearAll();
    }

    public override void Clear()
    {
        ClearAll();
        base.Clear();
    }

    private void ClearAll()
    {
        // The private pet instance is fully destroyed. The shared singleton is only closed, put back
        // under its own parent and its reference dropped, so other users can keep using it.
        if (petEquipTips != null)
        {
            if (petEquipTips.IsOpened)
                petEquipTips.BaseCloseView();
            petEquipTips.Clear();
            petEquipTips.Destroy();
            petEquipTips.DestoryHelp();
            petEquipTips = null;
        }
        if (bagEquipTips != null)
        {
            if (bagEquipTips.IsOpened)
                bagEquipTips.BaseCloseView();
            if (bagEquipTips.gameObject != null)
                bagEquipTips.gameObject.transform.parent = bagTipsParent;
            bagTipsParent = null;
            bagEquipTips = null;
        }
        bagGood = null;
    }
}
