/*
 * Shows a top-layer popup with one label that sums up CrossTeamDuelMode.Instance.statResult. Each
 * open fills the label from a localized format string, and the close button only closes the view.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    internal class CrossTeamDuelStatResultView : BaseView<CrossTeamDuelStatResultView>
    {
        private UILabel labDesc;

        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelStatResultView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };
            labDesc = FindInChild<UILabel>("desc");
        }

        protected override void HandleAfterOpenView()
        {
            var result = CrossTeamDuelMode.Instance.statResult;
            // With no result yet, the label keeps its prefab or previous text.
            if (result == null)
            {
                return;
            }
            // Placeholders {0} to {4} take total, win, kill, die and reward, in that order.
            labDesc.text = string.Format(LanguageManager.GetWord("CrossTeamDuelStatResultView_100"), result.totalTimes, result.winTimes, result.killTimes, result.dieTimes, result.reward);
        }
    }
}
