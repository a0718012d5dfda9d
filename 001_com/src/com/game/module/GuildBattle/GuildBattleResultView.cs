/*
 * Shows the end-of-battle result carried by a GuildWarResultMsg_55_19: the player's score and
 * position, the top guild totem list and reward items. Callers must open it with OpenView(data),
 * which stores the message before the base open runs, because HandleAfterOpenView reads it.
 * Closing the window on the guild promotion map also leaves the map. A player with 0 HP goes
 * through the revive-and-return-to-city path; any other player asks to quit the copy.
 */
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuildBattle
{
    internal class GuildBattleResultView : BaseView<GuildBattleResultView>
    {
        /// <summary>
        /// Result message set by OpenView(data) and read when the view finishes opening. Opening
        /// through the base OpenView leaves it unset.
        /// </summary>
        private GuildWarResultMsg_55_19 data;
        private GameObject topList;
        private GameObject items;
        private UILabel myTitle;
        private UILabel title;
        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildBattlelResultView.assetbundle";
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
            this.FindInChild<Button>("btn_close").onClick = OnCloseView;
            topList = this.FindChild("topList");
            items = this.FindChild("items");
            myTitle = this.FindInChild<UILabel>("myTitle");
            title = this.FindInChild<UILabel>("title");
        }

        /// <summary>
        /// The window closes first, then the map check decides whether the player is also taken out
        /// of the battle map.
        /// </summary>
        private void OnCloseView(GameObject obj)
        {
            CloseView();
            if (MapParser.Instance.IsGuildPromotionMap)
            {
                if (MeVo.instance.CurHp == 0)
                {
                    Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
                }
                else
                {
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The score is wrapped in NGUI colour markup, [09C600] and [-], to tint it, and the
            // position is inserted as plain text.
            myTitle.text = string.Format(LanguageManager.GetWord("GuildBattlelResultView_100"), "[09C600]" + data.score + "[-]", data.pos);
            DataUpdatedWarTotemRank(data.list);
            DataUpdateReward(data.reward);
        }

        /// <summary>
        /// Stores the message before opening, since HandleAfterOpenView fills every field from it.
        /// </summary>
        public void OpenView(GuildWarResultMsg_55_19 data)
        {
            this.data = data;
            base.OpenView();
        }

        private void DataUpdatedWarTotemRank(List<PGuildWarTotemRank> list)
        {
            // Only pre-existing rows named by index are filled. Surplus rows are hidden and
            // entries beyond the row count are not shown.
            for (int i = 0; i < topList.transform.childCount; i++)
            {
                GameObject go = topList.gameObject.FindChild(i.ToString());
                if (i < list.Count)
                {
                    PGuildWarTotemRank guildWarRank = list[i];
                    go.FindInChild<UILabel>("name").text = guildWarRank.guildName;
                    go.FindInChild<UILabel>("hp").text = guildWarRank.hp.ToString();
                    go.SetActive(true);
                    if(MeVo.instance.guildId == guildWarRank.guildId)
                    {
                        // The title suffix depends on the player's guild position: 1 and 2 each
                        // get their own word, and any other position gets a third.
                        title.text = LanguageManager.GetWord("GuildBattlelResultView_200") + (guildWarRank.pos == 1 ? LanguageManager.GetWord("GuildBattlelResultView_300") : (guildWarRank.pos == 2 ? LanguageManager.GetWord("GuildBattlelResultView_400") : LanguageManager.GetWord("GuildBattlelResultView_500")));
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        private void DataUpdateReward(List<PGoodsSimple> list)
        {
            // One child per reward, named by index. Children beyond the reward count are hidden.
            for (int i = 0; i < items.transform.childCount; i++)
            {
                GameObject go = items.gameObject.FindChild(i.ToString());
                if (i < list.Count)
                {
                    go.SetActive(true);
                    // AddMissingComponent reuses an ItemContainer already on the row, and
                    // initContainer is called on every fill.
                    ItemContainer container = go.AddMissingComponent<ItemContainer>().initContainer();
                    PGoodsSimple item = list[i];
                    // Sets the item, then its count and bind flag, and finally refreshes the
                    // sprite so it reflects those settings.
                    container.setGoods(item.id, 0, true);
                    container.setItemCount(item.count, true);
                    container.SetBind(item.bind);
                    container.updateGoodsSprite(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
   }
}
