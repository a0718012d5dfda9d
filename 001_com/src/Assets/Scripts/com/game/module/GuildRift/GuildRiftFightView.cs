/*
 * Shows the player's running score and kill count during a guild rift fight. It opens only on a
 * guild rift map (see TryOpen) and resets the mode's score and end flag on open. It redraws its
 * label whenever GuildRiftMode raises update code 3. Closing the view clears the mode's started
 * flag.
 */
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.game;
using com.game.module.battle;
using com.game.module.copy;
using com.game.module.fight;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
    class GuildRiftFightView : BaseView<GuildRiftFightView>, BattleViewNode
    {
        private UILabel labPoint;

        float lastCheck = 0;

        public GuildRiftFightView()
        {

        }

        protected override void Init()
        {
            labPoint = this.FindInChild<UILabel>("container/point");
        }

        protected override void HandleAfterOpenView()
        {
            // These are reset before the first redraw, so an earlier fight's score and end state
            // do not carry over; SendChallengeResult stops sending once IsBattleEnd is true.
            Singleton<GuildRiftMode>.Instance.Score = 0;
            Singleton<GuildRiftMode>.Instance.IsBattleEnd = false;
            // The fight starts: the rivals of 103_6 come in from now (HandleBeforeCloseView ends it).
            Singleton<GuildRiftMode>.Instance.CountdownArena();
            // The label starts with score 0 and kills 0; the third argument, 10, is passed
            // unchanged here and in UpdatePoint.
            labPoint.text = string.Format(LanguageManager.GetWord("GuildRiftFightView_100"), 0, 0, 10);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildRiftMode>.Instance.IsStarted = false;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildRiftMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildRiftMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Any other code raised by the mode is ignored here.
            if (code == 3)
            {
                UpdatePoint();
            }
        }

        private void UpdatePoint()
        {
            labPoint.text = string.Format(LanguageManager.GetWord("GuildRiftFightView_100"),
                Singleton<GuildRiftMode>.Instance.Score, Singleton<GuildRiftMode>.Instance.KillNum, 10);
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsGuildRift)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public override void Update()
        {

        }

    }
}
