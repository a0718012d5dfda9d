/*
 * Shows the siege battle HUD: the guild names of the two sides, their head counts, the flag's
 * health, the match countdown and a revive countdown. Data reaches it in two ways. Update runs
 * once per second to ask SiegeMode for fresh info and redraw the timers. SiegeMode's dataUpdated
 * event then pushes camp counts and flag state into UpdateHandler. Revive only arms a counter,
 * which the per-second tick counts down until the player is revived.
 */
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.siege;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using static com.game.AppMap;
using com.game.module.SystemData;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.controler;

namespace com.game.module.main
{
    /// <summary>
    /// 玩家界面攻城显示组件
    /// </summary>
    public class MainSiege : BaseView<MainSiege>
    {
        private UILabel attNum;
        private UILabel defNum;
        private UILabel downTime;
        private UILabel labRevive;
        private UILabel labRefTime;
        private UILabel describe;
        private UILabel attName;
        private UILabel defName;
        private UISprite defIcon;
        private UISprite attIcon;
        private UISprite flagIcon;
        private UISprite holdAtt;
        private UISprite holdDef;
        private UISlider refSlider;
        private UISlider numSlider;
        private float downtime;
        /// <summary>
        /// Starts at -1 so that the first Update call passes the one-second check and draws at
        /// once.
        /// </summary>
        private float lastTime = -1;
        private byte deffend;//防守方人数
        private byte attack;
        private int revTime;//复活读秒

        protected override void Init()
        {
            flagIcon = FindInChild<UISprite>("flag");
            flagIcon.SetItemIcon(910001);
            holdAtt = FindInChild<UISprite>("holdAtt");
            holdDef = FindInChild<UISprite>("holdDef");
            refSlider = FindInChild<UISlider>("refSlider");
            numSlider = FindInChild<UISlider>("numSlider");
            labRefTime = FindInChild<UILabel>("refLabel");
            describe = FindInChild<UILabel>("describe");
            attName = FindInChild<UILabel>("attName");
            defName = FindInChild<UILabel>("defName");
            attNum = FindInChild<UILabel>("attNum");
            defNum = FindInChild<UILabel>("defNum");
            downTime = FindInChild<UILabel>("time");
            defIcon = FindInChild<UISprite>("defIcon");
            attIcon = FindInChild<UISprite>("attIcon");
            defIcon.SetItemIcon(200012);
            attIcon.SetItemIcon(200013);
            // The revive label belongs to MainView, not to this panel, so it is hidden here and
            // again on open and close.
            labRevive = MainView.Instance.FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive, false);
        }

        protected override void HandleAfterOpenView()
        {
            // Index 1 of siegeList feeds the defender label and index 2 the attacker label;
            // UpdateHandler also compares index 1 against siegeGuildID.
            defName.text = SiegeMode.Instance.siegeList[1].guildName;
            attName.text = SiegeMode.Instance.siegeList[2].guildName;
            describe.text = LanguageManager.GetWord("SiegeMsg_" + SiegeMode.Instance.status);
            SiegeMode.Instance.RefreshActState();
            revTime = 0;
            NGUITools.SetActive(labRevive, false);
            UpdateNameColor(AppMap.Instance.me);
        }

        public override void Update()
        {
            // Throttles the work to about once per second; revTime also goes down by one per pass,
            // so revive counts are in these ticks.
            if ((Time.time - lastTime) >= 1)
            {
                lastTime = Time.time;
                SiegeMode.Instance.RefreshSiegeInfo();
                downtime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;//倒计时
                if (downtime > 60)
                {
                    // Splits the seconds into minutes and seconds, e.g. 125 gives (int)(125/60)=2
                    // and 125%60=5; a value of 60 or below, including a negative one, takes the
                    // seconds-only branch.
                    downTime.text = (int)(downtime / 60) + LanguageManager.GetWord("MainSiege_100") + (downtime % 60) + LanguageManager.GetWord("MainSiege_200");
                }
                else
                {
                    downTime.text = downtime + LanguageManager.GetWord("MainSiege_300");
                }
                if (revTime > 0)
                {
                    ShowReviveTime();
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            SiegeMode.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            SiegeMode.Instance.dataUpdated -= UpdateHandler;
        }

        public void UpdateHandler(object sender,int code)
        {
            // Only code 5 is handled; other codes from SiegeMode are ignored.
            if(code == 5)
            {
                deffend = SiegeMode.Instance.campDef;
                attack = SiegeMode.Instance.campAtt;
                defNum.text = deffend.ToString();
                attNum.text = attack.ToString();
                // The byte counts add as int, so the sum cannot overflow; 3 defenders and 1
                // attacker give 0.75. When both are 0, float division gives NaN, which the check
                // below replaces.
                numSlider.value = (float)deffend / (attack + deffend);
                if (deffend == 0 && attack == 0)
                {
                    // With nobody in either camp, the bar goes fully to whichever side holds
                    // siegeGuildID.
                    if (SiegeMode.Instance.siegeGuildID == SiegeMode.Instance.siegeList[1].guildId)
                    {
                        numSlider.value = 1;
                    }
                    else
                    {
                        numSlider.value = 0;
                    }
                }
                refSlider.value = (float)SiegeMode.Instance.siegeFlagHp/ SiegeMode.Instance.siegeFlageHpFull;
                labRefTime.text = LanguageManager.GetWord("MainSiege_400") + SiegeMode.Instance.refTime + LanguageManager.GetWord("MainSiege_500");
                if (SiegeMode.Instance.siegeGuildID == SiegeMode.Instance.siegeList[1].guildId)
                {
                    NGUITools.SetActive(holdDef, true);
                    NGUITools.SetActive(holdAtt, false);
                }
                else
                {
                    NGUITools.SetActive(holdDef, false);
                    NGUITools.SetActive(holdAtt, true);
                }
            }
        }

        /// <summary>
        /// 显示倒计时复活
        /// </summary>
        public void Revive(int time = 5)
        {
            revTime = time;
        }

        private void ShowReviveTime()
        {
            // In status 3 with reviveNum 1, the player is revived at once and the countdown is
            // cleared.
            if(SiegeMode.Instance.status == 3 && MapMode.Instance.reviveNum == 1)
            {
                RoleMode.Instance.ReLife(4);
                revTime = 0;
                return;
            }
            // Decrements before displaying, so Revive(5) shows 4, 3, 2, 1, 0 and revives on the
            // tick that reaches 0.
            revTime--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = revTime + LanguageManager.GetWord("BossTipsView_700");
            if (revTime == 0)
            {
                NGUITools.SetActive(labRevive, false);
                RoleMode.Instance.ReLife(4);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            UpdateNameColor(AppMap.Instance.me);
            NGUITools.SetActive(labRevive, false);
        }

        /// <summary>
        /// Returns early if there is no player or its controller is not a PlayerControler;
        /// otherwise it resets the name colour and applies the guild name, VIP level and medal
        /// again from the player's PlayerVo.
        /// </summary>
        private void UpdateNameColor(PlayerDisplay player)
        {
            if (player == null)
            {
                return;
            }
            PlayerVo vo = player.GetMeVoByType<PlayerVo>();
            PlayerControler playerControler = player.Controller as PlayerControler;
            if (playerControler == null)
            {
                return;
            }
            playerControler.ResetNameColor();
            player.SetGuildName(vo.guildName, vo.guildPosition);
            player.SetVip(vo.vip);
            player.SetMedal(vo.medalID);
        }
    }
}
