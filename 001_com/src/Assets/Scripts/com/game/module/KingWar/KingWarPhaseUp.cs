/*
 * Pops up the phase-advance notice from KingWarMode.PhaseChangeInfo and names the new phase
 * through PhaseNameDic. A click on the mask closes it, and closing clears PhaseChangeInfo.
 */
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.test;
 
namespace Assets.Scripts.com.game.module.KingWar
{
    internal class KingWarPhaseUp : BaseView<KingWarPhaseUp>
    {
        private UIWidgetContainer mask;

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        protected override void Init()
        {
            mask = this.FindInChild<UIWidgetContainer>("mask");
            // The whole mask acts as the close button, so a click anywhere outside the content
            // dismisses the notice.
            mask.onClick = delegate
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // PhaseChangeInfo must be set by a 65_11 message before this view opens, because
            // closing sets it to null. A phase missing from PhaseNameDic throws on lookup.
            var data = Singleton<KingWarMode>.Instance.PhaseChangeInfo;
            FindInChild<UILabel>("info/name").text = string.Format(LanguageManager.GetWord("KingWarPhaseUp_100"),
                Singleton<KingWarMode>.Instance.PhaseNameDic[data.phase]);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<KingWarMode>.Instance.PhaseChangeInfo = null;
        }
    }
}
