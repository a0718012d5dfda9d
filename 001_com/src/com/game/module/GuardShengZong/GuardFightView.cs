/*
 * Shows the guard boss HP, the enemy count and the wave progress as labels during a battle on the
 * guard map. TryOpen is given the battle view: on the guard map it opens the battle's top view and
 * this view, and elsewhere it closes this view. The labels are refreshed when the view opens and
 * when GuardMode raises dataUpdated with the HP/enemy-count type. RegisterUpdateHandler and
 * CancelUpdateHandler add and remove the same handler method.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardFightView : BaseView<GuardFightView>, BattleViewNode
    {
        private UILabel guardHp;
        private UILabel guardEnemy;
        private UILabel guardWave;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            guardHp = this.FindInChild<UILabel>("hpInfo");
            guardEnemy = this.FindInChild<UILabel>("enemyNum");
            guardWave = this.FindInChild<UILabel>("waveNum");
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateGuardInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // A new delegate is built here and in CancelUpdateHandler, and the removal still
            // matches because delegates compare equal by target and method.
            GuardMode.Instance.dataUpdated += new DataUpateHandler(UpdateGuardHandle);            
        }

        public override void CancelUpdateHandler()
        {
            GuardMode.Instance.dataUpdated -= new DataUpateHandler(UpdateGuardHandle);
        }

        void UpdateGuardHandle(object sender, int type)
        {
            // Only this update type triggers a refresh, so the wave label is rewritten only here
            // or when the view opens.
            if(GuardMode.Instance.UPDATE_GUARD_HP_ENEMYNUM == type)
            {
                UpdateGuardInfo();
            }
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (com.game.MapParser.Instance.IsGuardMap)
            {
                battle.OpenTopView();
                this.OpenView();
                return true;
            }
            CloseView();
            return false;
        }

        void UpdateGuardInfo()
        {
            // Off the guard map, or with no boss set, the whole view object is hidden instead of
            // showing stale values.
            if(com.game.MapParser.Instance.IsGuardMap && GuardMode.Instance.guardBoss != null)
            {
                gameObject.SetActive(true);
                // For example, CurHp 800 and Hp 1000 show as the localized prefix followed by
                // "800/1000".
                guardHp.text = LanguageManager.GetWord("BattleView_100") + GuardMode.Instance.guardBoss.CurHp + "/"
                    + GuardMode.Instance.guardBoss.Hp;
                guardEnemy.text = LanguageManager.GetWord("BattleView_200") + GuardMode.Instance.enemyNum;
            }
            else
            {
                gameObject.SetActive(false);
            }
            // The wave text is written even when the view is hidden, so it is current when shown;
            // curWave 2 and maxWave 5 give "2/5".
            guardWave.text = LanguageManager.GetWord("BattleView_300") + GuardMode.Instance.curWave + "/" + GuardMode.Instance.maxWave;
        }


    }
}
