/*
 * Shows a qualifying battle's result from a 65_10 message: a title chosen by result code, the
 * score change, wins over battles fought and the item rewards. OpenView(msg) stores the message
 * before opening, so HandleAfterOpenView can read it. The AutoGoCity component ends the fight
 * through KingWarControl.FightEnd when its callback runs.
 */
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarResultView : BaseView<KingWarResultView>
    {
        UILabel labJifen;
        UILabel labPhase;
        UILabel labTitle;
        UIGrid grid;
        GameObject rewardTemp;
        BattleResultAutoGoCity autoGoCity;
        KingWarQualifyBattleResultMsg_65_10 data;

        public override string url
        {
            get { return "UI/KingWar/KingWarResultView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            autoGoCity.callBack = () =>
            {
                Singleton<KingWarControl>.Instance.FightEnd();
            };
            labJifen = this.FindInChild<UILabel>("jifen");
            labPhase = this.FindInChild<UILabel>("phase");
            labTitle = this.FindInChild<UILabel>("title");
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template item stays hidden and serves only as the source for the cloned reward
            // entries.
            rewardTemp.SetActive(false);
        }

        public void OpenView(KingWarQualifyBattleResultMsg_65_10 _data)
        {
            data = _data;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Results 1, 2 and 3 each set their own text and colour. Any other value leaves the
            // title unchanged.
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
                    labTitle.color = new Color(243f / 255f, 152f / 255f, 0);
                    break;
            }
            // The [09C600] tag gives the text the same colour for a gain or a loss, and only the
            // sign follows isScoreInc. For example, a loss of 15 reads [09C600]-15.
            labJifen.text = "[09C600]" + (data.isScoreInc ? "+" : "-") + data.score;
            // For example, 3 wins in 5 battles reads 3/5.
            labPhase.text = string.Format("{0}/{1}", data.win, data.times);

            GameObject go;
            ItemContainer itemC;
            foreach (var item in data.itemReward)
            {
                // Each reward gets its own active copy of the template under the grid. Its id,
                // count, bind state and icon are then set.
                go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                itemC = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                itemC.setGoods(item.id); //设置物品Id
                itemC.setItemCount(item.count, true); //设置数量        
                itemC.SetBind(item.bind);
                itemC.updateGoodsSprite();
            }
            // Lays out the clones once all of them have been added.
            grid.Reposition();
        }
    }
}
