/*
 * Drives one row of the imprint bag list. The view wraps each row's GameObject in this class, and
 * SetDate fills the labels, icon and frame from the item config and the owned goods. A click on
 * the row does one of two things. If an imprint of the same item is already equipped on the
 * current fighting spirit, it shows a warning. Otherwise it asks the server to put this goods on
 * and closes the bag.
 */
namespace com.game.module.FightAwake
{
    using Com.Game.Module.Manager;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using PCustomDataType;
    using UnityEngine;

    public class ImpressBagItem
    {
        /// <summary>
        /// Row's own Button. Its onClick is reassigned on every SetDate call, so only the last
        /// goods filled in is acted on.
        /// </summary>
        private Button itSelf;
        private UILabel lv;
        private UILabel name;
        private UILabel num;
        private UILabel property;
        private ItemContainer icon;
        private UISprite effect;
        private GameObject obj;
        /// <summary>
        /// Instance id of the goods (PGoods.id), sent in the put-on request.
        /// </summary>
        private uint goodsId;
        /// <summary>
        /// Item config id, checked against the equipped imprints' goodsId before putting on.
        /// </summary>
        private int VoId;

        public ImpressBagItem(GameObject go)
        {
            this.obj = go;
            this.itSelf = this.obj.GetComponent<Button>();
            this.lv = NGUITools.FindInChild<UILabel>(this.obj, "lv");
            this.name = NGUITools.FindInChild<UILabel>(this.obj, "name");
            this.num = NGUITools.FindInChild<UILabel>(this.obj, "num");
            this.property = NGUITools.FindInChild<UILabel>(this.obj, "property");
            // The view makes a new wrapper for every row on every refresh, so the row's
            // ItemContainer is added only once.
            this.icon = NGUITools.FindChild(this.obj, "icon").AddMissingComponent<ItemContainer>().initContainer();
            this.effect = NGUITools.FindInChild<UISprite>(this.obj, "effect");
        }

        public void SetDate(SysItemVo vo, PGoods goods = null)
        {
            // The level label and icon show only when both vo and goods are given. With either one
            // null nothing else changes, so name, count and property keep their earlier text.
            NGUITools.SetActive(this.lv, (vo != null) && (goods != null));
            this.icon.SetActive((vo != null) && (goods != null));
            if (vo != null)
            {
                if (goods != null)
                {
                    this.goodsId = goods.id;
                    this.VoId = vo.id;
                    this.name.text = vo.name;
                    this.name.color = GoodsConst.GetColor((uint) vo.id);
                    this.num.text = goods.count.ToString();
                    this.lv.text = string.Format("[9d7354]{0}[-]", "Lv" + goods.imprintLvl);
                    this.icon.setGoods(goods.goodsId, goods.id, true, 0);
                    this.icon.setItemCount(goods.count, true, false);
                    // With its collider off the icon takes no touches itself, which leaves clicks
                    // to the row's Button.
                    this.icon.GetComponent<BoxCollider>().enabled = false;
                    this.icon.updateGoodsSprite(true);
                    // Frame sprite name is the color's frame name with "1" appended.
                    this.effect.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
                    // The imprint config row is looked up with the same id as the item. In grow[0]
                    // the code reads index 0 as the attribute key suffix and index n as the bonus,
                    // so a level-3 imprint shows grow[0][3] after the attribute name.
                    SysImprinting imprintVo = BaseDataMgr.instance.GetDataById<SysImprinting>((uint) vo.id);
                    this.property.text = string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("Role.Attr" + imprintVo.grow[0][0])) + string.Format("[09C600]{0}[-]", " +" + imprintVo.grow[0][goods.imprintLvl]);
                    this.itSelf.onClick = o => {
                        // Equipped imprints are matched by item id (VoId), not by instance id.
                        if (Singleton<ImpressMode>.Instance.CurPFightSpirit.list.Find(e => e.goodsId == this.VoId) != null)
                        {
                            MessageManager.Show(LanguageManager.GetWord("ImpressBagView_100"), MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            // Sends the current fighting spirit's level, the selected slot and
                            // this goods' instance id. The reply arrives in
                            // ImpressControl.Fun_130_6, but the bag closes right away without
                            // waiting for it.
                            Singleton<ImpressControl>.Instance.GetImprintPuton(Singleton<ImpressMode>.Instance.CurPFightSpirit.fsLvl, (byte) Singleton<ImpressMode>.Instance.currentPos, this.goodsId);
                            Singleton<ImpressBagView>.Instance.CloseView();
                        }
                    };
                }
            }
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if ((atlas == null) || (atlas.GetSprite(iconId.ToString()) == null))
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return atlas;
        }
    }
}
