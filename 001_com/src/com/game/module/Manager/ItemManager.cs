/*
 * Draws goods into item slot objects and pools the slot templates. InitItemToObj picks the table
 * by item type and takes the icon id and colour from the row. It then sets the icon sprite, the
 * colour border and the backing, finding each child by ItemContainer's names and skipping any that
 * are missing. GetItemContainer and AddItemContainer share a stack of spare templates. Returned
 * templates are hidden and pushed, and are handed out again last in, first out, before a new one
 * is built.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// Shows goods in item slots: the icon (from the icon atlases), the colour frame and its
    /// backing, by the goods' table row; and keeps the spare slot templates that ItemContainer
    /// borrows its children from.
    /// </summary>
    public class ItemManager : Singleton<ItemManager>
    {
        /// <summary>Goods ids that show an empty or a locked slot.</summary>
        public uint EMPTY_ICON = 0;
        public uint LOCK_ICON = 1;

        private readonly Stack<GameObject> containers = new Stack<GameObject>();

        /// <summary>The atlas that holds the icon: CommonIcon1, then CommonIcon; null in neither.</summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            // Sprites are named by the icon id, so icon 1203 looks for a sprite named "1203".
            string name = iconId.ToString();
            // Order matters: an icon present in both atlases comes from CommonIcon1.
            foreach (string atlasName in new string[] { "CommonIcon1", "CommonIcon" })
            {
                UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(atlasName);
                if (atlas != null && atlas.GetSprite(name) != null)
                {
                    return atlas;
                }
            }
            return null;
        }

        public void InitItem(ItemContainer container, uint goodsId, byte type = 0)
        {
            // The container's goods are set first, so its GoodsInfo is current when it is passed
            // on.
            container.setGoods(goodsId);
            InitItemToObj(container.gameObject, goodsId, type, container.GoodsInfo);
        }

        /// <summary>A trump by its unique id, whose low 32 bits are its table id.</summary>
        public void InitItemByUId(GameObject go, uint uid, int type)
        {
            // uid goes through as the id, and type selects the table just as in InitItemToObj.
            InitItemToObj(go, uid, type);
        }

        /// <summary>type is an ItemType: the table the id is read from.</summary>
        public void InitItemToObj(GameObject go, uint id, int type, object info = null)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(go, ItemContainer.IC_ICON);
            int iconId = 0;
            int color = 0;
            // Empty and locked ids skip the table lookup. iconId stays 0, so the icon is cleared,
            // and colour stays 0 for the frames.
            if (id != EMPTY_ICON && id != LOCK_ICON)
            {
                switch ((ItemType)type)
                {
                    case ItemType.Equip:
                        SysEquipVo equip = BaseDataMgr.instance.getEquipVo(id);
                        if (equip != null) { iconId = equip.icon; color = equip.color; }
                        break;
                    case ItemType.Trump:
                        SysTrumpVo trump = BaseDataMgr.instance.GetSysTrump(id);
                        // Trumps take their first head picture as the icon and set no colour, so
                        // their frames use colour 0.
                        if (trump != null && trump.head_pic != null && trump.head_pic.Length > 0) { iconId = (int)trump.head_pic[0]; }
                        break;
                    case ItemType.Medal:
                        SysMedal medal = BaseDataMgr.instance.GetDataById<SysMedal>(id);
                        if (medal != null) { iconId = medal.icon; color = medal.color; }
                        break;
                    // Any type other than Equip, Trump or Medal reads the goods table.
                    default:
                        SysItemVo item = BaseDataMgr.instance.getGoodsVo(id);
                        if (item != null) { iconId = item.icon; color = item.color; }
                        break;
                }
            }
            if (icon != null)
            {
                // When no icon was found, or no row exists, the sprite is cleared instead of
                // keeping a previous goods' icon.
                if (iconId == 0)
                {
                    icon.atlas = null;
                    icon.spriteName = string.Empty;
                }
                else
                {
                    icon.SetItemIcon(iconId);
                }
            }
            UISprite border = NGUITools.FindInChild<UISprite>(go, ItemContainer.IC_COLOR_BORDER);
            if (border != null)
            {
                // Border and backing always come from the common atlas, with the frame names
                // chosen by colour.
                border.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                border.spriteName = UIUtils.getItemFrameNameByColor(color);
            }
            UISprite backing = NGUITools.FindInChild<UISprite>(go, ItemContainer.IC_EFFECT_BACKGROUND);
            if (backing != null)
            {
                backing.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                backing.spriteName = UIUtils.getItemFrameNameByColor2(color);
            }
        }

        /// <summary>A spare slot template, or a new empty one.</summary>
        public GameObject GetItemContainer()
        {
            if (this.containers.Count > 0)
            {
                // A reused template is shown again, since AddItemContainer hid it.
                GameObject go = this.containers.Pop();
                go.SetActive(true);
                return go;
            }
            // A new template holds the parts that ItemContainer.initContainer takes from it.
            GameObject template = new GameObject("ItemContainer");
            foreach (string part in new string[] { ItemContainer.IC_BACKGROUND, ItemContainer.IC_EFFECT_BACKGROUND, ItemContainer.IC_COLOR_BORDER, ItemContainer.IC_ICON, ItemContainer.IC_BIND, ItemContainer.IC_LV_TAG, ItemContainer.IC_HIGHTLIGHT, ItemContainer.IC_Right_ICon, ItemContainer.IC_Element, ItemContainer.IC_TYPE_TAG, ItemContainer.IC_DAY_TAG, ItemContainer.IC_Right_Value, ItemContainer.IC_NUM, "broken", ItemContainer.IC_TRANS, ItemContainer.IC_STAR })
            {
                GameObject child = new GameObject(part);
                child.transform.SetParent(template.transform, false);
                // The four text parts get UILabels, the star part gets no component, and every
                // other part gets a UISprite.
                if (part == ItemContainer.IC_Right_Value || part == ItemContainer.IC_NUM || part == "broken" || part == ItemContainer.IC_TRANS) child.AddComponent<UILabel>();
                else if (part != ItemContainer.IC_STAR) child.AddComponent<UISprite>();
            }
            return template;
        }

        public void AddItemContainer(GameObject container)
        {
            // Hidden while spare. The caller hands the object over, and GetItemContainer may later
            // give it to another user.
            container.SetActive(false);
            this.containers.Push(container);
        }
    }
}
