/*
 * Shows the siege overview for the guild holding the flag: its name or an empty-state label, the
 * flag-health bar, an estimated repair time and the remaining activity time. Init attaches the
 * reward, attack and confirm sub-views to child objects of this panel. UpdateHandler, run for
 * every SiegeMode notification, refreshes the display. It opens the reward view when the holder is
 * the player's own guild and the attack view otherwise. HandleBeforeCloseView makes the same name
 * comparison to close the sub-view that belongs to the current holder.
 */
using Com.Game.Module.Guild;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Rules;

namespace com.game.module.siege
{
    public class SiegeView : BaseView<SiegeView>
    {
        private UILabel name;                       //行会名称

        private UILabel time;                       //可修理时间

        private UILabel downTime;                   //活动倒计时

        private UILabel none;                       //占领状态显示

        private UISlider slider;                    //进度条

        private Button close;                       //关闭

        private Button rule;                        //规则按钮

        private SkinnedMeshRenderer skin;

        private string myGuildName;

        #region 生命周期

        public override string url
        {
            get
            {
                return "UI/Siege/SiegeView.assetbundle";
            }
        }

        public override int panelID
        {
            get { return (int)PanelsConfig.SIEGE; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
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
            // The three sub-view singletons take these children of this panel as their game
            // objects.
            Singleton<SiegeRewardView>.Instance.gameObject = FindChild("rewardView");

            Singleton<SiegeAttackView>.Instance.gameObject = FindChild("attackView");

            Singleton<SiegeConfirmView>.Instance.gameObject = FindChild("repairView");

            // Looked up once at init. The player's guild must be known to GuildMode, since .info
            // is read directly from the returned item.
            myGuildName = Singleton<GuildMode>.Instance.GetGuildItem(com.game.vo.MeVo.instance.guildId).info.name;

            skin = FindInChild<SkinnedMeshRenderer>("BIP/300012");
            skin.material.shader = Shader.Find(skin.material.shader.name);

            none = FindInChild<UILabel>("none");
            name = FindInChild<UILabel>("name");
            time = FindInChild<UILabel>("time");
            downTime = FindInChild<UILabel>("downTime");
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
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<SiegeMode>.Instance.RefreshSiegeGuild();
            Singleton<SiegeMode>.Instance.RefreshBadgeNum();
            // Written once when the view opens; nothing in this class counts it down.
            downTime.text = Singleton<SiegeMode>.Instance.GetActTimeRemaining();
        }

        #endregion

        #region 自定义方法
        private void CallBack(GameObject go)
        {
            NGUITools.AddChild(gameObject, go);
            go.transform.position = new Vector3(-200f, -90f, -90f);
        }
        #endregion

        protected override void HandleBeforeCloseView()
        {
            // Compared by name against the current holder, matching the choice UpdateHandler made
            // when it opened a sub-view.
            if (name.text == myGuildName)
            {
                Singleton<SiegeRewardView>.Instance.CloseView();
            }
            else
            {
                Singleton<SiegeAttackView>.Instance.CloseView();
            }
        }

        #region 数据更新
        public override void RegisterUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated -= UpdateHandler;
        }

        public void UpdateHandler(object sender, int code)
        {
            // Runs for every notification code, not just one kind, so each SiegeMode update
            // redraws all of these fields.
            slider.value = (float)Singleton<SiegeMode>.Instance.flagHp / Singleton<SiegeMode>.Instance.flagHpFull;
            name.text = Singleton<SiegeMode>.Instance.guildName;
            // An empty holder name means no guild holds the flag: the "none" label shows, and the
            // name and repair-time labels hide.
            NGUITools.SetActive(name, Singleton<SiegeMode>.Instance.guildName != string.Empty);
            NGUITools.SetActive(none, Singleton<SiegeMode>.Instance.guildName == string.Empty);
            NGUITools.SetActive(time, Singleton<SiegeMode>.Instance.guildName != string.Empty);
            // Same scale as the ready screen: 5 for a full flag up to 10 for an empty one, in
            // steps of 0.5. For example, a value of 0.73 gives 10 - 7.3 = 2.7, truncated to 2, so
            // the result is 5 + 1 = 6.
            time.text =LanguageManager.GetWord("SiegeView_100") + (5 + (int)(10f - slider.value * 10f) * 0.5) + LanguageManager.GetWord("SiegeView_200");

            if (name.text == myGuildName)
            {
                // The IsOpened check stops repeated notifications from reopening a sub-view that
                // is already showing or requesting its ranking again.
                if (Singleton<SiegeRewardView>.Instance.IsOpened)
                {
                    return;
                }
                Singleton<SiegeMode>.Instance.RefreshRank();
                Singleton<SiegeRewardView>.Instance.OpenView();
            }
            else
            {
                if (Singleton<SiegeAttackView>.Instance.IsOpened)
                {
                    return;
                }
                Singleton<SiegeMode>.Instance.RefreshRank();
                Singleton<SiegeAttackView>.Instance.OpenView();
            }
        }
        #endregion
    }
}
