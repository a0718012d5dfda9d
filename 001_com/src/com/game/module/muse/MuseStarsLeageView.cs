/*
 * Shows the star league page in two modes held in openType, Muse (1) and Knight (2); MuseMode
 * receives the value cast to byte. Init hands the "museRankView" child to the MuseRankView
 * singleton, so the rank popup lives in this page's hierarchy. The league button flips the mode
 * and asks for last week's rank. The popular button asks for page 1 of the current mode's ranking,
 * and refresh asks for the muse list. UpdateMore fills up to five player slots, and each slot
 * opens MuseCheckView. UpdateLastWeekRank fills three podium slots with texts for the current
 * mode. Each open resets the button labels and schedules MuseView.SetCanChange after half a
 * second.
 */
using System;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;


namespace com.game.module.muse
{
    public class MuseStarsLeageView : BaseView<MuseStarsLeageView>
    {
        private Button btn_league;       //更换星声联赛/您的明星
        private Button btn_popular;      //查看名次
        private Button btn_refresh;      //刷新
        private UIGrid grid_more;
        private GameObject go_popular;   //上周表白信息

        private GameObject go_moreNone;

        /// <summary>
        /// Only row 0 is read here, for the first-place title sprite.
        /// </summary>
        private List<SysMuseReward> rewardList;

        private UILabel lab_popular;


        /// <summary>
        /// Field default is 0, which names no member; ChangeType turns any value other than Muse
        /// into Muse.
        /// </summary>
        public OpenType openType;
        public enum OpenType
        {
            Muse = 1,
            Knight = 2
        }

        public MuseStarsLeageView()
        {
            rewardList = BaseDataMgr.instance.GetDataListByType<SysMuseReward>();
        }

        protected override void Init()
        {
            Singleton<MuseRankView>.Instance.gameObject = FindChild("museRankView");

            lab_popular = this.FindInChild<UILabel>("lab_popular");

            go_moreNone = FindChild("none_more");

            btn_league = this.FindInChild<Button>("btn_league");
            
            btn_league.onClick = ChangeType;

            btn_popular = this.FindInChild<Button>("btn_popular");

            btn_popular.onClick = PopularOnClick;
            grid_more = this.FindInChild<UIGrid>("more");
            go_popular = FindChild("popular");

            btn_refresh = this.FindInChild<Button>("btn_refresh");

            btn_refresh.onClick = delegate
            {
                Singleton<MuseMode>.Instance.RefreshMuseList();
            };
        }

        private void PopularOnClick(GameObject go)
        {
            // Always requests page 1; MuseRankView's "more" button raises rankPage from there.
            Singleton<MuseMode>.Instance.RefreshRank((byte)openType,1);
        }

        public void UpdateMore(List<PMuseInfo> list)
        {
            // The empty placeholder is visible exactly when no entries arrived.
            go_moreNone.SetActive(list.Count == 0);

            // Fixed slots "0".."4"; entries after the fifth are not shown.
            for (int i = 0; i < 5; i++)
            {
                GameObject tmp = NGUITools.FindChild(grid_more.gameObject, i.ToString());

                if (i >= list.Count)
                {
                    tmp.SetActive(false);
                    continue;
                }
                
                tmp.SetActive(true);
                NGUITools.FindInChild<UILabel>(tmp, "player").text = list[i].name;
                // Copied into a local because the for loop shares one i across iterations;
                // capturing list[i] would read the final i when clicked.
                PMuseInfo muse = list[i];

                NGUITools.FindInChild<Button>(tmp, "item/item").onClick = delegate
                {
                    Singleton<MuseCheckView>.Instance.MyOpenView(muse, false);
                };

                HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(tmp, "item"));
                icon.SetInfo(list[i].id, list[i].job, list[i].customIcon, true, false);
                grid_more.Reposition();
            }
        }

