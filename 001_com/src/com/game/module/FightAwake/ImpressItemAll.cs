/*
 * Fills one display row for an imprint item from its SysItemVo. The constructor caches the row's
 * labels, sprite and ItemContainer, and SetDate writes the name, icon, container and the first
 * growth attribute of the matching SysImprinting record. Icon atlases come from
 * GetAtlasFromeIconId, which prefers CommonIcon1 and falls back to CommonIcon.
 */
namespace com.game.module.FightAwake
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using UnityEngine;

    public class ImpressItemAll
    {
        private UILabel lv;
        private UILabel name;
        private UILabel property;
        private UISprite icon;
        private ItemContainer item;
        private GameObject obj;
        private uint goodsId;

        public ImpressItemAll(GameObject go)
        {
            this.obj = go;
            // Attaches and initialises the ItemContainer once; building the row again on the same
            // object reuses it.
            NGUITools.FindChild(this.obj, "item").AddMissingComponent<ItemContainer>().initContainer();
            this.item = NGUITools.FindChild(this.obj, "item").GetComponent<ItemContainer>();
            this.lv = NGUITools.FindInChild<UILabel>(this.obj, "lv");
            this.name = NGUITools.FindInChild<UILabel>(this.obj, "name");
            this.property = NGUITools.FindInChild<UILabel>(this.obj, "property");
            this.icon = NGUITools.FindInChild<UISprite>(this.obj, "icon");
        }

        public void SetDate(SysItemVo vo)
        {
            this.name.text = vo.name;
            this.name.color = GoodsConst.GetColor((uint) vo.id);
            this.icon.atlas = this.GetAtlasFromeIconId((uint) vo.icon);
            this.icon.spriteName = vo.icon.ToString();
            this.item.setGoods((uint) vo.id, 0, true, 0);
            // The container's collider is switched off so the row's icon takes no clicks.
            this.item.GetComponent<BoxCollider>().enabled = false;
            this.item.updateGoodsSprite(true);
            this.item.spriteIcon.atlas = this.GetAtlasFromeIconId((uint) vo.icon);
            // When the chosen atlas has no sprite for this icon, a fixed sprite name is shown
            // instead.
            if (this.item.spriteIcon.atlas.GetSprite(vo.icon.ToString()) == null)
            {
                this.item.spriteIcon.spriteName = "100000";
            }
            SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>((uint) vo.id);
            // Builds NGUI colour-tagged text from the first grow entry, read as an attribute key
            // and a value; with grow[0] = {3, 50} it shows the word for Role.Attr3 followed by
            // +50. A SysImprinting record must exist for the item id and must have at least one
            // grow entry.
            this.property.text = string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("Role.Attr" + dataById.grow[0][0])) + string.Format("[09C600]{0}[-]", " +" + dataById.grow[0][1]);
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon1");
            // CommonIcon1 is used only when it is loaded and holds the sprite; otherwise
            // CommonIcon is tried, and CommonIcon is returned even when it also lacks the sprite.
            if ((atlas == null) || (atlas.GetSprite(iconId.ToString()) == null))
            {
                UIAtlas atlas2 = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                if ((atlas2 == null) || (atlas2.GetSprite(iconId.ToString()) == null))
                {
                    return Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                }
                return atlas2;
            }
            return atlas;
        }
    }
}
