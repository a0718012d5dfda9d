/*
 * Runs the in-battle overlay for guild boss and summon boss maps: a revive countdown and an
 * end-of-battle banner. As a BattleViewNode, TryOpen opens it on those maps and closes it
 * everywhere else. Revive starts the countdown and Over shows the banner. Update polls both timers
 * every frame, revives the player when the countdown ends, and leaves the copy three seconds after
 * the banner. On summon boss maps it also opens and closes BossRandomBattleView, whose game object
 * Init takes from this view's BossRandom child.
 */
using com.game;
using com.game.consts;
using com.game.module.battle;
using com.game.module.Role;
using com.game.module.SummonBoss;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.SummonBoss;
using com.game.module.main;
using UnityEngine;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossTipsView : BaseView<GuildBossTipsView>, BattleViewNode
    {
        private UILabel labRevive;

        private UILabel labOver;
        private float reviveTime;
        private float quitTime;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // The revive label comes from MainView, not from this view. It is therefore hidden
            // explicitly when this view closes or when TryOpen declines.
            labRevive = Singleton<MainView>.Instance.FindInChild<UILabel>("revive");
            labOver = FindInChild<UILabel>("over");
            Singleton<BossRandomBattleView>.Instance.gameObject = FindChild("BossRandom");
            Singleton<BossRandomBattleView>.Instance.gameObject.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            NGUITools.SetActive(labOver, false);
            // Resets all timers so that a countdown or quit left over from an earlier open does
            // not carry over.
            reviveTime = 0;
            time = 0;
            quitTime = 0;
            if (Singleton<BossRandomMode>.Instance.IsSummonBossMap())
                Singleton<BossRandomBattleView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            NGUITools.SetActive(labRevive, false);
            if (Singleton<BossRandomMode>.Instance.IsSummonBossMap())
                Singleton<BossRandomBattleView>.Instance.CloseView();
        }

        public override void Update()
        {
            // Ticks once per second while a countdown is running; reviveTime holds the time of the
            // next tick.
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }

            if (quitTime > 0 && Time.time > quitTime)
            {
                // quitTime is cleared first so the quit runs only once. A living player leaves the
                // copy; a dead one returns to the city through the copy-fail view.
                quitTime = 0;
                if (MeVo.instance.CurHp > 0)
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                else
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
        }

        private int time = 0;

        private void ShowReviveTime()
        {
            // The count is decremented before it is shown, so after Revive sets 11 the label shows
            // 10 down to 1. The tick that reaches 0 hides the label and requests rebirth.
            time--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("GuildBossTipsView_400");
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                Singleton<RoleMode>.Instance.ReLife((byte) RebirthType.GUILDBOSS);
            }
        }

        public void Revive()
        {
            time = 11;
        }

        public void Over(byte type)
        {
            if (labOver == null)
                return;

            // Types 1 and 2 pick the banner text. Any other type returns without showing the
            // banner or scheduling the quit.
            switch (type)
            {
                default:
                    return;
                case 1:
                    labOver.text = LanguageManager.GetWord("GuildBossTipsView_500");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("GuildBossTipsView_600");
                    break;
            }
            NGUITools.SetActive(labOver, true);
            // The banner starts at three times its size and shrinks to normal size over 0.2
            // seconds.
            labOver.transform.localScale = 3*Vector3.one;
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
            quitTime = Time.time + 3;
        }

        public bool TryOpen(BattleView battle)
        {
            if (Singleton<GuildBossMode>.Instance.IsGuildBossMap(MapParser.Instance.MapId) || Singleton<BossRandomMode>.Instance.IsSummonBossMap())
            {
                battle.OpenTopView();
                Singleton<GuildBossTipsView>.Instance.OpenView();
                return true;
            }
            NGUITools.SetActive(labRevive, false);
            CloseView();
            return false;
        }
    }
}
