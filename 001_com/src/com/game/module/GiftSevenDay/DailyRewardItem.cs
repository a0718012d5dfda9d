/*
 * Fills one daily-reward row. The constructor finds the progress label, reads the row's name text,
 * attaches an ItemContainer and hides the hhhd marker. SetData then shows progress and the
 * player's job-specific reward and icon, and toggles hhhd.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class DailyRewardItem
    {



        GameObject hhhd;

        UILabel labReach;
        public ItemContainer itemContainer;
        public string name;
        public DailyRewardItem(GameObject obj)
        {

            labReach = NGUITools.FindInChild<UILabel>(obj, "reach");
            name = NGUITools.FindInChild<UILabel>(obj, "name").text;
            itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
            hhhd = NGUITools.FindChild(obj, "hhhd");
            hhhd.SetActive(false);
        }

        public void SetData(SysSevenDayRewardVo data, PSevenDayDailyReward achieve)
        {
            labReach.text = string.Format("({0}/{1})", achieve.n, achieve.max);
            // Green only when n equals max exactly, so a count above max such as 4/3 stays red.
            if (achieve.n == achieve.max)
            {
                labReach.color = ColorConst.GREEN_COLOR;
            }
            else
            {
                labReach.color = ColorConst.RED2_COLOR;
            }
            itemContainer.setTipsActive(false);
            // reward and icon are indexed by job minus one, so job 1 reads entry 0, and only the
            // first id/count pair of that job's list is shown.
            itemContainer.setGoods(data.reward[MeVo.instance.job - 1][0][0]);
            itemContainer.setItemCount(data.reward[MeVo.instance.job - 1][0][1]);
            itemContainer.SetBind(0);
            itemContainer.updateGoodsSprite();
            // Set after updateGoodsSprite, so the configured job icon replaces the sprite chosen
            // there.
            itemContainer.spriteIcon.atlas = Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(data.icon[MeVo.instance.job - 1]);
            itemContainer.spriteIcon.spriteName = data.icon[MeVo.instance.job - 1].ToString();

            // hhhd shows when state is 1 and type is at most openDays; type 3 with openDays 2
            // stays hidden.
            hhhd.SetActive(achieve.state == 1 && data.type <= Singleton<GiftSevenDayMode>.Instance.Info.openDays);

        }

    }
}
