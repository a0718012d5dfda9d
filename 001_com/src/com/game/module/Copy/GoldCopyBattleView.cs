/*
 * Drives the side panel for a gold dungeon battle: the current wave out of the total, a run
 * counter out of ten, and the running money reward. Init finds the widgets and HandleAfterOpenView
 * resets their text and look. Progress arrives from DailyDungeonMode through the single handler
 * attached in RegisterUpdateHandler and detached in CancelUpdateHandler. TryOpen and UpdateInfo
 * act only when the current map is a gold dungeon.
 */
namespace Com.Game.Module.Copy
{
    using Assets.Scripts.com.game.module.DungeonEnter;
    using com.game;
    using com.game.consts;
    using com.game.module.battle;
    using com.game.module.main;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.vo;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GoldCopyBattleView : BaseView<GoldCopyBattleView>, BattleViewNode
    {
        /// <summary>
        /// Filled by Init from stars/0 and stars/1; HandleAfterOpenView indexes both entries.
        /// </summary>
        private List<UISprite> sprStars;
        private UISlider sli_runNum;
        private UILabel lab_runNum;
        private UILabel lab_wave;
        private UILabel lab_wipe;
        private UILabel lab_money;
        private UISprite spr_gx;
        private Button btnLeft;
        private GameObject container;
        private GameObject mainContainer;
        private bool isOpen;

        public GoldCopyBattleView()
        {
            this.sprStars = new List<UISprite>();
            this.isOpen = true;
        }

        private void ClearData()
        {
        }

        public override void CancelUpdateHandler()
        {
            // Must mirror the subscription in RegisterUpdateHandler; the new delegate equals the
            // one that was added, so that one is removed.
            DailyDungeonMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        /// <summary>
        /// Uses only code 1, and only when it comes from the DailyDungeonMode singleton; the param
        /// goes through an as cast.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if ((sender == DailyDungeonMode.Instance) && (code == 1))
            {
                this.updateDailyDungeonInfo(param as DailyDungeonProcessVo);
            }
        }

        /// <summary>
        /// Hides the panel and resets it: run and wave text empty, reward "X0", wipe label green,
        /// wipe sprite "g" and both stars "star02". TryOpen makes the object visible again after
        /// calling OpenView.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.gameObject.SetActive(false);
            this.lab_runNum.text = string.Empty;
            this.lab_money.text = "X0";
            this.lab_wave.text = string.Empty;
            this.lab_wipe.color = ColorConst.GREEN_COLOR;
            this.spr_gx.spriteName = "g";
            this.sprStars[1].spriteName = "star02";
            this.sprStars[0].spriteName = "star02";
        }

        protected override void Init()
        {
            int num = 0;
            this.mainContainer = base.FindChild("container");
            this.btnLeft = base.FindInChild<Button>("container/btnLeft");
            this.btnLeft.onClick = delegate (GameObject o) {
                base.FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
            };
            this.container = base.FindChild("container/container");
            // num takes the values 0 and 1, so sprStars gets stars/0 and stars/1 at the same
            // indexes.
            for (num = 0; num < 2; num++)
            {
                this.sprStars.Add(base.FindInChild<UISprite>("container/container/stars/" + num));
            }
            this.lab_runNum = base.FindInChild<UILabel>("container/container/runtips/wave");
            this.lab_runNum.text = string.Empty;
            this.lab_wave = base.FindInChild<UILabel>("container/container/wave/wave");
            this.lab_wipe = base.FindInChild<UILabel>("container/container/wipe/label");
            this.lab_money = base.FindInChild<UILabel>("container/container/award/icon/money");
            this.spr_gx = base.FindInChild<UISprite>("container/container/wipe");
            this.sli_runNum = base.FindInChild<UISlider>("container/container/runNum/slider");
            base.FindInChild<UISprite>("container/container/award/icon").SetItemIcon(900003);
        }

        /// <summary>
        /// The same pop as the experience panel: the scale is forced to 1, tweened toward 1.5 in
        /// 0.2 seconds, and snapped back to 1 after 0.3 seconds.
        /// </summary>
        private void PlayTween(GameObject go)
        {
            go.transform.localScale = Vector3.one;
            TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
            vp_Timer.In(0.3f, delegate {
                go.transform.localScale = Vector3.one;
            }, null);
        }

        public override void RegisterUpdateHandler()
        {
            DailyDungeonMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        /// <summary>
        /// Slides the container between x -250 and 0 over 0.5 seconds, keeping y and z.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                Vector3 localPosition = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(-250f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                Vector3 vector2 = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(0f, vector2.y, vector2.z), new Vector3(-250f, vector2.y, vector2.z), 0.5f, true);
            }
        }

        /// <summary>
        /// On a gold dungeon map, closes the battle view's top view, shows the exit button, opens
        /// and activates this panel, and returns true; otherwise it returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsGoldCopy)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                base.OpenView();
                base.gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the reward as "X" plus num, for example 350 as "X350", and pops the label; calls
        /// off gold dungeon maps are ignored.
        /// </summary>
        public void UpdateInfo(int num)
        {
            if (MapParser.Instance.IsGoldCopy)
            {
                this.lab_money.text = "X" + num;
                this.PlayTween(this.lab_money.gameObject);
            }
        }

        /// <summary>
        /// Shows progress only for type 0x15. Wave 3 of 5 reads "3/5", and an extraParam of 4 reads
        /// "4/10" because the run total is fixed at 10 in the format.
        /// </summary>
        private void updateDailyDungeonInfo(DailyDungeonProcessVo vo)
        {
            if (vo.type == 0x15)
            {
                this.lab_wave.text = vo.wave + "/" + vo.waveSum;
                this.lab_runNum.text = string.Format("{0}/{1}", vo.extraParam, 10);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
