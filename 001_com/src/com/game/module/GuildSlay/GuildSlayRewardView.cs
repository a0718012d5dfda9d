/*
 * Builds one row per rank reward table entry, read from BaseDataMgr each time the tab opens. Rows
 * are clones of a hidden template, reused across openings. Each row's three goods slots show as
 * many goods as its entry has.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The rank rewards tab of GuildSlayView (its "reward" child): one row a reward table entry,
    /// with the ranks it covers and up to three goods.
    /// </summary>
    internal class GuildSlayRewardView : BaseView<GuildSlayRewardView>
    {
        private UIGrid grid;
        private GameObject itemObj;
        private readonly List<GameObject> items = new List<GameObject>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("list/grid");
            itemObj = FindChild("list/grid/item");
            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            List<SysGuildSlayRankRewardVo> list = BaseDataMgr.instance.GetDataListByType<SysGuildSlayRankRewardVo>();
            for (int i = items.Count; i < list.Count; i++)
            {
                items.Add(NGUITools.AddChild(grid.gameObject, itemObj));
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(i < list.Count);
                if (i >= list.Count) continue;
                items[i].name = "item_" + i.ToString().PadLeft(4, '0');
                NGUITools.FindInChild<UILabel>(items[i], "name").text = list[i].name;
                // A null goods array counts as no goods, so all three slots hide instead of
                // failing on Length.
                int count = list[i].goods == null ? 0 : list[i].goods.Length;
                // An entry with five goods shows only the first three.
                for (int j = 0; j < 3; j++)
                {
                    GameObject head = NGUITools.FindChild(items[i], "reward/Head" + (j + 1));
                    head.SetActive(j < count);
                    if (j >= count) continue;
                    ItemContainer item = head.GetComponent<ItemContainer>() ?? head.AddComponent<ItemContainer>();
                    item.initContainer();
                    // Each goods pair is [goods id, count]: goods[j][0] feeds setGoods and
                    // goods[j][1] the count.
                    item.setGoods(list[i].goods[j][0], 0, true);
                    item.setItemCount(list[i].goods[j][1], true);
                    item.updateGoodsSprite();
                }
            }
            // Lays out the grid once every row has been filled and shown or hidden.
            grid.Reposition();
        }
    }
}
