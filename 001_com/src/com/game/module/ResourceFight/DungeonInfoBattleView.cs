/*
 * A battle-side panel for gold and experience dungeon maps: TryOpen opens it when MapParser
 * reports either kind, after closing the battle's top view. After the view opens, the panel writes
 * a zero count through UpdateInfo and then shows the gold group or the exp group by IsGoldCopy.
 * While registered, the panel listens to DailyDungeonMode.dataUpdatedWithParam. Code 1 from that
 * instance carries a DailyDungeonProcessVo, and updateDailyDungeonInfo writes its wave progress
 * into the gold labels or the exp label. UpdateInfo is public and picks its label by IsGoldCopy.
 * SetActive fades and slides the panel between two x positions over half a second.
 */
namespace com.game.module.ResourceFight
{
    using Assets.Scripts.com.game.module.DungeonEnter;
    using com.game.data;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.test;
    using PCustomDataType;
    using Proto;
    using UnityEngine;
    using XLua;

    internal class DungeonInfoBattleView : BaseView<DungeonInfoBattleView>, BattleViewNode, IView
    {
        private UILabel crystalCount;
        private Button btnLeft;
        private GameObject container;
        /// <summary>
        /// Passed by reference to FunctionMenuSwitch together with the container and the toggle
        /// button.
        /// </summary>
        private bool isOpen = true;
        private GameObject exp;
        private UILabel expboshu;
        private UILabel expnum;
        private GameObject gold;
        private UILabel goldboshu;
        private UILabel taopaonum;
        private UILabel goldnum;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_TryOpen;
        private static DelegateBridge __Hotfix0_SetActive;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdatedWithParam;
        private static DelegateBridge __Hotfix0_updateDailyDungeonInfo;
        private static DelegateBridge __Hotfix0_UpdateInfo;

        public DungeonInfoBattleView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdatedWithParam;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp102(this, sender, code, param);
            }
            else if ((sender == Singleton<DailyDungeonMode>.Instance) && (code == 1))
            {
                this.updateDailyDungeonInfo(param as DailyDungeonProcessVo);
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.btnLeft = base.FindInChild<Button>("btnLeft");
                // The lambda reads this.container when clicked, so setting it on the next line is
                // early enough.
                this.btnLeft.onClick = delegate (GameObject o) {
                    base.FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
                };
                this.container = base.FindChild("container");
                this.exp = base.FindChild("container/exp");
                // Both groups start hidden and every label is blanked, so nothing stale shows
                // until HandleAfterOpenView and the first data update run.
                this.exp.SetActive(false);
                this.expboshu = base.FindInChild<UILabel>("container/exp/expboshu");
                this.expboshu.text = string.Empty;
                this.expnum = base.FindInChild<UILabel>("container/exp/expnum");
                this.expnum.text = string.Empty;
                this.gold = base.FindChild("container/gold");
                this.gold.SetActive(false);
                this.goldboshu = base.FindInChild<UILabel>("container/gold/goldboshu");
                this.goldboshu.text = string.Empty;
                this.taopaonum = base.FindInChild<UILabel>("container/gold/taopaonum");
                this.taopaonum.text = string.Empty;
                this.goldnum = base.FindInChild<UILabel>("container/gold/goldnum");
                this.goldnum.text = string.Empty;
            }
        }

        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Runs before the group is chosen; it writes "x 0" into whichever count label
                // IsGoldCopy picks.
                this.UpdateInfo(0);
                if (MapParser.Instance.IsGoldCopy)
                {
                    // Gold maps show only the gold group; every other map shows only the exp
                    // group.
                    this.gold.SetActive(true);
                    this.exp.SetActive(false);
                }
                else
                {
                    this.expboshu = base.FindInChild<UILabel>("container/exp/expboshu");
                    this.expnum = base.FindInChild<UILabel>("container/exp/expnum");
                    this.gold.SetActive(false);
                    this.exp.SetActive(true);
                }
            }
        }

        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Undoes the subscription made in RegisterUpdateHandler.
                Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            }
        }

        public void SetActive(bool active)
        {
            DelegateBridge bridge = __Hotfix0_SetActive;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, active);
            }
            else if (active)
            {
                // Showing fades alpha from 0 to 1 and slides x from -595 to -293.2 over 0.5
                // seconds, keeping y and z; hiding runs the reverse.
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 0f, 1f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-595f, localPosition.y, localPosition.z), new Vector3(-293.2f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 1f, 0f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-293.2f, localPosition.y, localPosition.z), new Vector3(-595f, localPosition.y, localPosition.z), 0.5f, true);
            }
        }

        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Subscribes to the same event that CancelUpdateHandler unsubscribes from.
                Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp33(this);
                }
                return ViewLayer.NoneLayer;
            }
        }

        public bool TryOpen(BattleView battle)
        {
            DelegateBridge bridge = __Hotfix0_TryOpen;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp39(this, battle);
            }
            // Outside gold and exp maps the method returns false and leaves the battle view
            // untouched.
            if (!MapParser.Instance.IsGoldCopy && !MapParser.Instance.IsExpCopy)
            {
                return false;
            }
            battle.CloseTopView(false);
            this.OpenView();
            return true;
        }

        public void UpdateInfo(int num)
        {
            DelegateBridge bridge = __Hotfix0_UpdateInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp35(this, num);
            }
            else if (MapParser.Instance.IsGoldCopy)
            {
                // The count follows a localized word, e.g. num 12 gives that word followed by " x
                // 12".
                this.goldnum.text = LanguageManager.GetWord("BattleView_2400") + " x " + num;
            }
            else
            {
                this.expnum.text = LanguageManager.GetWord("BattleView_2300") + " x " + num;
            }
        }

        private void updateDailyDungeonInfo(DailyDungeonProcessVo vo)
        {
            DelegateBridge bridge = __Hotfix0_updateDailyDungeonInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, vo);
            }
            else if (vo.type == 0x15)
            {
                // Wave and total waves fill the localized pattern, e.g. wave 3 of 10; the extra
                // parameter fills a second line.
                this.goldboshu.text = string.Format(LanguageManager.GetWord("BattleView_1800"), vo.wave, vo.waveSum);
                this.taopaonum.text = string.Format(LanguageManager.GetWord("BattleView_1700"), vo.extraParam);
            }
            else
            {
                // Any other type writes only the wave progress, into the exp label.
                this.expboshu.text = string.Format(LanguageManager.GetWord("BattleView_1800"), vo.wave, vo.waveSum);
            }
        }
    }
}
