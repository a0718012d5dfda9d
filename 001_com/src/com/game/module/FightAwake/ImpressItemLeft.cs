/*
 * Drives one imprint slot in the left column of the imprint screen. SetDate either shows an
 * equipped imprint (level, icon, quality frame, upgrade arrow) or, when vo is null, treats the
 * slot as empty and shows an arrow if unequipped imprints sit in the bag. Clicking the slot writes
 * its position into ImpressMode.currentPos and has ImpressView refresh its selection and
 * right-hand panel; an empty slot also opens ImpressBagView. SetSuo locks or unlocks the slot.
 */
namespace com.game.module.FightAwake
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using System.Collections.Generic;
    using UnityEngine;

    public class ImpressItemLeft
    {
        private Button itSelf;
        private UILabel lv;
        private ItemContainer icon;
        private UISprite suo;
        private UISprite effect;
        private UISprite up;
        private UISprite Select;
        public GameObject obj;
        private uint goodsId;

        public ImpressItemLeft(GameObject go)
        {
            this.obj = go;
            this.itSelf = this.obj.GetComponent<Button>();
            this.lv = NGUITools.FindInChild<UILabel>(this.obj, "lvl");
            // The value returned by initContainer is stored directly as the slot's ItemContainer.
            this.icon = NGUITools.FindChild(this.obj, "icon").AddMissingComponent<ItemContainer>().initContainer();
            this.suo = NGUITools.FindInChild<UISprite>(this.obj, "suo");
            this.effect = NGUITools.FindInChild<UISprite>(this.obj, "effect");
            this.Select = NGUITools.FindInChild<UISprite>(this.obj, "Select");
            this.up = NGUITools.FindInChild<UISprite>(this.obj, "up");
        }

        public void SetDate(SysItemVo vo, int pos = 1, PCustomDataType.PImprint goods = null, bool canshowUp = false)
        {
            // Level, icon and frame show only when both vo and goods are given. With vo set and
            // goods null they are hidden, and the rest of the slot, including its click handler,
            // is left as it was.
            NGUITools.SetActive(this.lv, (vo != null) && (goods != null));
            this.icon.SetActive((vo != null) && (goods != null));
            NGUITools.SetActive(this.effect, (vo != null) && (goods != null));
            if (vo != null)
            {
                if (goods != null)
                {
                    SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>(goods.goodsId);
                    // The upgrade arrow compares EssenceNum with the exp entry at lvl - 1 and is
                    // hidden once the level runs past the table; for example, lvl 3 with a
                    // two-entry exp array gives 2 < 2, so the arrow stays off.
                    if ((goods.lvl - 1) < dataById.exp.Length)
                    {
                        NGUITools.SetActive(this.up, Singleton<ImpressMode>.Instance.EssenceNum >= dataById.exp[goods.lvl - 1]);
                    }
                    else
                    {
                        NGUITools.SetActive(this.up, false);
                    }
                    this.lv.color = GoodsConst.GetColor((uint) vo.id);
                    this.lv.text = "Lv" + goods.lvl;
                    this.icon.setGoods(goods.goodsId, 0, true, 0);
                    this.icon.GetComponent<BoxCollider>().enabled = false;
                    this.icon.updateGoodsSprite(true);
                    this.effect.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(vo.color) + "1";
                    NGUITools.SetActive(this.Select, Singleton<ImpressMode>.Instance.currentPos == goods.pos);
                    // Assigning onClick replaces any handler from an earlier SetDate, so the slot
                    // reacts only to the imprint set last; the lambda captures goods.
                    this.itSelf.onClick = o =>
                    {
                        Singleton<ImpressMode>.Instance.currentPos = goods.pos;
                        Singleton<ImpressView>.Instance.CurrentPGoods = goods;
                        Singleton<ImpressView>.Instance.UpdateRightItem(goods);
                        Singleton<ImpressView>.Instance.UpdateSelect();
                    };
                }
            }
            else
            {
                // Works on a copy, so the bag list in ImpressMode is not changed. Every bag item
                // that shares a goodsId with an imprint already on the current fight spirit is
                // removed: bag ids 5, 7, 7, 9 with 7 equipped leave 5 and 9, a count of 2.
                List<PCustomDataType.PGoods> bagList = new List<PCustomDataType.PGoods>();
                bagList.AddRange(Singleton<ImpressMode>.Instance.BagList);
                using (List<PCustomDataType.PImprint>.Enumerator enumerator = Singleton<ImpressMode>.Instance.CurPFightSpirit.list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PCustomDataType.PImprint pt = enumerator.Current;
                        bagList.RemoveAll(p => p.goodsId == pt.goodsId);
                    }
                }
                NGUITools.SetActive(this.Select, Singleton<ImpressMode>.Instance.currentPos == pos);
                NGUITools.SetActive(this.up, (bagList.Count > 0) && canshowUp);
                // Selecting an empty slot stores its pos, opens the bag to choose an imprint and
                // clears the right panel by passing null.
                this.itSelf.onClick = o =>
                {
                    NGUITools.SetActive(this.Select, true);
                    Singleton<ImpressMode>.Instance.currentPos = pos;
                    Singleton<ImpressBagView>.Instance.OpenView();
                    Singleton<ImpressView>.Instance.UpdateSelect();
                    Singleton<ImpressView>.Instance.UpdateRightItem(null);
                };
            }
        }

        public void SetSuo(bool state)
        {
            NGUITools.SetActive(this.Select, false);
            NGUITools.SetActive(this.suo, state);
            // A locked slot has its collider disabled so it cannot be clicked.
            this.itSelf.GetComponent<BoxCollider>().enabled = !state;
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            // The CommonIcon atlas is returned whether or not it holds the icon's sprite.
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            if ((atlas == null) || (atlas.GetSprite(iconId.ToString()) == null))
            {
                return Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return atlas;
        }
    }
}
