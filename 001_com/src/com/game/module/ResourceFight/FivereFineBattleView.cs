/*
 * Side panel for five-refine stone maps, showing the current wave, energy out of 100 and three
 * tone counts. BattleView calls TryOpen, which opens the panel only when FiveRefineMode reports
 * the current map as a stone map. While registered, the panel listens to
 * FiveRefineMode.dataUpdated and refreshes the wave and energy text on energy updates only. Tone
 * counts are written from outside through UpdateInfo. SetActive fades the whole panel and slides
 * it between x = -595 and x = -293.2 over 0.5 seconds.
 */
namespace com.game.module.ResourceFight
{
    using com.game.module.battle;
    using com.game.module.test;
    using Com.Game.Module.FiveRefine;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class FivereFineBattleView : BaseView<FivereFineBattleView>, BattleViewNode, IView
    {
        private UILabel wave;
        private UILabel energy;
        private UILabel dungeonInfo;
        private Button btnLeft;
        private GameObject container;
        /// <summary>
        /// The collapse button passes this flag by ref to FunctionMenuSwitch.
        /// </summary>
        private bool isOpen = true;
        private List<GameObject> tones;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public bool TryOpen(BattleView battle)
        {
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(com.game.MapParser.Instance.MapId))
            {
                battle.CloseTopView(false);
                base.OpenView();
                return true;
            }
            return false;
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                float time = 0.5f;
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 0f, 1f, time, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-595f, localPosition.y, localPosition.z), new Vector3(-293.2f, localPosition.y, localPosition.z), time, true);
            }
            else
            {
                float time = 0.5f;
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 1f, 0f, time, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-293.2f, localPosition.y, localPosition.z), new Vector3(-595f, localPosition.y, localPosition.z), time, true);
            }
        }

        protected override void Init()
        {
            this.btnLeft = base.FindInChild<Button>("btnLeft");
            this.btnLeft.onClick = delegate (GameObject o) {
                FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
            };
            this.container = base.FindChild("container");
            this.wave = base.FindInChild<UILabel>("container/wave");
            this.energy = base.FindInChild<UILabel>("container/energy");
            this.dungeonInfo = base.FindInChild<UILabel>("container/dungeonInfo");
            // Tone labels are addressed by child order, so container/tones needs at least three
            // children for UpdateInfo.
            this.tones = NGUITools.GetChildren(base.FindChild("container/tones"));
            this.UpdateFiveRefineInfo();
            // Shows all three tone counts as x 0 until UpdateInfo reports real numbers.
            for (int i = 0; i < 3; i++)
            {
                this.UpdateInfo(i, 0);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateEnergyHandler);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly created delegate works because delegates for the same method and
            // target compare equal.
            Singleton<FiveRefineMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateEnergyHandler);
        }

        private void UpdateEnergyHandler(object sender, int type)
        {
            // Other update types from FiveRefineMode are ignored here.
            if (type == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                this.UpdateFiveRefineInfo();
            }
        }

        private void UpdateFiveRefineInfo()
        {
            // This checks MeVo's map id, whereas TryOpen checks MapParser's, and the text is
            // updated only when this one is a stone map.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(com.game.vo.MeVo.instance.mapId))
            {
                this.wave.text = LanguageManager.GetWord("BattleView_400") + Singleton<FiveRefineMode>.Instance.curWave + "/" + Singleton<FiveRefineMode>.Instance.maxWave;
                // The maximum is a fixed 100, so with CurEnergy 35 the label reads the
                // BattleView_500 text followed by 35/100.
                this.energy.text = LanguageManager.GetWord("BattleView_500") + Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100;
            }
        }

        public void UpdateInfo(int type, uint num)
        {
            // Types 0, 1 and 2 each select a tone label and word key; any other type changes
            // nothing.
            switch (type)
            {
                case 0:
                    this.tones[0].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3300") + " x " + num;
                    break;

                case 1:
                    this.tones[1].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3400") + " x " + num;
                    break;

                case 2:
                    this.tones[2].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3500") + " x " + num;
                    break;
            }
        }
    }
}
