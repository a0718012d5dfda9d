/*
 * Shows the guild war ranking in eight fixed rows, each paired with a reward entry chosen by rank
 * position and the player's level bracket. Init collects the distinct reward levels from
 * SysGuildRankRewardVo config and wraps the children scrollView/tb/0 to 7 as hidden
 * GuildWarRankItem rows. It then shows the "none" placeholder and requests the ranking. The code 9
 * reply from GuildBattleMode then fills one row per entry, indexed by the entry's position.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuildBattle
{
    internal class GuildBattleRankView : BaseView<GuildBattleRankView>
    {
        private List<GuildWarRankItem> rankList;
        private GameObject none;
        private List<SysGuildRankRewardVo> rankRewardVos;
        /// <summary>
        /// Distinct level values from the reward config, in config order, used to bracket the
        /// player's level.
        /// </summary>
        private List<int> ranRewardLevels;
        private const byte MaxCount = 8;

        public GuildBattleRankView()
        {
                rankList = new List<GuildWarRankItem>();
        }

        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildBattleRank.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            rankRewardVos = BaseDataMgr.instance.GetDataListByType<SysGuildRankRewardVo>();
            ranRewardLevels = new List<int>();

            // IndexOf skips levels already seen, so each level appears once even if many reward
            // rows share it.
            for (int i = 0; i < rankRewardVos.Count; i++)
            {
                if (ranRewardLevels.IndexOf(rankRewardVos[i].level) == -1)
                {
                    ranRewardLevels.Add(rankRewardVos[i].level);
                }
            }

            this.FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate(obj => { this.CloseView();});

            rankList.Clear();

            // All eight rows are built and hidden up front. Rows with no ranking entry stay
            // hidden.
            for (int i = 0; i < MaxCount; i++)
			{
                GuildWarRankItem item = new GuildWarRankItem();
			    item.buildView(this.FindChild("scrollView/tb/" + i));
                item.Hide();
                rankList.Add(item);
			}

            this.FindInChild<Button>("rule").onPress = new UIWidgetContainer.BoolDelegate((go, state) =>{ RulesView.instance.ShowWindow(75); });
            none = this.FindChild("none");
            none.SetActive(true);

            Singleton<GuildBattleControl>.Instance.GetGuildWarRank();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }


        /// <summary>
        /// Maps the player's level to a bracket with GameConst.GetLevelFromList, then returns the
        /// first reward entry whose id equals the rank position and whose level equals that
        /// bracket, or null if none matches.
        /// </summary>
        private SysGuildRankRewardVo getRewardVo(int pos)
        {
            int level = GameConst.GetLevelFromList(MeVo.instance.Level, ranRewardLevels);
            for (int i = 0; i < rankRewardVos.Count; i++)
            {
                if (rankRewardVos[i].id == pos && rankRewardVos[i].level == level)
                {
                    return rankRewardVos[i];
                }
            }
            return null;
        }


        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 9:
                    List<PGuildWarRank> list = (List<PGuildWarRank>)param;
                    // The placeholder is visible only when the ranking is empty.
                    none.SetActive(list.Count <= 0);
                    foreach (var item in list)
                    {
                        // Positions are 1-based and rows 0-based: position 1 fills row 0, and the
                        // reward lookup uses the original position.
                        int pos = item.pos - 1;
                        rankList[pos].SetInfo(item, getRewardVo(item.pos));
                        rankList[pos].Show();
                    }
                    break;
            }
        }

    }

}
