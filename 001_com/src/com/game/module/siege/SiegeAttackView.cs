/*
 * Shows the player's siege badge count, four daily reward items and a ranking of guild badge
 * commits. Init reads SysSiegeRewardVo data: entry 0 supplies the reward slots and entry 1
 * supplies the first title icon. Update calls SiegeMode.RefreshRank at most once a second.
 * UpdateHandler redraws the ranking on code 2 and the badge label on code 4. The attack button is
 * hidden in Init, and when clicked it checks the badge count and state before opening
 * SiegeConfirmView.
 */
using System.Collections.Generic;

using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;

namespace com.game.module.siege
{
    public class SiegeAttackView : BaseView<SiegeAttackView>
    {
        UILabel num;
        Button btn_repair;

        UIGrid rewardGrid;
        UIGrid msgGrid;

        List<PCustomDataType.PGuildSiegeCommitRank> rankList;
        GameObject rank;
        GameObject gridTitle;
        UISprite titleFir;
        UISprite titleSec;
        List<SysSiegeRewardVo> list;

        public SiegeAttackView()
        {
            // Taken at construction, then re-read from SiegeMode on each ranking redraw.
            rankList = Singleton<SiegeMode>.Instance.rankList;
        }

        protected override void Init()
        {
            // Init indexes list[0] and list[1], so at least two reward entries are required.
            list = BaseDataMgr.instance.GetDataListByType<SysSiegeRewardVo>();

            num = FindInChild<UILabel>("num");
            btn_repair = FindInChild<Button>("btn_attack");
            btn_repair.SetActive(false);
            btn_repair.onClick = OnBut;
            rewardGrid = FindInChild<UIGrid>("grid");
            gridTitle = FindChild("gridtitle");
            titleFir = FindInChild<UISprite>("gridtitle/0");
            titleSec = FindInChild<UISprite>("gridtitle/1");
            // Only the first title sprite is set here, from the first value of list[1].title.
            titleFir.spriteName = list[1].title[0].ToString();
            titleFir.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon");
            msgGrid = FindInChild<UIGrid>("scrollview/grid");
            rank = FindChild("scrollview/grid/0");
            // Row "0" is hidden and used as the prefab for ranking rows.
            rank.SetActive(false);

            // Slots named "0" to "3" each take daily[i] as a pair of goods id and count.
            for (int i = 0; i < 4; i++)
            {
                ItemContainer container = NGUITools.FindChild(rewardGrid.gameObject, i.ToString()).AddComponent<ItemContainer>();
                container.initContainer();
                container.setGoods(list[0].daily[i][0]);
                container.setItemCount(list[0].daily[i][1]);
                container.updateGoodsSprite();
            }
        }
        protected override void HandleAfterOpenView()
        {
            num.text = Singleton<SiegeMode>.Instance.badgeNum.ToString();
        }
        private void OnBut(GameObject go)
        {
            // Zero badges and a non-zero state each show their own message, and only when both
            // checks pass does the confirm view open.
            if (Singleton<SiegeMode>.Instance.badgeNum == 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SiegeAttackView_100"));
                return;
            }
            if (Singleton<SiegeMode>.Instance.state != 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SiegeAttackView_200"));
                return;
            }
            Singleton<SiegeConfirmView>.Instance.ShowView(go);
        }

        private void UpdateRank()
        {
            rankList = Singleton<SiegeMode>.Instance.rankList;
            if (rankList != null)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    // Rows are reused by name. For i = 0 this finds the hidden template itself,
                    // which is then shown.
                    GameObject go = NGUITools.FindChild(msgGrid.gameObject, i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(msgGrid.gameObject, rank);
                    }
                    go.name = i.ToString();
                    go.SetActive(true);
                    NGUITools.FindInChild<UILabel>(go, "name").text = rankList[i].guildName;
                    NGUITools.FindInChild<UILabel>(go, "rank").text = rankList[i].pos.ToString();
                    NGUITools.FindInChild<UILabel>(go, "num").text = rankList[i].num.ToString();

                    // Odd rows (1, 3, 5, ...) switch their background to liebiaodi1.
                    if (i % 2 == 1 || i == 1)
                    {
                        NGUITools.FindInChild<UISprite>(go, "bg").spriteName = "liebiaodi1";
                    }
                }
                if (msgGrid != null)
                    msgGrid.Reposition();
            }
        }
        private void UpdateBadge()
        {
            num.text = Singleton<SiegeMode>.Instance.badgeNum.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated += UpdateHandler;
        }


        public override void CancelUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated -= UpdateHandler;
        }

        public void UpdateHandler(object sender, int code)
        {
            // Code 4 refreshes the badge, code 2 refreshes the ranking, and other codes are
            // ignored.
            switch (code)
            {
                case 4:
                    UpdateBadge();
                    break;
                case 2:
                    UpdateRank();
                    break;
            }
        }

        /// <summary>
        /// Starting at -1 makes the first Update after open request at once.
        /// </summary>
        private float lastTime = -1;  //上一次请求时间
        public override void Update()
        {
            // Time.time is in seconds, so requests are spaced more than one second apart.
            if (Time.time - lastTime > 1)
            {
                lastTime = Time.time;
                Singleton<SiegeMode>.Instance.RefreshRank();
            }
        }
    }
}
