/*
 * Follows the same paging pattern as the players' ranking, but over guilds. Opening clears the
 * mode's guild rank data through ClearRank and requests a page. UPDATE_RANK redraws reused row
 * clones, and the "more" entry shows while Page is below PageSum.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The guilds' ranking tab of GuildSlayView (its "rank" child): opening asks for the first
    /// page, the "more" entry for the next one; each row shows rank, guild, damage and badge.
    /// </summary>
    internal class GuildSlayRankView : BaseView<GuildSlayRankView>
    {
        private UIGrid grid;
        private GameObject itemObj;
        private GameObject addMore;
        private readonly List<GameObject> items = new List<GameObject>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("list/grid");
            itemObj = FindChild("list/grid/item");
            itemObj.SetActive(false);
            addMore = FindChild("list/grid/z");
            addMore.SetActive(false);
            // Requests the next page; the redraw happens only when the mode raises UPDATE_RANK.
            FindInChild<Button>("list/grid/z").onClick = o => Singleton<GuildSlayControl>.Instance.GetRankList();
        }

        protected override void HandleAfterOpenView()
        {
            // Reset before the request, so the first reply is not added to rows from a previous
            // opening.
            Singleton<GuildSlayMode>.Instance.ClearRank();
            Singleton<GuildSlayControl>.Instance.GetRankList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == GuildSlayMode.UPDATE_RANK)
            {
                ShowList();
            }
        }

        private void ShowList()
        {
            GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
            List<PGuildSlayRank> list = mode.RankList;
            // Row objects are only ever added; surplus ones are hidden in the loop below.
            for (int i = items.Count; i < list.Count; i++)
            {
                items.Add(NGUITools.AddChild(grid.gameObject, itemObj));
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(i < list.Count);
                if (i >= list.Count) continue;
                items[i].name = "item_" + i.ToString().PadLeft(4, '0');
                // The rank column shows pos from the reply.
                NGUITools.FindInChild<UILabel>(items[i], "rank").text = list[i].pos.ToString();
                NGUITools.FindInChild<UILabel>(items[i], "name").text = list[i].name;
                NGUITools.FindInChild<UILabel>(items[i], "damage").text = list[i].damage.ToString();
                // The mode draws the badge into the row's badge child.
                mode.SetGuildBadge(NGUITools.FindChild(items[i], "badge"), list[i].badge);
            }
            // With Page 0 and PageSum 0 the entry hides; at Page 2 of 5 it shows.
            addMore.SetActive(mode.Page < mode.PageSum);
            grid.Reposition();
        }
    }
}
