/*
 * Shows the first clear record of a team dungeon map from a 49_11 message. OpenView stores the
 * message and sorts its killers by fight value, highest first, before the base class opens the
 * view. The stored message is what HandleAfterOpenView reads, so OpenView must be the entry point.
 * When the message lists killers, up to three of them fill the slots built in Init; otherwise the
 * map's first clear rewards for the player's job are shown in up to three item slots.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyFirstKillView:BaseView<TeamCopyFirstKillView>
    {
        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyFirstKillView.assetbundle"; }
        }

		public override ViewLayer layerType
		{
            get { return ViewLayer.MiddleLayer; }
		}

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
		
        //首次通关时间
        private UILabel labTime;

        //关卡名称
        private UILabel labTitle;

        //击杀信息
        private List<GameObject> kills;

        /// <summary>
        /// Set only by OpenView. HandleAfterOpenView dereferences it, so it must be assigned before
        /// the view opens.
        /// </summary>
        private TeamDungeonFirstKillerMsg_49_11 message;

        /// <summary>
        /// has holds the killer slots and the kill time, none holds the reward slots, and each
        /// refresh activates exactly one of the two.
        /// </summary>
        private GameObject has;
        private GameObject none;
        private List<ItemContainer> rewards;

        protected override void Init()
        {
            //击杀信息
            kills = new List<GameObject>();
            // Sets up three fixed slots, has/item1 to has/item3. Each head sprite gets the
            // CommonIcon atlas once here, so later refreshes only change the sprite name.
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("has/item" + i);
                UISprite headSrpite = NGUITools.FindInChild<UISprite>(go, "juese/head");
                headSrpite.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                kills.Add(go);
            }
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            labTime = FindInChild<UILabel>("has/killtime");
            labTitle = FindInChild<UILabel>("title");
            FindInChild<UIWidgetContainer>("btn_close").onClick = delegate
            {
                CloseView();
            };
            has = FindChild("has");
            none = FindChild("none");
            rewards = new List<ItemContainer>();
            // Reward slots none/item1 to none/item3 get an ItemContainer added if missing, which
            // is then initialised and scaled to 0.8.
            for (int i = 1; i <= 3; i++)
            {
                GameObject itemGameObj = NGUITools.FindChild(gameObject, "none/item" + i);
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(itemGameObj);
                item.initContainer();
                item.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                rewards.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            //刷新界面
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(message.mapId);
            labTitle.text = mapVo.name;

            if (message.killerList != null && message.killerList.Count > 0)
            {
                has.SetActive(true);
                none.SetActive(false);

                labTime.text = LanguageManager.GetWord("TeamCopyFirstKillView_100") + TimeUtil.GetTimeYyyymmdd2(message.unixtime);
                // Slots beyond the number of killers are hidden, and killers beyond the third are
                // not shown. Example: two killers fill slots 0 and 1 and hide slot 2.
                for (int i = 0; i < kills.Count; i++)
                {
                    if (message.killerList.Count > i)
                    {
                        kills[i].SetActive(true);
                        NGUITools.FindInChild<UISprite>(kills[i], "juese/head").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(message.killerList[i].job);
                        // Only the first string returned by GetLevelString goes into the level
                        // label.
                        NGUITools.FindInChild<UILabel>(kills[i], "juese/level").text = VoUtils.GetLevelString(message.killerList[i].lvl)[0];
                        NGUITools.FindInChild<UILabel>(kills[i], "name").text = message.killerList[i].name;
                        NGUITools.FindInChild<UILabel>(kills[i], "fight").text = LanguageManager.GetWord("TeamCopyFirstKillView_200") + message.killerList[i].fight;
                    }
                    else
                    {
                        kills[i].SetActive(false);
                    }
                }
            }
            else
            {
                has.SetActive(false);
                none.SetActive(true);

                //读取奖励
                SysTeamDungeonVo teamDungeonVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(message.mapId);
                // first_reward is parsed into one row per job, and the row at job - 1 is taken, so
                // job 1 reads row 0.
                int[] reward = StringUtils.GetArrayStringToInt3(teamDungeonVo.first_reward)[MeVo.instance.job - 1];
                for (int i = 0; i < rewards.Count; i++)
                {
                    // The row holds pairs of item id and count, so half its length is the number
                    // of rewards. Example: a row of 4 numbers gives 2 pairs, so slots 0 and 1 show
                    // the ids at indexes 0 and 2 with the counts at 1 and 3, and slot 2 is hidden.
                    if (reward.Length / 2 > i)
                    {
                        rewards[i].SetActive(true);
                        Singleton<ItemManager>.Instance.InitItem(rewards[i], (uint)reward[i * 2], 0);
                        rewards[i].setGoods((uint)reward[i * 2]);
                        rewards[i].setItemCount((uint)reward[i * 2 + 1], true);
                    }
                    else 
                    {
                        rewards[i].SetActive(false);
                    }
                }
            }
            
        }

        public void OpenView(TeamDungeonFirstKillerMsg_49_11 msg)
        {
            message = msg;
            message.killerList.Sort(SortKillList);
            base.OpenView();
        }

        /// <summary>
        /// Comparison for List.Sort that orders killers by descending fight value. Ties return 0
        /// and keep no guaranteed order.
        /// </summary>
        public int SortKillList(PFirstKiller x, PFirstKiller y)
        {
            if (x.fight > y.fight)
            {
                return -1;
            }
            else if (x.fight < y.fight)
            {
                return 1;
            }
            return 0;
        }
    }
}
