/*
 * Shows one bag slot by driving an ItemContainer on the same GameObject, which InitBagItem sets up
 * once, either from Awake or on demand from SetInfo. SetInfo either fills the slot from a goods
 * record or clears it to a lock or empty icon. Along the way it sets the usable mask, the xin,
 * identify and hecheng markers and the gray or white mask color, then refreshes the uptips marker
 * through UpdateInfo. A click on a locked slot goes to GoodsView, and any other click goes to
 * OnClickHandler. A click on a filled slot also records its goods id in GoodsControl.HasGoodsInfo,
 * the shared set that SetInfo reads to decide whether xin shows.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;

namespace com.game.module.Bag
{
    public class BagItemView : MonoBehaviour
    {
        /// <summary>
        /// Backing field for isLock; changing it redraws only an empty slot.
        /// </summary>
        private bool _isLock;
        private PCustomDataType.PGoods goods;
        /// <summary>
        /// Guards InitBagItem so the setup runs once, even though both Awake and SetInfo can
        /// trigger it.
        /// </summary>
        private bool isInit;
        public bool isLockIcon;
        /// <summary>
        /// Called only for clicks on unlocked slots, and only when no delegate was assigned through
        /// onClick before init.
        /// </summary>
        public Action<BagItemView> OnClickHandler;

        /// <summary>
        /// Goods currently shown; null means the slot is empty. SetInfo compares against this
        /// reference to skip a full redraw.
        /// </summary>
        public PCustomDataType.PGoods pGoods;
        /// <summary>
        /// Slot index passed to GoodsView.BagItemData when a locked slot is clicked.
        /// </summary>
        public int pos;
        public UISprite xin;

        private void Awake()
        {
            this.InitBagItem();
        }

        public BagItemView InitBagItem()
        {
            if (this.isInit)
            {
                return this;
            }
            this.isInit = true;
            // AddMissingComponent reuses an ItemContainer already on the object or adds one, so
            // repeated setup never stacks containers.
            this.item = NGUITools.AddMissingComponent<ItemContainer>(base.gameObject).initContainer();
            // A delegate stored through onClick before init replaces OnItemClick entirely, so the
            // lock routing and seen-tracking below do not run for it.
            if (this._onClick != null)
            {
                this.item.onClick = this._onClick;
            }
            else
            {
                this.item.onClick = new UIWidgetContainer.VoidDelegate(this.OnItemClick);
            }

            this.uptips = NGUITools.FindInChild<UISprite>(base.gameObject, "uptips");
            NGUITools.SetActive(this.uptips, false);
            this.xin = NGUITools.FindInChild<UISprite>(base.gameObject, "xin");
            this.identify = NGUITools.FindInChild<UISprite>(base.gameObject, "identify");
            // The mask child is optional; every later use of mask is guarded by a null check.
            this.mask = NGUITools.FindInChild<UISprite>(base.gameObject, "mask");
            if (this.mask != null)
            {
                NGUITools.SetActive(this.mask, false);
            }
            NGUITools.SetActive(this.identify, false);
            return this;
        }

        public bool isLock
        {
            get
            {
                return this._isLock;
            }
            set
            {
                // Assigning the same value does nothing. A filled slot keeps its goods icon, so
                // only an empty slot swaps between lock and empty icons.
                if (this._isLock == value)
                {
                    return;
                }
                this._isLock = value;
                if (this.pGoods == null)
                {
                    Singleton<ItemManager>.Instance.InitItem(this.item, this._isLock ? Singleton<ItemManager>.Instance.LOCK_ICON : Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
                }
            }
        }

        private void OnItemClick(GameObject go)
        {
            if (this.isLock)
            {
                Singleton<GoodsView>.Instance.BagItemData(this.pos);
            }
            else if (this.OnClickHandler != null)
            {
                this.OnClickHandler(this);
            }
            // Empty slots stop here. For filled ones the id joins HasGoodsInfo, and since SetInfo
            // checks that set, xin stays hidden for that id on later redraws.
            if (this.pGoods == null)
            {
                return;
            }
            Singleton<GoodsControl>.Instance.HasGoodsInfo.Add(this.pGoods.id);
            NGUITools.SetActive(this.xin, false);
        }

        public UIWidgetContainer.VoidDelegate onClick
        {
            set
            {
                // Setting this before the item exists stores it in _onClick, and init applies it.
                this._onClick = value;
                if (this.item != null)
                {
                    this.item.onClick = value;
                }
            }
        }

        public void SetInfo(PCustomDataType.PGoods vo)
        {
            if (!this.isInit)
            {
                this.Awake();
            }
            // For a record found in the item table, the mask shows when the can-use toggle is on
            // and visible and data.filter is false. For equipment, it shows when its level exceeds
            // the player's, or, with the toggle active, also when durability is 0 or
            // CompareOnBodyEquipt is false. Anything else is masked whenever the toggle is active.
            if (this.mask != null)
            {
                if (vo != null)
                {
                    SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);
                    if (data != null)
                    {
                        NGUITools.SetActive(this.mask, Singleton<GoodsView>.Instance.tog_canUse.value && Singleton<GoodsView>.Instance.tog_canUse.gameObject.activeSelf && !data.filter);
                    }
                    else if (GoodsConst.IsEquip(vo.goodsId))
                    {
                        SysEquipVo data1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);

                        if (Singleton<GoodsView>.Instance.tog_canUse.value && Singleton<GoodsView>.Instance.tog_canUse.gameObject.activeSelf)
                        {
                            NGUITools.SetActive(this.mask, (data1.lvl > MeVo.instance.Level) || (vo.durability == 0) || !GoodsConst.CompareOnBodyEquipt(vo));
                        }
                        else
                        {
                            NGUITools.SetActive(this.mask, (data1.lvl > MeVo.instance.Level));
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(this.mask, Singleton<GoodsView>.Instance.tog_canUse.value && Singleton<GoodsView>.Instance.tog_canUse.gameObject.activeSelf);
                    }
                }
                else
                {
                    NGUITools.SetActive(this.mask, false);
                }
            }
            // Passing the same reference again skips the redraw, so only the mask and uptips
            // refresh. A null vo always takes the clearing branch.
            if (((vo != null) && (this.pGoods == vo)))
            {
            }
            else
            {
                this.pGoods = vo;
                if (vo != null)
                {
                    this.item.buttonType = Button.ButtonType.DRAG_DROP;
                    this.item.setTipsActive(false);
                    this.item.setGoods(vo.goodsId, vo.id, true, 0);
                    this.item.SetBind(vo.bind);
                    this.item.GoodsInfo = vo;
                    this.item.setItemCount((uint)vo.count, true, false);
                    if (GoodsConst.IsEquip(vo.goodsId))
                    {
                        // Equipment takes its element from the first entry of vo.equip.
                        this.item.SetElement(vo.equip[0].elemType);
                    }
                    this.item.updateGoodsSprite(true);
                    this.item.setGemEffect(vo);
                    // xin shows only for goods ids not yet clicked, that is, ids absent from
                    // HasGoodsInfo.
                    if (!Singleton<GoodsControl>.Instance.HasGoodsInfo.Contains(vo.id))
                    {
                        NGUITools.SetActive(this.xin, true);
                        if (this.goods == null)
                        {
                            this.goods = vo;
                        }
                        else
                        {
                            this.goods = vo;
                        }
                    }

                    // Ids at or above 100000 never show xin, overriding the step above. For
                    // example, goodsId 100000 hides it even if unseen.
                    if (vo.goodsId >= 100000)
                    {
                        NGUITools.SetActive(this.xin, false);
                    }

                    // flag is whether the goods can be identified but have not been, and it drives
                    // the identify marker. flag2 is whether the player's job can equip it.
                    bool flag = IdentifyPGoods.CanAndNotIdentify(pGoods);
                    bool flag2 = VoUtils.IsJobCanEquip(pGoods);
                    NGUITools.SetActive(this.identify, flag);
                    // The gray mask is set only when the item is both
                    // identifiable-but-unidentified and wearable by the job; otherwise it is reset
                    // to white.
                    if ((flag2 && flag))
                    {
                        this.item.setMaskColor(ColorConst.GRAY_COLOR);
                    }
                    else
                    {
                        this.item.setMaskColor(ColorConst.WHITE_COLOR);
                    }
                    // The hecheng child shows when GoodsMode reports a combine tip for this goods
                    // id.
                    NGUITools.FindChild(this.item.gameObject, "hecheng").SetActive(Singleton<GoodsMode>.Instance.ShowCombinTips(vo.goodsId));
                }
                else
                {
                    // Clearing makes the slot a non-button, hides the highlight and xin, draws the
                    // lock or empty icon from _isLock, and resets the mask color, hecheng and
                    // identify.
                    this.item.buttonType = Button.ButtonType.NonButton;
                    NGUITools.SetActive(this.item.highLight, false);
                    this.item.Clear();
                    NGUITools.SetActive(this.xin, false);
                    Singleton<ItemManager>.Instance.InitItem(this.item, this._isLock ? Singleton<ItemManager>.Instance.LOCK_ICON : Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
                    this.item.setMaskColor(ColorConst.WHITE_COLOR);
                    NGUITools.FindChild(this.item.gameObject, "hecheng").SetActive(false);
                    NGUITools.SetActive(this.identify, false);
                }
            }
            // Runs on every call, including the skipped-redraw path, so uptips tracks the current
            // equipped state.
            this.UpdateInfo();
        }

        /* 更新装备角标 */
        public void UpdateInfo()
        {
            // Called with the current pGoods, which is null for an empty slot.
            var flag = GoodsConst.CompareOnBodyEquipt(this.pGoods);
            NGUITools.SetActive(this.uptips, flag);
        }

        public ItemContainer item;
        public UISprite uptips;
        public UISprite identify;
        public UISprite mask;

        /// <summary>
        /// Held so a delegate set before InitBagItem can still be applied to item during init.
        /// </summary>
        private UIWidgetContainer.VoidDelegate _onClick;
    }
}
