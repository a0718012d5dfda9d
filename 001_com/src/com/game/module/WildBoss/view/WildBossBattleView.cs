/*
 * Battle HUD overlay for wild boss maps. TryOpen is called with the BattleView and opens this view
 * only on wild boss maps when no convoy is running. Once open, one handler subscribed to both
 * WildBossMode and ResourceFightMode updates the target label and the resource labels. Update
 * re-enables the battle countdown on cross-boss maps.
 */
using System;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Boss;
using com.game.data;
using com.game.module.battle;
using com.game.manager;
using com.game.module.map;
using com.game.module.ResourceFight;
using com.game.module.Convoy;
using Assets.Scripts.com.game.module.WaBao;
using Object = UnityEngine.Object;
using PCustomDataType;
using com.game.module.SystemData;
using com.game.module.Experience;

namespace com.game.module.WildBoss.view
{
    public class WildBossBattleView : BaseView<WildBossBattleView>, BattleViewNode
    {
        private BattleView battle;

        private UILabel lab_roleNum;
        private UILabel lab_rewardRate;

        private Button btn_Wabao;

        private UILabel[] resourceLabs;

        private UILabel resourceTitle;

        private UILabel crossBossTime;
        private GameObject crossBossGo;

        private float nextShowTipsTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            this.lab_roleNum = this.FindInChild<UILabel>("lab_roleNum");
            // Default text shown before any role count arrives.
            this.lab_roleNum.text = LanguageManager.GetWord("WildBossBattleView_500");
            this.lab_rewardRate = this.FindInChild<UILabel>("lab_rewardRate");

            this.btn_Wabao = this.FindInChild<Button>("WabaoTips");
            btn_Wabao.SetActive(false);

            // Four labels at resources/0 to resources/3; the resource handler writes exactly four,
            // so the counts must match.
            resourceLabs = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                resourceLabs[i] = this.FindInChild<UILabel>("resources/" + i);
            }
            resourceTitle = this.FindInChild<UILabel>("resources/title");
            crossBossTime = this.FindInChild<UILabel>("crossBoss/Label");
            crossBossGo = FindChild("crossBoss");
        }

        protected override void HandleAfterOpenView()
        {
            // Starts hidden; Update only acts while this object is active.
            crossBossGo.SetActive(false);
            // The role count label is hidden on crystal maps.
            NGUITools.SetActive(lab_roleNum, !MapParser.Instance.IsCrystal);
            // Replays the cached target name so the label is correct as soon as the view opens,
            // without waiting for the next update.
            OnDataUpdatedWithParam(Singleton<WildBossMode>.Instance, WildBossMode.UPDATE_TARGET_STATE, Singleton<WildBossMode>.Instance.bossTargetName);

            for (int i = 0; i < 4; i++)
            {
                resourceLabs[i].text = null;
            }
            resourceTitle.text = null;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }

        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            // One handler serves two modes, so the sender is compared by reference to each
            // singleton to tell them apart.
            if (sender == Singleton<WildBossMode>.Instance)
            {
                switch (code)
                {
                    case WildBossMode.UPDATE_TARGET_STATE:
                        this.lab_rewardRate.text = com.game.consts.ColorConst.RedText(param.ToString());
                        break;
                }
            }
            else if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if (code == 2)       //资源战资源状态
                {
                    PResourceRobItemState resource = (PResourceRobItemState)param;

                    // Type 1 lists four items as name cur/sum and needs at least four state
                    // entries. Any other type shows only the remaining amount of the first entry:
                    // sum 10 and cur 7 displays 3.
                    if (resource.type == 1)
                    {
                        resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_600");
                        for (int i = 0; i < 4; i++)
                        {
                            PResourceRobItemStateInfo info = resource.state[i];
                            SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(info.id);
                            this.resourceLabs[i].text = vo.name + ":" + info.cur + "/" + info.sum;
                        }
                    }
                    else
                    {
                        this.resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_700") + (resource.state[0].sum - resource.state[0].cur);
                    }

                }
            }
        }

        /// <summary>
        /// Returns false without touching the view while convoying. On a wild boss map it opens the
        /// top view and this view, and stops the battle countdown and time bar unless it is a
        /// cross-boss map. Anywhere else it closes this view and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                return false;
            }
            
            if (MapParser.Instance.IsWildBoss)
            {
                this.battle = battle;

                battle.OpenTopView();

                this.OpenView();

                if (!MapParser.Instance.IsCrossBoss)
                {
                    this.battle.StopLeftTime();
                    this.battle.timeBarView.setEnble(false);
                }

                return true;
            }
            else
            {
                this.CloseView();
            }

            return false;
        }

        private void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
        }

        /// <summary>
        /// On cross-boss maps, once crossBossGo is visible, hides it and turns the battle countdown
        /// and time bar back on. This relies on battle having been set by TryOpen.
        /// </summary>
        public override void Update()
        {
            if(MapParser.Instance.IsCrossBoss && crossBossGo.activeSelf)
            {
                crossBossGo.SetActive(false);
                this.battle.UpdateLeftTime();
                this.battle.timeBarView.setEnble(true);
            }
        }
    }
}
