/*
 * Shows the player's arena standing and one row per nearby rival, all read from the ArenaMode
 * singleton. Opening the window requests fresh data. While the handler is registered, every
 * dataUpdated event from ArenaMode calls DataUpdated, which rebuilds the whole list through
 * Refresh. HandleAfterOpenView does the same right after opening. Rows are copies of one hidden
 * template; they are kept between refreshes and reused by their index name.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>The arena window: the player's rank, best rank and the rivals near his rank, each with a challenge button.</summary>
    public class ArenaView : BaseView<ArenaView>
    {
        private UILabel rank;
        private UILabel bestRank;
        private UIGrid rivals;
        private GameObject rivalItem;

        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        protected override void Init()
        {
            rank = FindInChild<UILabel>("rank");
            bestRank = FindInChild<UILabel>("bestRank");
            rivals = FindInChild<UIGrid>("rivals");
            rivalItem = FindChild("rivals/item");
            // Kept inactive so the template itself never shows as a rival; only its copies are
            // switched on in Refresh.
            rivalItem.SetActive(false);
        }

        /// <summary>Opens the window and asks for the player's standing.</summary>
        public void OpenArenaMainView()
        {
            OpenView();
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be matched by CancelUpdateHandler, or ArenaMode keeps calling this view after
            // it is closed.
            Singleton<ArenaMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Refresh();
        }

        public override void DataUpdated(object sender, int code)
        {
            // The code is ignored: any change redraws the whole window.
            Refresh();
        }

        /// <summary>A row a rival (the template's copies, named by their index); rows beyond the list are hidden.</summary>
        private void Refresh()
        {
            ArenaMode mode = Singleton<ArenaMode>.Instance;
            rank.text = mode.myArenaVo.rank.ToString();
            bestRank.text = mode.myArenaVo.bestRank.ToString();
            // Rows are looked up by their index name, so row i always shows nearList[i].
            for (int i = 0; i < mode.nearList.Count; i++)
            {
                PHeroes rival = mode.nearList[i];
                GameObject row = NGUITools.FindChild(rivals.gameObject, i.ToString());
                // When no row exists yet for this index, one is cloned from the template and named
                // by the index, so the next refresh finds and reuses it.
                if (row == null)
                {
                    row = NGUITools.AddChild(rivals.gameObject, rivalItem);
                    row.name = i.ToString();
                }
                row.SetActive(true);
                NGUITools.FindInChild<UILabel>(row, "name").text = ArenaMode.GetChallengerName(rival.sex, rival.roleId, rival.name);
                NGUITools.FindInChild<UILabel>(row, "rank").text = rival.pos.ToString();
                NGUITools.FindInChild<UILabel>(row, "fight").text = rival.fightpoint.ToString();
                // Copied into a local so each button's handler keeps the position of its own row.
                ushort pos = rival.pos;
                NGUITools.FindInChild<Button>(row, "btn_challenge").onClick = go => Singleton<ArenaControl>.Instance.ReqChallenge(pos);
            }
            // Hides leftover rows from an earlier, longer list, and stops at the first index with
            // no row, so rows must stay numbered without gaps. For example, going from 5 rivals to
            // 3 hides rows 3 and 4 and stops at 5.
            for (int i = mode.nearList.Count; NGUITools.FindChild(rivals.gameObject, i.ToString()) != null; i++)
            {
                NGUITools.FindChild(rivals.gameObject, i.ToString()).SetActive(false);
            }
            // Re-lays the grid after rows were added, shown or hidden.
            rivals.Reposition();
        }
    }
}
