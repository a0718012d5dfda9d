/*
 * Shows the pre-battle screen of a guild siege: the defending, attacking and pirate sides with
 * their figures, a flag-health bar, a repair-time estimate and a countdown. Init looks up every
 * widget once and wires the buttons. HandleAfterOpenView asks SiegeMode for fresh data, and
 * UpdateInfo redraws whichever part matches the notification code raised through dataUpdated. A
 * state change stores the countdown value, which Update then lowers once a second. The enter
 * button, enabled only in state 2, moves the player to the siege scene.
 */
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.login;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.Experience;
using UnityEngine;

namespace com.game.module.siege
{
    public class SiegeReadyView : BaseView<SiegeReadyView>
    {

        private UILabel defendName;                 //防守方名字

        private UILabel attackName;                 //进攻方名字

        private UILabel resTime;                    //可修理时间

        private UILabel downTime;                   //倒计时

        private UILabel defBattle;                  //城内战力

        private UILabel defKing;                    //城内宝冠

        private UILabel attBattle;                  //远征军战力

        private UILabel attKing;                    //远征军宝冠

        private UILabel praBattle;                  //海盗团战力

        private UILabel describe;                   //描述

        private UISlider slider;                    //进度条

        private Button close;                       //关闭

        private Button rule;                        //规则按钮

        private Button enter;                       //进入场景按钮

        private UISprite defIcon;                   //防守方图标

        private UISprite attIcon;                   //进攻方图标

        private UISprite praIcon;                   //海盗图标

        private SkinnedMeshRenderer skin;

        private uint myGuildId;

        /// <summary>
        /// Keyed by side: UpdateInfo reads key 1 for the defender, 2 for the attacker and 3 for the
        /// pirate totals. It replaces this dictionary with SiegeMode.siegeList on each full-info
        /// update.
        /// </summary>
        private Dictionary<byte, PGuildSiegeSiegeInfo> list = new Dictionary<byte, PGuildSiegeSiegeInfo>();

        /// <summary>
        /// Seconds left in the current siege state. It is set on GuildBattleStateChange and
        /// decremented by Update, which hides the label once it reaches zero.
        /// </summary>
        private ushort downtime;

        #region 生命周期

        public override string url
        {
            get
            {
                return "UI/Siege/SiegeReadyView.assetbundle";
            }
        }

