/*
 * Drives one reusable row in the teammate picker list. Init caches the row's child widgets and
 * builds four trump slots, so it must run before SetItemInfo. SetItemInfo then either hides the
 * row (null) or fills it and picks one of three display states. The fight button hands the row's
 * teammate to GuardSelectView.SelectRole, and the head icon opens that role's info view.
 */
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.RoleReborn;
using Com.Game.Module.Trump;
using Com.Game.Module.Role;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectItem
    {
        public GameObject itemObejct;

        /// <summary>
        /// Holds the last value given to SetItemInfo. It is null while the row is hidden, and both
        /// click handlers read it.
        /// </summary>
        PDefendTeammate itemInfo;

        UILabel labLevel;
        UILabel labName;
        UILabel labFight;
        Button btnFight;
        UISprite headIcon;
        Button headButton;
        UISprite yesSprite;
        UISprite graySprite;
        UISprite vipSprite;
        UILabel summonedLabel;
        UILabel summoningLabel;
        List<TrumpContainer> trumpObjs;

        public void Init(GameObject obj)
        {
            itemObejct = obj;

            initView();
        }
        void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(itemObejct, "juese/lv");
            labName = NGUITools.FindInChild<UILabel>(itemObejct, "juese/name");
            labFight = NGUITools.FindInChild<UILabel>(itemObejct, "juese/zhanli");
            btnFight = NGUITools.FindInChild<Button>(itemObejct, "btn_fight");
            headIcon = NGUITools.FindInChild<UISprite>(itemObejct, "juese/touxiang");
            // The head sprite and the head button are looked up on the same child object.
            headButton = NGUITools.FindInChild<Button>(itemObejct, "juese/touxiang");
            vipSprite = NGUITools.FindInChild<UISprite>(itemObejct, "juese/vip");
            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            yesSprite = NGUITools.FindInChild<UISprite>(itemObejct, "yes2");
            graySprite = NGUITools.FindInChild<UISprite>(itemObejct, "gray");
            summonedLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoned");
            summoningLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoning");
            trumpObjs = new List<TrumpContainer>();
            // Looks up frame/item1 to frame/item4. AddMissingComponent reuses a TrumpContainer
            // that is already on the object instead of adding a second one. Each slot starts
            // empty.
            for (int i = 1; i <= 4; i++)
            {
                GameObject obj = NGUITools.FindChild(itemObejct, "frame/item" + i);
                TrumpContainer trumpObj = NGUITools.AddMissingComponent<TrumpContainer>(obj).initContainer(0f);
                trumpObj.setTrumpVO(null, false);
                trumpObjs.Add(trumpObj);
            }
            btnFight.onClick = FightOnClick;
            headButton.onClick = HeadOnClick;
        }
        public void SetItemInfo(PDefendTeammate info)
        {
            itemInfo = info;

            if (itemInfo == null)
            {
                itemObejct.SetActive(false);
                return;
            }

            itemObejct.SetActive(true);

            // The three branches are exclusive. The teammate already chosen for this slot shows
            // the summoning label and tick. A flag of 1 shows the summoned label and gray cover.
            // Any other teammate shows the fight button. The selection check comes first, so a
            // chosen teammate with flag 1 still shows as chosen.
            if (Singleton<GuardSelectView>.Instance.CheckFighting(info.roleId))
            {
                NGUITools.SetActive(summonedLabel, false);
                NGUITools.SetActive(summoningLabel, true);
                NGUITools.SetActive(yesSprite, true);
                btnFight.gameObject.SetActive(false);
                NGUITools.SetActive(graySprite, false);
            }
            else if (info.flag == 1)
            {
                NGUITools.SetActive(summonedLabel, true);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(false);
                NGUITools.SetActive(graySprite, true);
            }
            else
            {
                NGUITools.SetActive(summonedLabel, false);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(true);
                NGUITools.SetActive(graySprite, false);
            }

            vipSprite.spriteName = "Vip_ch_"+itemInfo.vip;
            labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)itemInfo.level);
            labName.text = itemInfo.name;
            labFight.text = itemInfo.fightPoint.ToString();
            headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(itemInfo.job);

            // Rows are reused for different teammates, so all four slots are cleared first.
            // Without this, slots beyond the new trump list would keep the previous teammate's
            // trumps.
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                trumpObjs[i].setTrumpVO(null,true);
                trumpObjs[i].setTipsData(null);
            }
            var trumpList = itemInfo.trumpList;
            // Only the first four trump entries are shown and extra entries are ignored. For
            // example, a list of 2 fills slots 0 and 1 and leaves slots 2 and 3 empty from the
            // clearing pass.
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                if (trumpList.Count > i)
                {
                    PTrumpSnapshot trumpInfo = trumpList[i];
                    TrumpContainer trumpObj = trumpObjs[i];
                    TrumpVo vo = TrumpLogic.CreateTrumpVo(trumpInfo);
                    trumpObj.setTrumpVO(vo,true);
                    trumpObj.setTipsData(trumpInfo);
                }
            }
        }
        /// <summary>
        /// Passes the row's current teammate to the view. The view closes itself before notifying
        /// the main view.
        /// </summary>
        void FightOnClick(GameObject go)
        {
            Singleton<GuardSelectView>.Instance.SelectRole(itemInfo);
        }
        void HeadOnClick(GameObject go)
        {
            // The row may have been cleared by SetItemInfo(null), so a click then does nothing.
            if (itemInfo != null)
            {
                Singleton<OtherInfoView>.Instance.OpenView(itemInfo.roleId);
            }
        }
    }
}
