/*
 * Lists players by damage, one page at a time. Opening resets the shared GuildSlayMode list and
 * page counters, then asks GuildSlayControl for a page. Each UPDATE_PERSONAL_RANK from the mode
 * redraws the rows. Rows are clones of a hidden template, kept in items and reused across updates.
 * The "more" entry asks for the next page, and the mode's page counters decide whether it shows.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The players' damage ranking of the guild slay event, opened from GuildSlayView's bottom
    /// bar: opening asks for the first page, the "more" entry for the next one.
    /// </summary>
    internal class GuildSlayPersonalRankView : BaseView<GuildSlayPersonalRankView>
    {
        private UIGrid grid;
        private GameObject itemObj;
        private GameObject addMore;
        private readonly List<GameObject> items = new List<GameObject>();

        public override string url
        {
            get { return "UI/GuildSlay/GuildSlayPersonalRankView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => CloseView();
            grid = FindInChild<UIGrid>("list/grid");
            itemObj = FindChild("list/grid/item");
            // The template stays hidden; only its clones show rows.
            itemObj.SetActive(false);
            addMore = FindChild("list/grid/z");
            addMore.SetActive(false);
            // Asks for another page; the reply grows PersonalRankList, and the update event then
            // redraws the list.
            FindInChild<Button>("list/grid/z").onClick = o => Singleton<GuildSlayControl>.Instance.GetPersonalRank();
        }

        protected override void HandleAfterOpenView()
        {
            GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
            // Clearing first means the first reply starts from an empty list. With both counters
            // at 0, the "more" entry stays hidden until a reply sets them.
            mode.PersonalRankList.Clear();
            mode.Personal_Page = mode.Personal_PageSum = 0;
            Singleton<GuildSlayControl>.Instance.GetPersonalRank();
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
            if (code == GuildSlayMode.UPDATE_PERSONAL_RANK)
            {
                ShowList();
            }
        }

        private void ShowList()
        {
            GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
            List<PGuildSlayPersonalRank> list = mode.PersonalRankList;
            // Only grows: with 20 rows made and 30 entries, 10 clones are added. When there are
            // fewer entries, the extra rows are hidden in the next loop rather than destroyed.
            for (int i = items.Count; i < list.Count; i++)
            {
                items.Add(NGUITools.AddChild(grid.gameObject, itemObj));
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(i < list.Count);
                if (i >= list.Count) continue;
                // Zero padding makes name order match list order: item_0009 sorts before item_0010
                // as strings, whereas item_9 would sort after item_10, and "z" sorts after every
                // item_ name.
                items[i].name = "item_" + i.ToString().PadLeft(4, '0');
                NGUITools.FindInChild<UILabel>(items[i], "rank").text = list[i].rank.ToString();
                NGUITools.FindInChild<UILabel>(items[i], "name").text = list[i].name;
                NGUITools.FindInChild<UILabel>(items[i], "damage").text = list[i].damage.ToString();
            }
            // Page 1 of 3 shows the entry; page 3 of 3 hides it.
            addMore.SetActive(mode.Personal_Page < mode.Personal_PageSum);
            grid.Reposition();
        }
    }
}