        public void UpdateLastWeekRank(List<PMuseRank> list)
        {
            // Mode texts are set before the entry check, so empty slots also show the mode's
            // placeholder.
            for (int i = 0; i < 3; i++)
            {
                GameObject tmp = NGUITools.FindChild(go_popular, i.ToString());

                if (openType == OpenType.Muse)
                {
                    NGUITools.FindInChild<UILabel>(tmp, "none").text = LanguageManager.GetWord("MuseStarLeagueView_100");
                    NGUITools.FindInChild<UILabel>(tmp, "hav/popularity/popularity").text = LanguageManager.GetWord("MuseStarLeagueView_500");

                    if (i == 0)
                    {
                        UISprite sprite = NGUITools.FindInChild<UISprite>(tmp, "title");
                        sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                        // title[0] holds the Muse title and title[1] the Knight title; the value
                        // becomes a sprite name in the TitleIcon atlas.
                        sprite.spriteName = rewardList[0].title[0].ToString();
                        sprite.SetDimensions((int)sprite.localSize.x, (int)sprite.localSize.y);
                        NGUITools.FindInChild<UILabel>(tmp, "none/desc").text = LanguageManager.GetWord("MuseStarLeagueView_300");
                    }
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(tmp, "none").text = LanguageManager.GetWord("MuseStarLeagueView_200");
                    NGUITools.FindInChild<UILabel>(tmp, "hav/popularity/popularity").text = LanguageManager.GetWord("MuseStarLeagueView_600");
                    if (i == 0)
                    {
                        UISprite sprite = NGUITools.FindInChild<UISprite>(tmp, "title");
                        sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                        sprite.spriteName = rewardList[0].title[1].ToString();
                        sprite.SetDimensions((int)sprite.localSize.x, (int)sprite.localSize.y);
                        NGUITools.FindInChild<UILabel>(tmp, "none/desc").text = LanguageManager.GetWord("MuseStarLeagueView_400");
                    }
                }

                // A slot with no entry shows "none" and hides the player block and photo.
                if (i >= list.Count)
                {
                    NGUITools.FindChild(tmp, "none").SetActive(true);
                    NGUITools.FindChild(tmp, "hav").SetActive(false);
                    NGUITools.FindChild(tmp, "photo/photo").SetActive(false);

                    continue;
                }

                NGUITools.FindChild(tmp, "none").SetActive(false);
                NGUITools.FindChild(tmp, "hav").SetActive(true);
                NGUITools.FindChild(tmp, "photo/photo").SetActive(true);

                NGUITools.FindInChild<UILabel>(tmp, "hav/player").text = list[i].name;
                NGUITools.FindInChild<UILabel>(tmp, "hav/popularity").text = list[i].hot.ToString();
                HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(tmp,"photo/photo"));
                icon.SetInfo(list[i].id, list[i].job, list[i].customIcon, true, false);
            }
        }

        private void ChangeType(GameObject go)
        {
            // The mode flips first, so the rank request and labels below use the new value.
            openType = openType == OpenType.Muse ? OpenType.Knight : OpenType.Muse;
            Singleton<MuseMode>.Instance.RefreshLastWeekRank((byte)openType);
            if (openType == OpenType.Muse)
            {
                // go is the clicked league button; its "name" child shows the mode text.
                NGUITools.FindInChild<UILabel>(go, "name").text = LanguageManager.GetWord("MuseStarsLeagueView_100");
                lab_popular.text = LanguageManager.GetWord("MuseStarsLeagueView_200");
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "name").text = LanguageManager.GetWord("MuseStarsLeagueView_300");
                lab_popular.text = LanguageManager.GetWord("MuseStarsLeagueView_400");
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Cancels any pending SetCanChange call before scheduling a new one, so repeated opens
            // leave a single delayed call.
            vp_Timer.CancelAll("SetCanChange");
            vp_Timer.In(0.5f, Singleton<MuseView>.Instance.SetCanChange);
            // Labels return to their default text on every open, while openType keeps its last
            // value.
            btn_league.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseStarsLeagueView_500");
            lab_popular.text= LanguageManager.GetWord("MuseStarsLeagueView_600");
        }
    }
}
