/*
 * Shows a three-slot team panel for a guild fight. The constructor loads a prefab asynchronously
 * and attaches it under the parent; Init then finds the two buttons and replays the team list that
 * Update stored earlier. Update fills slots 0 to 2 and treats the first member as leader. It
 * retitles btn_q only when that leader state changes, and shows btn_c only to the leader.
 */
using System;
using com.game.data;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.Guild.GuildFight
{
    public class GuildFTeam
    {
        /// <summary>
        /// Kept so that an Update call made before the asset loads can be replayed by Init.
        /// </summary>
        List<PTeamMember> teamList;
        bool isInit;

        GameObject gameObject;

        Button btn_q;
        Button btn_c;

        /// <summary>
        /// Starts false, so a non-leader's first update leaves btn_q's label as the prefab set it.
        /// </summary>
        bool MeIsLeader = false;

        public GuildFTeam(GameObject parentObj)
        {
            // Until this callback runs, isInit is false and Update only stores its list.
            AssetManager.Instance.LoadAsset<GameObject>("UI/Guild/FTeam.assetbundle", (obj) =>
            {
                if (parentObj != null && obj != null)
                {
                    gameObject = NGUITools.AddChild(parentObj, obj);
                    Init(gameObject);
                }
            }, null, true, true, false);
        }

        void Init(GameObject obj)
        {
            btn_q = NGUITools.FindInChild<Button>(gameObject, "btn_q");
            btn_c = NGUITools.FindInChild<Button>(gameObject, "btn_c");

            isInit = true;
            // Clears all three slots if no list arrived before loading.
            Update(teamList);
        }

        public void Update(List<PTeamMember> teamList)
        {
            this.teamList = teamList;
            if (isInit)
            {
                // Members past the third are ignored, and slots with no member are shown as empty.
                for (int i = 0; i < 3; i++)
                {
                    if (teamList != null && i < teamList.Count)
                    {
                        UpdateTeamMember(teamList[i], i);
                    }
                    else
                    {
                        UpdateTeamMember(null, i);
                    }
                }

                bool mLeader = false;
                if(teamList != null && teamList.Count > 0)
                {
                    // The first list entry counts as leader and is compared with the local
                    // player's id.
                    mLeader = teamList[0].id == MeVo.instance.Id;
                }

                if(mLeader != MeIsLeader)
                {
                    if (mLeader)
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_100");
                    }
                    else
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_200");
                    }

                    MeIsLeader = mLeader;
                }

                btn_c.SetActive(MeIsLeader);
            }
        }

        void UpdateTeamMember(PTeamMember pMember, int index)
        {
            // Paths such as "0/ico" require the prefab to have children named 0, 1 and 2.
            UISprite headIco = NGUITools.FindInChild<UISprite>(gameObject, index + "/ico");
            UILabel lbName = NGUITools.FindInChild<UILabel>(gameObject, index + "/name");
            UILabel lbZhanli = NGUITools.FindInChild<UILabel>(gameObject, index + "/zhanli");

            if (pMember == null)
            {
                headIco.spriteName = null;
                lbName.text = "[7c7c7c]" + LanguageManager.GetWord("GuildFTeam_300");
                NGUITools.SetActive(lbZhanli, false);
            }else
            {
                headIco.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                // For example, job 3 gives sprite "31".
                headIco.spriteName = pMember.job + "1";
                lbName.text = pMember.name;
                NGUITools.SetActive(lbZhanli, true);
                lbZhanli.text = null;
            }
        }
    }
}
