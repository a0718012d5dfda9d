/*
 * Shows the outcome of a PVP duel from the result message stored in PVPDuelMode: a title chosen by
 * the result code, the score change with an optional streak bonus, the times value and a grid of
 * reward items. Init wires the auto-return component so that its callback ends the fight through
 * PVPDuelControl, and it hides the grid's item template. Each open builds reward entries by
 * cloning that template, with the dragon-card entry first when present, and then repositions the
 * grid.
 */
using com.game.module.test;
using Proto;
using PCustomDataType;
using System;
using UnityEngine;
using com.game.Public;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;

namespace Com.Game.Module.PvpDuel
{
    /// <summary>
    /// PVP欢乐斗系统胜利失败界面
    /// </summary>
    class PvPDuelResultView : BaseView<PvPDuelResultView>
    {
        private UILabel labJifen;
        private UILabel labTimes;
        private UILabel labTitle;


        private UIGrid grid;
        private GameObject rewardTemp;
        private BattleResultAutoGoCity autoGoCity;

        public override string url
        {
            get
            {
                return "UI/PvpDuel/PVPDuelResultView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.BattleView;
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            autoGoCity = FindChild("AutoGoCity").AddMissingComponent<BattleResultAutoGoCity>();
            // Whenever BattleResultAutoGoCity invokes this callback, control passes to
            // PVPDuelControl.FightEnd.
            autoGoCity.callBack = () =>
            {
                (Singleton<PVPDuelControl>.Instance).FightEnd();
            };

            labJifen = this.FindInChild<UILabel>("jifen");
            labTimes = this.FindInChild<UILabel>("times");
            labTitle = this.FindInChild<UILabel>("title");

            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = this.FindChild("grid/item");
            // The template stays inactive and serves only as the source for clones, so it never
            // shows as a reward itself.
            rewardTemp.SetActive(false);
        }


        protected override void HandleAfterOpenView()
        {
            PvpDuelBattleResultMsg_36_9 data = (Singleton<PVPDuelMode>.Instance).Result;
            // Codes 1, 2 and 3 each set their own text and colour (yellow, white and orange). Any
            // other code leaves the title unchanged.
            switch (data.result)
            {
                case 1:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");
                    labTitle.color = new Color(243 / 255f, 152 / 255f, 0 / 255f);
                    break;
                default: break;
            }
            // Worked example: scoreOperate 1, score 20 and winningStreakScore 5 give
            // "[09C600]+20", followed by the localized streak text and "[09C600]+5[-])". Any
            // scoreOperate other than 1 shows "-", and a streak of 0 appends nothing.
            labJifen.text = "[09C600]" + (data.scoreOperate == 1 ? "+" : "-") + data.score + (data.winningStreakScore > 0 ? string.Format(LanguageManager.GetWord("PvPDuelResultView_500") + "[09C600]{0}[-])", "+" + data.winningStreakScore) : string.Empty);
            labTimes.text = data.times + "";


            // The dragon card uses a fixed goods id, carries the message's count and is added
            // before the item rewards, so it comes first in the grid.
            if (data.dragonCard > 0)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);
                ItemContainer container = item.AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods((UInt32)900011);
                container.setItemCount(data.dragonCard);
                container.updateGoodsSprite();
            }



            foreach (PGoodsSimple simple in data.itemReward)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);
                ItemContainer container = item.AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods(simple.id);
                container.setItemCount(simple.count);
                container.SetBind(simple.bind);
                container.updateGoodsSprite();
            }
            // Reposition lays out the newly added clones, which were only attached as children
            // above.
            grid.Reposition();
        }
    }
}
