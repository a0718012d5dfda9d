/*
 * Fills one row of the roulette reward log with a player name line and a "won N × item" line,
 * using NGUI color tags inside the label text. There are two setInfo overloads. One takes a local
 * RouletteRewardLogVO and looks up the item name in the equipment or goods config. The other takes
 * a server PLuckyRouletteLog and gets both the name and the quality color from
 * GoodsConst.GetNameColor. The two labels found in Init must exist before either overload runs.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogItem : SimpleView
    {
        private RouletteRewardLogVO vo;

        private UILabel lab_name;
        private UILabel lab_reward;

        protected override void Init()
        {
            lab_name = this.FindInChild<UILabel>("name");
            lab_reward = this.FindInChild<UILabel>("reward");

            lab_name.color = ColorConst.mBlack_COLOR;
            lab_reward.color = Color.white;
        }

        // 更新UI
        public void setInfo(RouletteRewardLogVO vo)
        {
            this.vo = vo;

            string colorStr = "[ffffff]";

            // Rows for the local player get the brown tag instead of white; the match is by
            // display name string, not by any id.
            if (this.vo.playerName == MeVo.instance.Name)
            {
                colorStr = "[5b3818]";
            }

            lab_name.text = colorStr + this.vo.playerName;

            // This localized text is the fallback when no goods config is found; equipment ids are
            // looked up in the equip table, and every other id in the goods table.
            string lab_reward_Str = LanguageManager.GetWord("RouletteRewardLogItem_300");
            if (GoodsConst.IsEquip(vo.goodsID))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(vo.goodsID);
                lab_reward_Str = equipVo.name;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(vo.goodsID);
                if (itemVo != null)
                {
                    lab_reward_Str = itemVo.name;
                }
            }

            // "获得" item
            lab_reward.text = colorStr + LanguageManager.GetWord("RouletteRewardLogItem_100") + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + lab_reward_Str;

        }

        internal void setInfo(PLuckyRouletteLog vo)
        {
            string colorStr = "[9d7354]";

            if (vo.name == MeVo.instance.Name)
            {
                colorStr = "[5b3818]";
            }

            // The prefix keeps its own color and is closed with [-], so colorStr applies only to
            // the player name.
            lab_name.text = "[9d7354]" + LanguageManager.GetWord("RouletteRewardLogItem_400") + "[-]" + colorStr + vo.name;
            string lab_reward_Str; // "获得" item
            string goodsColorStr;
            GoodsConst.GetNameColor(vo.goodsId, out lab_reward_Str, out goodsColorStr);
            // [-] closes the row color before the item name, so the name takes the quality color
            // returned by GetNameColor.
            lab_reward.text = colorStr + LanguageManager.GetWord("RouletteRewardLogItem_100") + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + "[-]" + goodsColorStr + lab_reward_Str;
        }
    }

    // 奖励信息
    public class RouletteRewardLogVO
    {
        public string playerName;
        public uint goodsID;
        public uint num;
    }
}
