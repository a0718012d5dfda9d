/*
 * Drives the overlay on the guild promotion map. It shows the top three guild totems on the left,
 * the top three players on the right, a short-lived message, and one countdown label shared by
 * revive, quit and activity-end. Data arrives from GuildBattleMode as update codes 6, 7 and 10.
 * Update runs every frame but steps the countdown once a second, and cdType decides what the label
 * shows and what happens at zero. Revive and SetObjects start countdowns from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
using com.game.module.main;
using com.game.vo;

namespace com.game.module.GuildBattle
{
    public class GuildWarPromotion : BaseView<GuildWarPromotion>, BattleViewNode
    {
        GuildWarPromotionItem[] lItems;
        GuildWarPromotionItem[] rItems;
        UILabel labRevive;
        Button cancelBtn;
        UILabel myTitle;
        UILabel message;
        /// <summary>
        /// Selects the branch in ShowReviveTime and OnCancelBtn; Update resets it to Normal once
        /// time hits 0 with reviveTime not positive.
        /// </summary>
        Assets.Scripts.com.game.module.KingWar.CDType _cdType;

        private Assets.Scripts.com.game.module.KingWar.CDType cdType
        {
            get { return _cdType; }
            set
            {
                _cdType = value;
            }
        }

        float UpdateTime = 0f;
        float UpMpTime = 0f;
        /// <summary>
        /// Seconds left on a quit or activity-end countdown; it is decremented on every tick
        /// together with reviveTime.
        /// </summary>
        int time = 0;
        float reviveTime = 0f;
        bool needRevive = false;
        float closeMessageTime = 0f;

        public GuildWarPromotion()
        {
            lItems = new GuildWarPromotionItem[3];
            rItems = new GuildWarPromotionItem[3];
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // The revive label belongs to MainView, not to this view, so this view hides it
            // itself.
            labRevive = Singleton<MainView>.Instance.FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive, false);

            cancelBtn = this.FindInChild<Button>("revive/btn_quit");
            cancelBtn.onClick = OnCancelBtn;

            myTitle = this.FindInChild<UILabel>("myTitle");
            NGUITools.SetActive(myTitle, false);

            message = this.FindInChild<UILabel>("message");
            NGUITools.SetActive(message, false);

            for (int i = 0; i < lItems.Length; i++)
            {
                GuildWarPromotionItem vo = new GuildWarPromotionItem(FindChild("l/" + i));

                lItems[i] = vo;
            }
            for (int i = 0; i < rItems.Length; i++)
            {
                GuildWarPromotionItem vo = new GuildWarPromotionItem(FindChild("r/" + i));
                rItems[i] = vo;
            }
        }

        /// <summary>
        /// In DIE or ActOver the button leaves the copy at once. In QUIT it cancels by zeroing
        /// time, after which Update sets Normal if no revive is counting.
        /// </summary>
        private void OnCancelBtn(GameObject go)
        {
            if (cdType == Assets.Scripts.com.game.module.KingWar.CDType.DIE
               || cdType == Assets.Scripts.com.game.module.KingWar.CDType.ActOver)
            {
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
            }
            else if (cdType == Assets.Scripts.com.game.module.KingWar.CDType.QUIT)
            {
                this.time = 0;
            }
        }

        protected override void HandleAfterOpenView()
        {
            time = 0;
            reviveTime = 0f;
            needRevive = false;
            NGUITools.SetActive(labRevive, false);
        }

        public override void Update()
        {
            if (message.gameObject.activeSelf && Time.time > closeMessageTime)
            {
                NGUITools.SetActive(message, false);
            }

            // A one-second tick. It steps the countdown, then GiveCollect calls the control only
            // while Collect is positive.
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1f;
                // Both counters are decremented on each tick, so the idle one can drop below zero.
                // For example, after Revive with time at 0, one tick leaves time at -1 and
                // reviveTime at 4.
                if (time > 0 || reviveTime > 0f)
                {
                    ShowReviveTime();
                }

                GiveCollect();
            }

            // Runs every frame while time is exactly 0. A revive still pending with no seconds
            // left is performed here through ReLife(4).
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);

                if (this.reviveTime > 0f)
                { this.cdType = Assets.Scripts.com.game.module.KingWar.CDType.DIE; }
                else
                {
                    if (needRevive)
                    {
                        Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(4);
                        needRevive = false;
                    }
                    this.cdType = Assets.Scripts.com.game.module.KingWar.CDType.Normal;
                }
            }
        }

        void GiveCollect()
        {
            if (MeVo.instance.Collect <= 0)
            {
                return;
            }

            Give();
        }

        public void Give()
        {
            Singleton<GuildBattleControl>.Instance.GiveCollect();
        }

        /// <summary>
        /// One countdown step. It shows the label and cancel button, then formats the text for
        /// cdType. At 0, DIE revives the player, while QUIT and ActOver ask to leave the copy.
        /// </summary>
        private void ShowReviveTime()
        {
            time--;
            reviveTime--;
            NGUITools.SetActive(labRevive, true);
            cancelBtn.SetActive(true);

            if (this.cdType == Assets.Scripts.com.game.module.KingWar.CDType.DIE)
            {
                this.labRevive.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
                cancelBtn.SetActive(false);
                if (this.reviveTime == 0f)
                {
                    NGUITools.SetActive(labRevive, false);
                    needRevive = false;
                    Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(4);
                }
            }
            else if (cdType == Assets.Scripts.com.game.module.KingWar.CDType.QUIT)
            {

                this.labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
                }
            }
            else if (this.cdType == Assets.Scripts.com.game.module.KingWar.CDType.ActOver)
            {
                this.labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
                }
            }
        }

        /// <summary>
        /// Starts a 5-second revive. The timer and flag are always set, but cdType becomes DIE only
        /// from Normal, so a running quit or activity-end countdown keeps its label.
        /// </summary>
        public void Revive()
        {
            reviveTime = 5f;
            needRevive = true;
            if (cdType != Assets.Scripts.com.game.module.KingWar.CDType.Normal)
                return;

            this.cdType = Assets.Scripts.com.game.module.KingWar.CDType.DIE;
            cancelBtn.SetActive(false);
            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
        }

        /// <summary>
        /// Pressing the external quit button starts a 5-second quit countdown, which leaves the
        /// copy at 0 unless the cancel button zeroes time first.
        /// </summary>
        public void SetObjects(Button btn_quit)
        {
            btn_quit.onClick = (obj) =>
            {
                time = 5;
                cdType = Assets.Scripts.com.game.module.KingWar.CDType.QUIT;
                cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        /// <summary>
        /// param must be the list type for its code (6 is player ranks, 7 is totem ranks),
        /// otherwise the cast throws. Code 10 displays param as text for five seconds.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 6:
                    DataUpdatedWarRoleRank((List<PCustomDataType.PGuildWarRoleRank>)param);
                    break;
                case 7:
                    DataUpdatedWarTotemRank((List<PCustomDataType.PGuildWarTotemRank>)param);
                    gameObject.SetActive(true);
                    break;
                case 10:
                    ShowMessage(param.ToString());
                    break;
            }

        }

        /// <summary>
        /// Fills the three right-hand rows and hides any row beyond list.Count. If the local
        /// player's id is among the first three entries, myTitle shows their score and position.
        /// </summary>
        private void DataUpdatedWarRoleRank(List<PCustomDataType.PGuildWarRoleRank> list)
        {
            for (int i = 0; i < 3; i++)
            {
                GuildWarPromotionItem vo = rItems[i];

                if (i < list.Count)
                {
                    PCustomDataType.PGuildWarRoleRank pVo = list[i];

                    vo.labName.text = pVo.name;
                    vo.labHp.text = pVo.score.ToString();
                    vo.gameObject.SetActive(true);

                    if (MeVo.instance.Id == list[i].id)
                    {
                        myTitle.text = string.Format(LanguageManager.GetWord("GuildWarPromotion_100"), pVo.score, pVo.pos);
                        NGUITools.SetActive(myTitle, true);
                    }
                }
                else
                {
                    vo.gameObject.SetActive(false);
                }


            }
        }

        private void DataUpdatedWarTotemRank(List<PCustomDataType.PGuildWarTotemRank> list)
        {
            for (int i = 0; i < 3; i++)
            {
                GuildWarPromotionItem vo = lItems[i];

                if (i < list.Count)
                {
                    vo.labName.text = list[i].guildName;
                    vo.labHp.text = LanguageManager.GetWord("GuildWarPromotion_200") + list[i].hp.ToString();
                    vo.gameObject.SetActive(true);
                }
                else
                {
                    vo.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Elsewhere it hides the revive label, which is not part of this view, and closes the
        /// view.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (com.game.MapParser.Instance.IsGuildPromotionMap)
            {
                battle.OpenTopView();
                OpenView();

                return true;
            }
            else
            {
                NGUITools.SetActive(labRevive, false);
                CloseView();

                return false;
            }
        }

        private void ShowMessage(string msg)
        {
            message.text = msg;
            NGUITools.SetActive(message, true);
            closeMessageTime = Time.time + 5f;
        }
    }
}
