/*
 * Handles a request to leave the running copy. It pauses the copy, picks a prompt by map and mode,
 * and shows a two-button confirm whose accept quits and whose cancel resumes. SetShowExit only
 * records a visibility flag.
 */
namespace com.game.module.main
{
    using com.game.Public.Confirm;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.start;
    using Com.Game.Module.Boss;
    using Com.Game.Module.Copy;
    using com.game.module.Convoy;
    using Com.Game.Module.TeamCopy;
    using UnityEngine;
    using Assets.Scripts.com.game.module.Convoy;
    using Com.Game;

    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        public void SetShowExit(bool show)
        {
            this.showExit = show;
        }

        /// <summary>
        /// Does nothing unless AwardControl reports the run can be interrupted, so no prompt
        /// appears during an uninterruptible reward phase.
        /// </summary>
        public void StopGame(GameObject go)
        {
            if (Singleton<AwardControl>.Instance.CanInterrupt)
            {
                Singleton<CopyMode>.Instance.PauseCopy();
                // This default prompt is overridden by the first matching branch, checked in
                // order: team copy, then wild boss, crystal, cross boss or cross duel maps, then
                // ZiFu, then convoy.
                string words = LanguageManager.GetWord("BattleView_600");
                if (Singleton<TeamCopyMode>.Instance.IsTeamCopyMap())
                {
                    words = LanguageManager.GetWord("BattleView_700");
                }
                else if (com.game.MapParser.Instance.IsWildBoss || com.game.MapParser.Instance.IsCrystal || com.game.MapParser.Instance.IsCrossBoss || com.game.MapParser.Instance.IsCrossTeamDuel)
                {
                    words = LanguageManager.GetWord("BattleView_1900");
                }
                else if (com.game.MapParser.Instance.IsZiFuFight)
                {
                    words = LanguageManager.GetWord("BattleView_1600");
                }
                else if (Singleton<ConvoyMode>.Instance.IsConvoying)
                {
                    words = LanguageManager.GetWord("BattleView_3200");
                }
                else
                {
                    // Map 40001 uses its own boss prompt and returns early. Its accept asks
                    // BossControl to quit, its cancel resumes the copy, and timeScale is not
                    // touched on this path.
                    if (com.game.MapParser.Instance.MapId == 40001)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("BossTipsView_200"), "SELECT_ONE", delegate {
                            Singleton<BossControl>.Instance.RequestQuit();
                        }, LanguageManager.GetWord("BossTipsView_300"), delegate {
                            Singleton<CopyMode>.Instance.ResumeCopy();
                        }, LanguageManager.GetWord("BossTipsView_400"));
                        return;
                    }
                    // Only the default branch freezes game time; the other branches rely on
                    // PauseCopy alone. Both callbacks below set timeScale back to 1 either way.
                    Time.timeScale = 0f;
                }
                ConfirmMgr.Instance.ShowSelectOneAlert(words, "SELECT_ONE", delegate {
                    // Time is restored and the copy resumed before quitting, so the quit request
                    // runs with normal time.
                    Time.timeScale = 1f;
                    Singleton<CopyMode>.Instance.ResumeCopy();
                    if (Singleton<ConvoyMode>.Instance.IsConvoying)
                    {
                        // A convoy in progress is abandoned before the copy quit is sent.
                        Singleton<ConvoyControl>.Instance.GiveUp();
                    }
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                }, LanguageManager.GetWord("BattleView_2000"), delegate {
                    Time.timeScale = 1f;
                    // Cancel only undoes the pause and freeze and leaves the player in the copy.
                    Singleton<CopyMode>.Instance.ResumeCopy();
                }, LanguageManager.GetWord("BattleView_2100"));
            }
        }
    }
}
