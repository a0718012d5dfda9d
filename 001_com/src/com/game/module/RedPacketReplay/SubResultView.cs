/*
 * Shows the outcome of a red packet round: the total, how many packets were taken out of how many,
 * and each taker's name and silver. The item rows come from the prefab and are found once at init.
 * UpdateInfo fills as many rows as there are takers and hides the rest. When every packet has been
 * taken, the countdown label names the player who got the most silver. No countdown callback is
 * set, so the base class starts no timer here.
 */
using Com.Game.Module.Manager;
using com.game.Public.core;
using System.Collections.Generic;

using UnityEngine;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.RedPacketReplay
{
    class SubResultView : SubRedPacketReplayBaseView<SubResultView>
    {
        private UILabel labelTotal;
        private UILabel labelGetNum;
        private List<GameObject> listPlayer;
        private string nameBest;

        public SubResultView()
        {
            nameBest = string.Empty;
        }

        protected override void init()
        {
            base.init();
            labelTotal = NGUITools.FindInChild<UILabel>(this.Go, "redpacket/total");
            labelGetNum = NGUITools.FindInChild<UILabel>(this.Go, "redpacket/getNum");

            listPlayer = new List<GameObject>();
            Transform childs = NGUITools.FindInChild<Transform>(this.Go, "redpacket/items");
            // Every existing child of redpacket/items becomes a result row, so the row count is
            // fixed by the prefab. Each icon gets the same sprite.
            foreach (Transform child in childs)
            {
                listPlayer.Add(child.gameObject);

                UISprite icon = NGUITools.FindInChild<UISprite>(child.gameObject, "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = ((uint)900035).ToString();
            }

        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();
            // The base setCdText does nothing here, so this is what clears any text left from a
            // previous show.
            this.txtCountDown.text = string.Empty;
        }

        /// <summary>
        /// item1 is the total, item2 the number of packets, and item3 the takers in row order.
        /// </summary>
        internal void UpdateInfo(Tuple<uint, byte, List<PChainPlayer>> tuple)
        {
            //total
            labelTotal.text = string.Format(LanguageManager.GetWord("SubResultView_100"), tuple.item1);
            //getNum
            labelGetNum.text = string.Format(LanguageManager.GetWord("SubResultView_200"), tuple.item3.Count, tuple.item2);

            uint bestMoney = 0;
            for (int i = 0; i < listPlayer.Count; i++)
            {
                // Takers beyond the number of rows are not shown, and rows beyond the number of
                // takers are hidden.
                if (tuple.item3.Count <= i)
                {
                    listPlayer[i].SetActive(false);
                    continue;
                }
                GameObject go = listPlayer[i];
                PChainPlayer vo = tuple.item3[i];

                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(go, "num").text = vo.grabSilver.ToString();

                // Only a strictly larger amount replaces the best, so on a tie the earlier taker
                // is kept. With bestMoney starting at 0, a taker with 0 silver never sets
                // nameBest.
                if(bestMoney < vo.grabSilver)
                {
                    bestMoney = vo.grabSilver;
                    nameBest = vo.name;
                }
            }
            //如果抢完了所有红包显示
            if (tuple.item3.Count == tuple.item2)
            {
                this.txtCountDown.text = string.Format(LanguageManager.GetWord("SubResultView_300"), nameBest);
            }
        }


    }
}
