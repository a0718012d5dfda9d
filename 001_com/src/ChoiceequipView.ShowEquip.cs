/*
 * Fills the equipment detail panel from pgoods and the equipment table row for its goodsId, or
 * hides the panel when nothing is picked. It colors the name by quality and lights one star per
 * star level. It picks one attribute for the base row and repeats a fifth of it on one row per
 * star, then sets the icon and lays out the tables again.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using UnityEngine;

/// <summary>
/// The detail panel of the picked equipment (pgoods), drawn as WingEquipView draws one piece:
/// name in its quality color, filled stars, the base attribute, one 20% row per star, the text.
/// </summary>
public partial class ChoiceequipView
{
    void ShowEquip()
    {
        showequip.SetActive(pgoods != null);
        if (pgoods == null) return;
        SysEquipVo gs = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
        name.text = string.Format(GoodsConst.ConvertColorFormat(gs.color), gs.name);
        claim.text = string.Empty;
        // With 5 star children and star 3, children 0 to 2 get the lit sprite and children 3 and 4
        // the unlit one.
        for (int i = 0; i < refinestar.transform.childCount; i++)
            refinestar.transform.GetChild(i).GetComponent<UISprite>().spriteName = pgoods.star >= i + 1 ? "star02" : "star01";
        string propertyName = null;
        uint propertyValue = 0, propertyType = 0, valueShowType = 0;
        // When several attributes are positive, the last one the loop meets wins; with none, the
        // name stays null and the rows show no name.
        foreach (KeyValuePair<PropertyConst, int> kvp in GoodsConst.GetEquipProperty(pgoods))
        {
            if (kvp.Value > 0)
            {
                propertyName = PlayerConst.getPropertyNameById(kvp.Key);
                propertyValue = (uint)kvp.Value;
                valueShowType = (uint)kvp.Key;
            }
        }
        // A positive value in the first extra_attr row replaces the pick, with its columns 0, 1
        // and 2 feeding the property id, type and value.
        if (gs.extra_attr.Length > 0 && gs.extra_attr[0][2] > 0)
        {
            propertyName = PlayerConst.getPropertyNameById((PropertyConst)gs.extra_attr[0][0]);
            valueShowType = (uint)gs.extra_attr[0][0];
            propertyType = (uint)gs.extra_attr[0][1];
            propertyValue = (uint)gs.extra_attr[0][2];
        }
        baseattr.text = "[9d7354]" + propertyName + "：[09c600]" + VoUtils.GetAttrValue(valueShowType, propertyType, propertyValue) + "[-]";
        for (int j = 0; j < addattrs.Count; j++)
        {
            addattrs[j].gameObject.SetActive(j < pgoods.star);
            // The 0.2 product is truncated by the cast: a base value of 153 gives 30.6, shown as
            // 30.
            addattrs[j].text = "[9d7354]" + propertyName + "：[09c600]" + VoUtils.GetAttrValue(valueShowType, propertyType, (uint)(propertyValue * 0.2)) + "[-]";
        }
        shuoming.text = gs.desc;
        aattr.Reposition();
        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
        ic.setGoods(pgoods.goodsId, 0, true);
        ic.SetBind(0);
        ic.setTipsActive(false);
        ic.updateGoodsSprite(true);
        table.Reposition();
    }
}