        public override int panelID
        {
            get { return (int)PanelsConfig.SIEGEREADY; }
        }


        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer;  }
        }


        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            myGuildId = MeVo.instance.guildId;

            defIcon = FindInChild<UISprite>("leftView/icon");
            defIcon.SetItemIcon(200012);
            attIcon = FindInChild<UISprite>("rightView/icon");
            attIcon.SetItemIcon(200013);
            praIcon = FindInChild<UISprite>("rightView/pirate/icon");
            praIcon.SetItemIcon(200014);

            skin = FindInChild<SkinnedMeshRenderer>("BIP/300012");
            // Replaces the material's shader with the one Shader.Find returns for the same shader
            // name.
            skin.material.shader = Shader.Find(skin.material.shader.name);

            defendName = FindInChild<UILabel>("leftView/name");
            attackName = FindInChild<UILabel>("rightView/name");

            resTime = FindInChild<UILabel>("leftView/time");
            downTime = FindInChild<UILabel>("downTime");
            downTime.text = string.Empty;

            defBattle = FindInChild<UILabel>("leftView/battle");
            defKing = FindInChild<UILabel>("leftView/king");
            attBattle = FindInChild<UILabel>("rightView/battle");
            attKing = FindInChild<UILabel>("rightView/king");
            praBattle = FindInChild<UILabel>("rightView/pirate");

            describe = FindInChild<UILabel>("des");

            slider = FindInChild<UISlider>("zhi");

            close = FindInChild<Button>("btn_close");
            close.onClick = delegate (GameObject o)
            {
                base.CloseView();
            };

            rule = FindInChild<Button>("rule");
            rule.onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            enter = FindInChild<Button>("btn");
            enter.onClick = BtnEnter;
        }

        protected override void HandleAfterOpenView()
        {
            // The countdown stays hidden until a GuildBattleStateChange notification supplies a
            // time. The results of the refresh requests below are handled in UpdateInfo by
            // notification code.
            NGUITools.SetActive(downTime, false);
            Singleton<SiegeMode>.Instance.RefreshSiegeInfo();
            Singleton<SiegeMode>.Instance.RefreshActState();
            Singleton<SiegeMode>.Instance.RefreshRank();

            Singleton<SiegeMode>.Instance.RefreshSiegeGuild();
        }

        #endregion

        #region 按钮事件

        //进入按钮回调
        private void BtnEnter(GameObject go)
        {
            // CheckShowQuitTips receives the scene change as a callback. When it returns true, the
            // method stops here and the move is left to that callback; otherwise the scene is
            // changed at once with the same two calls.
            if (ExperienceMode.CheckShowQuitTips(() => 
            {
                Singleton<MapMode>.Instance.changeScene(60008, false, 0, 0, 0, null);
                Singleton<SiegeMode>.Instance.RefreshSiegeInfo();
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(60008, false, 0, 0, 0, null);
            Singleton<SiegeMode>.Instance.RefreshSiegeInfo();
        }

        #endregion

        #region 数据更新

        public override void RegisterUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated += UpdateInfo;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated -= UpdateInfo;
        }

        private void UpdateInfo(object sender, int code)
        {
            // Full-info update: each of keys 1, 2 and 3 is indexed directly, so siegeList is
            // expected to hold all three.
            if (code == (int)Notify.GuildBattleReadyAllInfoUpdate)
            {
                list = Singleton<SiegeMode>.Instance.siegeList;

                defendName.text = list[1].guildName;
                attackName.text = list[2].guildName;
                describe.text = string.Empty;
                defBattle.text = list[1].outerNum + LanguageManager.GetWord("SiegeReadyView_100");
                attBattle.text = list[2].outerNum + LanguageManager.GetWord("SiegeReadyView_200");
                defKing.text = list[1].innerNum + LanguageManager.GetWord("SiegeReadyView_300");
                attKing.text = list[2].innerNum + LanguageManager.GetWord("SiegeReadyView_400");
                praBattle.text = list[3].outerNum + LanguageManager.GetWord("SiegeReadyView_500");

                // The description depends on the player's guild: defender text when its id matches
                // key 1, attacker text for key 2, and a third text for any other player.
                if (myGuildId == list[1].guildId)
                {
                    describe.text = LanguageManager.GetWord("SiegeReadyView_600");
                }
                else if (myGuildId == list[2].guildId)
                {
                    describe.text = LanguageManager.GetWord("SiegeReadyView_700");
                }
                else
                {
                    describe.text = LanguageManager.GetWord("SiegeReadyView_800");
                }
            }
            else if (code == (int)Notify.GuildBattleStateChange)
            {
                downtime = Singleton<SiegeMode>.Instance.time;
                NGUITools.SetActive(downTime, true);
                // The enter button is clickable only while SiegeMode.state is 2; every other state
                // disables it.
                if (Singleton<SiegeMode>.Instance.state == 2)
                {
                    enter.isEnabled = true;
                }
                else
                {
                    enter.isEnabled = false;
                }
            }
            else if (code == (int)Notify.GuildBattleFlagHpUpdate)
            {
                slider.value = (float)Singleton<SiegeMode>.Instance.flagHp / Singleton<SiegeMode>.Instance.flagHpFull;
                // Repair time rises in half steps from 5 to 10 as the flag loses health. For a
                // value of 0.45, 10 - 4.5 = 5.5 truncates to 5, and times 0.5 that is 2.5, giving
                // 7.5. A full flag gives 5 and an empty one 10.
                resTime.text = LanguageManager.GetWord("SiegeReadyView_900") + (5 + (int)(10f - slider.value * 10f) * 0.5) + LanguageManager.GetWord("SiegeReadyView_1000");
            }
        }

        float lastTime = -1f;

        public override void Update()
        {
            // Ticks at most once a second. Because lastTime starts at -1, the first call ticks at
            // once whenever Time.time is above zero.
            if (Time.time - lastTime > 1.0f)
            {
                lastTime = Time.time;

                // Checked before decrementing, so the unsigned counter is only lowered while above
                // zero.
                if (downtime <= 0)
                {
                    NGUITools.SetActive(downTime, false);
                    return;
                }

                downtime--;

                // Above 60 seconds the label shows minutes and seconds: for example, 125
                // decrements to 124 and reads 2 and 4. Exactly 60 and below show plain seconds.
                if(downtime >60)
                {
                    downTime.text = downtime / 60 + LanguageManager.GetWord("SiegeReadyView_1100") + (downtime % 60) + LanguageManager.GetWord("SiegeReadyView_1200");
                }
                else
                {
                    downTime.text = downtime + LanguageManager.GetWord("SiegeReadyView_1300");
                }                
            }
        }
        #endregion
    }
}
