/*
 * Shows the outcome of a brave duel: a title chosen by the result code, the score labels, and one
 * icon for each rewarded goods entry. BraveDuelMode.UpdateResult calls OpenView with the server
 * message, which is stored before the base open so HandleAfterOpenView can fill the labels from
 * it. The BattleResultAutoGoCity component on the view is given a callback that calls the
 * control's FightEnd.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using OpenLevelEnum = OpenLevelLimitManager.OpenLevelEnum;
using com.game.manager;
using com.game.utils;

namespace com.game.module.BraveDuel
{
    class BraveDuelResultView : BaseView<BraveDuelResultView>
    {
        UILabel labJifen;
        UILabel labPhase;
        UILabel labTitle;
        UIGrid grid;
        /// <summary>
        /// Hidden template that is cloned once for each reward entry.
        /// </summary>
        GameObject rewardTemp;
        BattleResultAutoGoCity autoGoCity;
        BraveDuelBattleResultMsg_111_8 data;

        public override string url
        {
            get
            {
                return "UI/BraveDuel/BraveDuelResultView.assetbundle";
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
            autoGoCity.callBack = () => Singleton<BraveDuelControl>.Instance.FightEnd();
            labJifen = this.FindInChild<UILabel>("jifen");
            labPhase = this.FindInChild<UILabel>("phase");
            labTitle = this.FindInChild<UILabel>("title");
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            rewardTemp.SetActive(false);
        }

        public void OpenView(BraveDuelBattleResultMsg_111_8 _data)
        {
            // Must be set before base.OpenView, because the after-open handler reads it.
            this.data = _data;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Codes 1 to 3 each set their own text and color, and any other code leaves the title
            // unchanged.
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
                    // Unity colors take components from 0 to 1, so each byte value is divided by
                    // 255.
                    labTitle.color = new Color(243/255f, 152/255f, 0/255f);
                    break;
            }

            labJifen.text = data.win.ToString();
            // The format text takes winScore and killScore as its two arguments.
            labPhase.text = string.Format(LanguageManager.GetWord("BraveDuelResultView_100"), data.winScore, data.killScore);
            // Each entry's key is the goods id, and its val is the count shown on the icon.
            foreach (var counterVo in data.goodsList)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);
                ItemContainer icon = item.AddMissingComponent<ItemContainer>().initContainer();
                icon.setGoods(counterVo.key, 0, true, 0);
                icon.setItemCount(counterVo.val, true);
                icon.updateGoodsSprite();
            }
            grid.Reposition();
        }
    }
}
